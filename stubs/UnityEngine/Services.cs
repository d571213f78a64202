// Stand-in for the Unity engine, which cannot run here: physics bodies, media, saved settings and loaded resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>
        /// Adds force times the step to velocity at once, as if the mass were 1; Unity divides by
        /// the mass and applies the force in the physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * Engine.step;
    }

    public class Collider2D : Component { }
    public class Camera : Component { }
    public class Sprite : Object { }

    public class Animation : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Console.WriteLine("play " + gameObject.name); }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Console.WriteLine("play " + gameObject.name); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera and the rect's rotation, scale and parents, which Unity takes
            // into account.
            localPoint = new Vector2(screenPoint.x - rect.localPosition.x, screenPoint.y - rect.localPosition.y);
            return true;
        }
    }

    // Kept as key=value lines in a file of the current folder.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        static void Save() => File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
    }

    // What the host registers: prefabs as functions that build them, sprites by name (blank, the art is missing).
    public static class Resources
    {
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        public static readonly HashSet<string> sprites = new HashSet<string>();

        static Object Load(string path) =>
            prefabs.TryGetValue(path, out var build) ? new GameObject(path, build)
            : sprites.Contains(path) ? new Sprite { name = path } : (Object)null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
