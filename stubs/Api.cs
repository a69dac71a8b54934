// A stand-in for the Unity engine, not a rebuild of it: the values, services and components the game's
// scripts call. Nothing is rendered, no physics runs and no sound plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        /// <summary>
        /// Compares exactly in this stub; Unity's Vector2 == treats vectors closer than a tiny
        /// epsilon as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            float scale = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
            return new Quaternion(axis.x * scale, axis.y * scale, axis.z * scale, (float)Math.Cos(half));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        // A blank object outside the scene, carrying the game's script of the same name where there is one.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Every path yields an object in this stub; Unity's Resources.Load returns null when
            // no asset exists at the path.
            GameObject placeholder = new GameObject(path, false);
            Type script = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(path)).FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(Component)));
            if (script != null)
            {
                placeholder.Add(script);
            }
            return placeholder;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, for the life of the process; Unity's PlayerPrefs persists values to
        /// storage between runs.
        /// </summary>
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        public static void SetString(string key, string value) => strings[key] = value;

        public static string GetString(string key) => strings.GetValueOrDefault(key, "");
    }

    // LoadLevel only records the name: the host empties the scene (Engine.Clear) and sets up the next one.
    public static class Application
    {
        public static string persistentDataPath { get; set; } = "";

        public static string loadedLevelName { get; private set; } = "";

        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public class WWW
    {
        public WWW(string url)
        {
            text = File.ReadAllText(url.Substring("file://".Length));
        }

        public string text { get; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    // Records the pairs only: there is no physics.
    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Add((collider1, collider2));

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class RectTransform : Component
    {
        public Vector2 anchorMax;
        public Vector2 offsetMin;
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
