// Plain stand-in for the Unity engine, written from the scripts' calls: vectors, colour and the parts that
// hold physics and drawing state. Nothing simulates physics or draws: contacts and the screen are the host's.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum ForceMode2D { Impulse = 1 }

    /// <summary>Holds a velocity; no gravity, no moving by velocity, no collision detection.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>An impulse adds force / mass to the velocity, with a mass of 1.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        /// <summary>The other object of the contact.</summary>
        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
    }

    public class TrailRenderer : Component
    {
        public bool emitting;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}
