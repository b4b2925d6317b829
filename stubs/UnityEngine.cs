// A plain stand-in for the Unity engine, not the engine itself: only the members that src/ and the
// console player call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Component { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Writes to standard error, as Unity's log, apart from the screen.</summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class GameObject
    {
        public readonly string name;
        internal readonly Component[] components;

        public GameObject(string name, params Component[] components)
        {
            this.name = name;
            this.components = components;
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>Only an active object of that name is found.</summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Sprite
    {
        public string name;
    }

    public record struct Color(float r, float g, float b, float a);

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>The upper bound is exclusive.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Time
    {
        /// <summary>The length of this frame.</summary>
        public static float deltaTime { get; internal set; }

        /// <summary>The running game time.</summary>
        public static float fixedTime { get; internal set; }
    }

    /// <summary>
    /// Kept in a plain text file beside the program, one key=value a line, so that values outlive the
    /// run; every call reads the file afresh. An unset key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() => File.Delete(path);
    }
}
