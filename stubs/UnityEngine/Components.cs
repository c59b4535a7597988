// Stand-in for Unity's engine, not Unity: sound and sprites as blank placeholders, the Animator's
// flags, the keyboard that the host sets, and the console log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;

        public float alpha { get => value; set => this.value = Mathf.Clamp(value, 0, 1); }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;

        public float GetAlpha() => alpha;
    }

    public enum KeyCode
    {
        E,
        Q,
        Escape
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressedNext = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        // True only in the frame the key was pressed.
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        // For the host: the axis is held at value until it is set again.
        public static void SetAxis(string axisName, float value) => axes[axisName] = Mathf.Clamp(value, -1, 1);

        // For the host: the key is pressed in the next frame.
        public static void PressKey(KeyCode key) => pressedNext.Add(key);

        internal static void NextFrame()
        {
            pressed = pressedNext;
            pressedNext = new HashSet<KeyCode>();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        // The editor's drawing: nothing here, as no renderer is rebuilt.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    // The editor's drawing: nothing here, as no renderer is rebuilt.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
