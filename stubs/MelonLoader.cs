// Stand-in for MelonLoader, the mod loader: mods, their attributes, and preferences saved to UserData/MelonPreferences.cfg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MelonLoader
{
    public class MelonInfoAttribute : Attribute
    {
        public Type SystemType;
        public string Name, Version;

        public MelonInfoAttribute(Type type, string name, string version, string author, string downloadLink) =>
            (SystemType, Name, Version) = (type, name, version);
    }

    public class MelonGameAttribute : Attribute
    {
        public string Developer, Name;

        public MelonGameAttribute(string developer, string name) => (Developer, Name) = (developer, name);
    }

    public abstract class MelonMod
    {
        public virtual void OnEarlyInitializeMelon() { }
        public virtual void OnInitializeMelon() { }
        public virtual void OnLateInitializeMelon() { }
        public virtual void OnUpdate() { }
        public virtual void OnFixedUpdate() { }
        public virtual void OnLateUpdate() { }
    }

    public static class MelonLogger { }

    public static class MelonPreferences
    {
        internal static readonly Dictionary<string, object> Entries = new();

        public static MelonPreferences_Category CreateCategory(string identifier) => new MelonPreferences_Category { Identifier = identifier };

        public static void Save()
        {
            Directory.CreateDirectory("UserData");
            // Writes flat "Category.Entry = value" lines; MelonLoader writes TOML with a section
            // per category.
            File.WriteAllLines("UserData/MelonPreferences.cfg", Entries.Select(entry => $"{entry.Key} = {entry.Value}"));
        }
    }

    public class MelonPreferences_Category
    {
        public string Identifier;

        public MelonPreferences_Entry<T> CreateEntry<T>(string identifier, T default_value, string display_name, string description)
        {
            MelonPreferences_Entry<T> entry = new MelonPreferences_Entry<T> { Value = default_value };
            MelonPreferences.Entries[$"{Identifier}.{identifier}"] = entry;
            return entry;
        }
    }

    public class MelonPreferences_Entry<T>
    {
        public T Value;

        public override string ToString() => $"{Value}";
    }
}
