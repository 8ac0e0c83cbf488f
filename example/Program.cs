// Plays MelonLoader and BONELAB: loads the mod, gives it a player, then reads standard input.
using System;
using System.IO;
using System.Reflection;
using BoneLib;
using BoneLib.BoneMenu;
using Il2CppSLZ.Marrow;
using MelonLoader;
using UnityEngine;

MelonInfoAttribute info = Assembly.Load("FlippyFlapperFly").GetCustomAttribute<MelonInfoAttribute>();
MelonMod mod = (MelonMod)Activator.CreateInstance(info.SystemType);
mod.OnInitializeMelon();
Page page = Page.Root.Pages[info.Name];
Console.WriteLine($"{info.Name}: {string.Join(", ", page.Elements.Keys)}");
PhysicsRig rig = Player.PhysicsRig = new PhysicsRig { m_spine = new Rigidbody(), m_handLf = new Rigidbody(), m_handRt = new Rigidbody() };
Player.RightController = new BaseController();
Player.LeftController = new BaseController();
Player.UIRig = new UIRig { popUpMenu = new PopUpMenuView() };
string line;
while ((line = Console.ReadLine()) != null)
{
    // A line naming a menu element presses it; any other line is one flight step.
    if (page.Elements.TryGetValue(line, out Element element))
    {
        element.Press();
        Console.Write(File.ReadAllText("UserData/MelonPreferences.cfg"));
        continue;
    }
    // Step line: right button, left button, then hand speed x y z relative to the spine; fewer
    // than five words throws.
    string[] words = line.Split(' ');
    Player.RightController.Held = words[0];
    Player.LeftController.Held = words[1];
    rig.m_handLf.velocity = rig.m_handRt.velocity = rig.m_spine.velocity + new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
    // Opened before every step so the printed state shows whether the mod closed it.
    Player.UIRig.popUpMenu.isActive = true;
    mod.OnFixedUpdate();
    Console.WriteLine($"velocity {rig.m_spine.velocity}, pop-up open: {Player.UIRig.popUpMenu.isActive}");
}
