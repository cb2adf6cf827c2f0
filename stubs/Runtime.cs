// Stand-in for Unity's runtime services and components, not Unity's code: only what src/ calls,
// plus the few members a host needs to press input and see sounds and quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static readonly HashSet<object> pressed = new HashSet<object>(), down = new HashSet<object>();

        /// <summary>True only in the frame after the host pressed it.</summary>
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>The stand-in's own: the host presses a key or a mouse button for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void PressMouseButton(int button) => pressed.Add(button);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
        internal static void Reset() => quitting = null;
    }

    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000;
    }

    /// <summary>No clip: a source plays until it is stopped.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>The stand-in's own: how often Play was called, so a host can show each one.</summary>
        public int plays { get; private set; }

        public void Play()
        {
            isPlaying = true;
            plays++;
        }

        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Collider : Component
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }
}
