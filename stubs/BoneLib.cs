// Small working replacement for BoneLib: the player, and BoneMenu pages whose elements a player presses.
using System;
using System.Collections.Generic;
using Il2CppSLZ.Marrow;
using UnityEngine;

namespace BoneLib
{
    public static class Player
    {
        public static PhysicsRig PhysicsRig;
        public static BaseController RightController, LeftController;
        public static UIRig UIRig;
    }
}

namespace BoneLib.BoneMenu
{
    public class Page
    {
        public static readonly Page Root = new();
        public readonly Dictionary<string, Page> Pages = new();
        public readonly Dictionary<string, Element> Elements = new();

        public Page CreatePage(string name, Color color, int maxElements, bool createLink) => Pages[name] = new();

        public FunctionElement CreateFunction(string name, Color color, Action callback) =>
            Add(name, new FunctionElement { Press = () => callback?.Invoke() });

        public BoolElement CreateBool(string name, Color color, bool value, Action<bool> callback) =>
            Add(name, new BoolElement { Press = () => callback(value = !value) });

        public FloatElement CreateFloat(string name, Color color, float value, float increment, float min, float max, Action<float> callback) =>
            Add(name, new FloatElement { Press = () => callback(value = Math.Clamp(value + increment, min, max)) });

        public EnumElement CreateEnum(string name, Color color, Enum value, Action<Enum> callback)
        {
            Array values = Enum.GetValues(value.GetType());
            return Add(name, new EnumElement { Press = () => callback(value = (Enum)values.GetValue((Array.IndexOf(values, value) + 1) % values.Length)) });
        }

        private T Add<T>(string name, T element) where T : Element => (T)(Elements[name] = element);
    }

    public class Element
    {
        public Action Press;

        public void SetTooltip(string tooltip) { }
    }

    public class FunctionElement : Element { }
    public class BoolElement : Element { }
    public class FloatElement : Element { }
    public class EnumElement : Element { }
}
