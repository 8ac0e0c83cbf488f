using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BoneLib;
using MelonLoader;
using Xunit;

namespace FlippyFlapperFly.Tests
{
    public class MainTests
    {
        /// <summary>
        /// Runs the example on this input and returns all it printed.
        /// </summary>
        private static string Run(string input)
        {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Assembly.Load("example").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        [Fact]
        public void Loads()
        {
            Assembly mod = Assembly.Load("FlippyFlapperFly");
            MelonInfoAttribute info = mod.GetCustomAttribute<MelonInfoAttribute>();
            MelonGameAttribute game = mod.GetCustomAttribute<MelonGameAttribute>();
            Assert.Equal(("Main", "Flippy Flapper Fly", "1.1.0", "Stress Level Zero", "BONELAB"), (info.SystemType.Name, info.Name, info.Version, game.Developer, game.Name));
            // With no rig, a physics step must not throw.
            Player.PhysicsRig = null;
            ((MelonMod)Activator.CreateInstance(info.SystemType)).OnFixedUpdate();
            Assert.Equal("Flippy Flapper Fly: Hold both buttons to fly., Enabled?, Power, Button Binding\n", Run(""));
        }

        [Fact]
        public void FlightPushesTheBodyAndClosesThePopUpMenu()
        {
            // Hand speed 1.5 still closes the pop-up but leaves velocity at 400; A B leaves it
            // open.
            Assert.EndsWith("(0, 400, 0), pop-up open: False\nvelocity (0, 400, 0), pop-up open: False\nvelocity (0, 400, 0), pop-up open: True\n", Run("B B 0 5 0\nB B 0 1.5 0\nA B 0 5 0"));
        }

        [Fact]
        public void OnlyTheChosenBindingFlies()
        {
            string[] buttons = { "A", "B", "STICK" };
            string[] pairs = buttons.SelectMany(right => buttons.Select(left => $"{right} {left}")).ToArray();
            // Nine rounds of all nine pairs, each round ending with a press that moves to the next
            // binding.
            string output = Run(string.Concat(Enumerable.Repeat(string.Join(" 0 5 0\n", pairs) + " 0 5 0\nButton Binding\n", 9)));
            string[] steps = output.Split('\n').Where(line => line.StartsWith("velocity")).ToArray();
            // One pair per round closes the pop-up; the ninth round repeats the first, as the
            // binding wraps after eight.
            Assert.Equal(new[] { "B B", "B A", "A B", "A A", "STICK B", "STICK A", "A STICK", "B STICK", "B B" }, Enumerable.Range(0, 81).Where(i => steps[i].EndsWith("False")).Select(i => pairs[i % 9]));
            Assert.Contains("ButtonBinding = B_A", output);
        }

        [Fact]
        public void MenuChangesTakeEffectAndAreSaved()
        {
            // One Power press gives 2250; 400 more stop at 100000.
            string output = Run("Enabled?\nB B 0 5 0\nEnabled?\nPower\nB B 0 5 0\n" + string.Concat(Enumerable.Repeat("Power\n", 400)));
            Assert.Contains("Enabled = False", output);
            Assert.Contains("velocity (0, 0, 0)", output);
            Assert.Contains("Power = 2250", output);
            Assert.Contains("velocity (0, 450, 0)", output);
            Assert.EndsWith("Power = 100000\nFlippyFlapperFly.ButtonBinding = B_B\n", output);
        }
    }
}
