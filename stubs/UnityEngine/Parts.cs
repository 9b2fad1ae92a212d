// Stand-in for the Unity engine's API: values, time, input and the small components the scripts call.
// Sounds and particles are written to the console, not played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static float Angle(Vector2 from, Vector2 to)
        {
            float d = from.magnitude * to.magnitude;
            return d == 0 ? 0 : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / MathF.PI;
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Atan(float f) => MathF.Atan(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * random.Next(1000001) / 1000000f;
    }

    // The host holds the axes and presses the buttons; a press lasts one frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> down = new HashSet<string>();
        /// <summary>
        /// The held value comes back as set, without the smoothing that Unity's GetAxis applies to
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("particles: " + gameObject.name);
        }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        float time;
        readonly Dictionary<string, (float length, string next, string method, float at)> states = new Dictionary<string, (float, string, string, float)>();

        // A state the host gives a length, the state that follows it and an animation event.
        public void AddState(string name, float length, string next, string method, float at)
        {
            states[name] = (length, next, method, at);
        }

        public void Play(string stateName)
        {
            if (stateName != state)
            {
                state = stateName;
                time = 0;
            }
        }

        /// <summary>
        /// The layer index is ignored, and IsName matches only the bare state name, not the
        /// layer-qualified path that Unity also accepts.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal override void Step()
        {
            if (!states.TryGetValue(state, out var s))
                return;
            float before = time;
            time += Time.deltaTime;
            if (before < s.at && time >= s.at)
                gameObject.SendMessage(s.method);
            if (time >= s.length)
                Play(s.next);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => name == state;
    }
}
