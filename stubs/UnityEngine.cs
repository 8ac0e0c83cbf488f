// Stand-in for UnityEngine, the game engine: vectors, components and a rigidbody that one physics step moves.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public static Color white;
    }

    public class Component
    {
        public T GetComponent<T>() where T : Component => this as T;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Velocity changes at once and mass is ignored; Unity applies the force at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
