using FlippyFlapperFly;
using MelonLoader;

[assembly: MelonInfo(typeof(Main), Main.Name, Main.Version, Main.Author, Main.DownloadLink)]
[assembly: MelonGame("Stress Level Zero", "BONELAB")]
