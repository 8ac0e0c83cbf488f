// Stand-in for BONELAB's Il2CppSLZ.Marrow, the game: the player's rig, controllers and pop-up menu.
using UnityEngine;

namespace Il2CppSLZ.Marrow
{
    public class PhysicsRig
    {
        public Rigidbody m_spine, m_handLf, m_handRt;
    }

    public class BaseController
    {
        public string Held;

        /// <summary>
        /// Held names one button, so each controller reads only one button as pressed.
        /// </summary>
        public bool GetAButton() => Held == "A";
        public bool GetBButton() => Held == "B";
        public bool GetThumbStick() => Held == "STICK";
    }

    public class UIRig
    {
        public PopUpMenuView popUpMenu;
    }

    public class PopUpMenuView
    {
        public bool isActive;

        public void Deactivate() => isActive = false;
    }
}
