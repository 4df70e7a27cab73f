// A stand-in for the Unity engine's modules that the game's scripts call: math, assets, renderers,
// 2D physics parts, audio, input, UI and TextMeshPro. Sound and the screen are plain values; a sound
// that plays prints one line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Console.WriteLine("sound: " + clip.name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new();
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // An axis-aligned box around its object's position.
    public class Collider2D : Component
    {
        public Vector2 offset, size;
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x + offset.x - b.x - other.offset.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y + offset.y - b.y - other.offset.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D { }

    public class SerializeField : Attribute { }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        /// <summary>
        /// Unity's float Range can return the maximum; NextDouble here stays below it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, for ints; Unity saves prefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, Windowed }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static FullScreenMode fullScreenMode = FullScreenMode.ExclusiveFullScreen;

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }

        public static void SetResolution(int width, int height, bool fullscreen) =>
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and the program goes on; Unity's player raises it and then shuts
        /// down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        readonly object value;
        internal InputValue(object value) => this.value = value;
        public T Get<T>() => (T)value;
    }

    // Sends each action that the host performs as On<Action>(InputValue) to its object's components.
    public class PlayerInput : Component
    {
        bool deactivated;

        public void DeactivateInput() => deactivated = true;

        public void Perform(string action, object value)
        {
            if (!deactivated && gameObject.activeInHierarchy) gameObject.Send("On" + action, new InputValue(value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly Image image = new();
        /// <summary>
        /// A plain delegate, replaced on assignment, unlike Unity's onClick event, which takes
        /// listeners through AddListener.
        /// </summary>
        public Action onClick;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color = new(1, 1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text { }
}
