/*
 * A MelonLoader mod that pushes the player's physics body along with how fast the hands move
 * relative to the torso, while a chosen pair of controller inputs is held. Initialization
 * registers three saved preferences (enabled flag, power, binding) and then builds a BoneMenu page
 * whose controls write those preferences back and save them. Each physics step reads the spine and
 * both hand rigidbodies and sums each hand's velocity minus the spine's. If flight is enabled, the
 * binding is held and that sum is larger than 3, the sum is scaled by power and applied to the
 * spine.
 */
using BoneLib.BoneMenu;
using MelonLoader;
using System;
using UnityEngine;
using static MelonLoader.MelonLogger;

using UnityEngine.Events;
using Il2CppSLZ.Marrow;

namespace FlippyFlapperFly
{
    internal class Main : MelonMod
    {
        internal const string Name = "Flippy Flapper Fly";
        internal const string Description = "Lets you fly by flapping your arms. Kind of. Not really flapping.";
        internal const string Author = "dev@example";
        internal const string Company = "example.organization";
        internal const string Version = "1.1.0";
        internal const string DownloadLink = "limkkk";

        /// <summary>
        /// In each name the right controller's input comes first and the left's second; STICK is
        /// read through GetThumbStick.
        /// </summary>
        private enum Binding
        {
            B_B, B_A, A_B, A_A, STICK_B, STICK_A, A_STICK, B_STICK
        }

        /// <summary>
        /// These statics are shared by the per-step update and the menu callbacks, so they must be
        /// filled before either runs.
        /// </summary>
        private static MelonPreferences_Category _settings;
        private static MelonPreferences_Entry<float> _powerEntry;
        private static MelonPreferences_Entry<bool> _enabledEntry;
        private static MelonPreferences_Entry<Binding> _buttonBindingEnum;

        public override void OnEarlyInitializeMelon()
        {
            base.OnEarlyInitializeMelon();
        }

        public override void OnInitializeMelon()
        {
            base.OnInitializeMelon();

            _settings = MelonPreferences.CreateCategory(/*Name*/"FlippyFlapperFly");

            _enabledEntry = _settings.CreateEntry<bool>(/*identifier*/ "Enabled", /*default*/ true, /*display name*/"Enabled?",
                /*description*/ "Whether flight is enabled.");

            // With the default of 2000, a relative hand velocity sum of magnitude 4 becomes a
            // force of magnitude 8000.
            _powerEntry = _settings.CreateEntry<float>(/*identifier*/ "Power", /*default*/ 2_000, /*display name*/"Power",
                /*description*/ "The strength of the flight.");

            _buttonBindingEnum = _settings.CreateEntry<Binding>(/*identifier*/ "ButtonBinding", /*default*/ Binding.B_B, /*display name*/"Button Binding",
                /*description*/ "The button binding for flight.");

            // This must come after the entries are created, because building the menu reads their
            // current values.
            FlipFlapMenu.CreateElements();
        }

        public override void OnLateInitializeMelon()
        {
            base.OnLateInitializeMelon();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
        }

        public override void OnFixedUpdate()
        {
            base.OnFixedUpdate();

            // Nothing happens on steps where no physics rig exists.
            if (BoneLib.Player.PhysicsRig != null)
            {
                Rigidbody body = BoneLib.Player.PhysicsRig.m_spine.GetComponent<Rigidbody>();
                Rigidbody left = BoneLib.Player.PhysicsRig.m_handLf.GetComponent<Rigidbody>();
                Rigidbody right = BoneLib.Player.PhysicsRig.m_handRt.GetComponent<Rigidbody>();

                // Example: spine still, both hands moving at (0,-2,0) gives (0,-4,0), which pushes
                // the body the way the hands move. Hands moving in opposite directions largely
                // cancel out.
                Vector3 force = (left.velocity - body.velocity) + (right.velocity - body.velocity);

                bool bindingActive = false;

                #region Binding stuff LOL

                // Exactly one branch matches the stored value, and it requires both controllers'
                // inputs at once.
                if (_buttonBindingEnum.Value == Binding.B_B)
                {
                    bindingActive = BoneLib.Player.RightController.GetBButton() && BoneLib.Player.LeftController.GetBButton();
                }
                else if (_buttonBindingEnum.Value == Binding.B_A)
                {
                    bindingActive = BoneLib.Player.RightController.GetBButton() && BoneLib.Player.LeftController.GetAButton();
                }
                else if (_buttonBindingEnum.Value == Binding.A_B)
                {
                    bindingActive = BoneLib.Player.RightController.GetAButton() && BoneLib.Player.LeftController.GetBButton();
                }
                else if (_buttonBindingEnum.Value == Binding.A_A)
                {
                    bindingActive = BoneLib.Player.RightController.GetAButton() && BoneLib.Player.LeftController.GetAButton();
                }
                else if (_buttonBindingEnum.Value == Binding.STICK_B)
                {
                    bindingActive = BoneLib.Player.RightController.GetThumbStick() && BoneLib.Player.LeftController.GetBButton();
                }
                else if (_buttonBindingEnum.Value == Binding.STICK_A)
                {
                    bindingActive = BoneLib.Player.RightController.GetThumbStick() && BoneLib.Player.LeftController.GetAButton();
                }
                else if (_buttonBindingEnum.Value == Binding.A_STICK)
                {
                    bindingActive = BoneLib.Player.RightController.GetAButton() && BoneLib.Player.LeftController.GetThumbStick();
                }
                else if (_buttonBindingEnum.Value == Binding.B_STICK)
                {
                    bindingActive = BoneLib.Player.RightController.GetBButton() && BoneLib.Player.LeftController.GetThumbStick();
                }

                #endregion

                // The menu's Enabled toggle can turn off flight even while the binding is held.
                if (_enabledEntry.Value && bindingActive)
                {
                    // An open pop-up menu is closed on every step that the binding is held, even
                    // when the threshold below is not met.
                    if (BoneLib.Player.UIRig.popUpMenu.isActive)
                    {
                        BoneLib.Player.UIRig.popUpMenu.Deactivate();
                    }

                    // The threshold is checked before scaling by power, so the power setting never
                    // decides whether a push happens.
                    if (force.magnitude > 3)
                    {
                        // The force is added again on every physics step that passes these checks,
                        // so holding the binding gives a continuous push.
                        body.AddForce(force * _powerEntry.Value);
                    }
                }
            }
        }

        public override void OnLateUpdate()
        {
            base.OnLateUpdate();
        }

        internal static class FlipFlapMenu
        {
            public static void CreateElements()
            {
                Page FlipFlapPage = Page.Root.CreatePage(Name, Color.white, 0, true);
                // With a null action, this element only shows an instruction.
                FlipFlapPage.CreateFunction("Hold both buttons to fly.", Color.white, null);
                BoolElement enableToggle = FlipFlapPage.CreateBool("Enabled?", Color.white, _enabledEntry.Value, (bool value) =>
                {
                    // Each change writes the preference and saves all preferences at once.
                    _enabledEntry.Value = value;
                    MelonPreferences.Save();
                });
                enableToggle.SetTooltip("Whether or not the flight is enabled.");

                // The slider moves in steps of 250, between 0 and 100000.
                FloatElement powerFloat = FlipFlapPage.CreateFloat("Power", Color.white, _powerEntry.Value, 250, 0, 100_000, (float value) =>
                {
                    _powerEntry.Value = value;
                    MelonPreferences.Save();
                });
                powerFloat.SetTooltip("The strength of the flight.");

                FlipFlapPage.CreateEnum("Button Binding", Color.white, _buttonBindingEnum.Value, (Enum value) =>
                {
                    // The menu passes a plain Enum, so it is cast back to Binding before it is
                    // stored and saved.
                    _buttonBindingEnum.Value = (Binding)value;
                    MelonPreferences.Save();
                });
            }
        }
    }
}
