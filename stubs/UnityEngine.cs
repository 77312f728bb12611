// Stands in for the Unity engine: only the members the game's scripts and its host call, each as
// plain as it can be, with no physics, rendering or audio. The host feeds input, time, screen
// size, clicks, wheel rpm and velocity through the settable members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false here, whereas Unity's operator also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method, public or not, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component takes is dropped silently here, whereas Unity's
            // SendMessage by default logs an error for it.
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// A new Transform starts with an all-zero rotation here, not the identity rotation Unity
        /// gives.
        /// </summary>
        public Quaternion rotation;

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public void Translate(float x, float y, float z)
        {
            var step = rotation * new Vector3(x, y, z);
            position = new Vector3(position.x + step.x, position.y + step.y, position.z + step.z);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float drag;
    }

    public class Collider : Component
    {
        public PhysicMaterial material = new PhysicMaterial();
    }

    public class PhysicMaterial : Object
    {
        public float staticFriction, staticFriction2, dynamicFriction, dynamicFriction2;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Vector3? click;
        public static readonly List<Texture> drawn = new List<Texture>();

        /// <summary>
        /// Nothing is drawn here: the texture is only recorded, where Unity renders it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => drawn.Add(image);

        // True when the pending click lies in the button, which then takes it.
        public static bool Button(Rect position, Texture image, string style)
        {
            bool hit = click is Vector3 c && c.x >= position.x && c.x < position.x + position.width
                && c.y >= position.y && c.y < position.y + position.height;
            if (hit)
                click = null;
            return hit;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum KeyCode
    {
        R
    }

    public static class Input
    {
        public static KeyCode? keyDown;
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        /// <summary>
        /// An unknown axis reads 0 here, whereas Unity throws for an axis that is not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float time;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);

        public float sqrMagnitude => x * x + y * y + z * z;

        public float magnitude => MathF.Sqrt(sqrMagnitude);

        public void Normalize()
        {
            // A zero vector becomes NaN here, while Unity's Normalize sets a near-zero vector to
            // zero.
            float length = magnitude;
            x /= length;
            y /= length;
            z /= length;
        }

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static float Distance(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z).magnitude;

        // In degrees.
        public static float Angle(Vector3 from, Vector3 to) =>
            MathF.Acos(Math.Clamp(Dot(from, to) / (from.magnitude * to.magnitude), -1f, 1f)) * 180 / MathF.PI;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // v + 2w(u x v) + 2u x (u x v), with u = (x, y, z); the default (all zero) turns nothing.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty,
                v.y + q.w * ty + q.z * tx - q.x * tz,
                v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        // The shortest turn from one direction to another; they must not point opposite ways.
        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            var q = new Quaternion(from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z,
                from.x * to.y - from.y * to.x, MathF.Sqrt(from.sqrMagnitude * to.sqrMagnitude) + Vector3.Dot(from, to));
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public class WheelCollider : Component
    {
        public float rpm, motorTorque, steerAngle;
    }

    public class AudioSource : Component
    {
        public bool loop, playOnAwake;
        public AudioClip clip;
        public float volume, pitch;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// A clip never ends here: isPlaying stays true until Stop is called, while in Unity a
        /// non-looping clip stops by itself.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    // There is no physics world: a ray finds nothing.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
