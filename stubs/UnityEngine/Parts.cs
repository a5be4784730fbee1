// Stand-in for the Unity engine: time, input, animation, rendering and sound parts that keep what they are given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Buttons pressed for one frame or held, and axes held at a value.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> _pressed = new HashSet<string>();
        private static readonly HashSet<string> _held = new HashSet<string>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => _pressed.Contains(buttonName);
        public static bool GetButton(string buttonName) => _held.Contains(buttonName) || _pressed.Contains(buttonName);
        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out var value) ? value : 0f;

        public static void PressButton(string buttonName) => _pressed.Add(buttonName);

        public static void HoldButton(string buttonName, bool held)
        {
            if (held)
            {
                _held.Add(buttonName);
            }
            else
            {
                _held.Remove(buttonName);
            }
        }

        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        public static void ResetInputAxes()
        {
            _pressed.Clear();
            _held.Clear();
            _axes.Clear();
        }

        internal static void EndFrame() => _pressed.Clear();
    }

    /// <summary>
    /// Keeps its parameters. The clips that hold animation events are engine assets, so the scene
    /// tells it which parameter value sends which messages to its object, once, in the next frame.
    /// </summary>
    public class Animator : Behaviour
    {
        [Serializable]
        public class AnimationEvent
        {
            public string parameter;
            public object value;
            public string[] messages;
        }

        [SerializeField]
        private List<AnimationEvent> _events = new List<AnimationEvent>();
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private static readonly List<(Animator, string, int)> _queue = new List<(Animator, string, int)>();

        /// <summary>
        /// A trigger, given a null value, sends its messages each time it is set; a bool or an
        /// integer when it takes the value.
        /// </summary>
        public void AddEvent(string parameter, object value, params string[] messages) =>
            _events.Add(new AnimationEvent { parameter = parameter, value = value, messages = messages });

        public void SetTrigger(string name) => Set(name, null);
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public bool GetBool(string name) => _parameters.TryGetValue(name, out var value) && value is bool set && set;
        public int GetInteger(string name) => _parameters.TryGetValue(name, out var value) && value is int number ? number : 0;

        private void Set(string name, object value)
        {
            var changed = value == null || !_parameters.TryGetValue(name, out var old) || !old.Equals(value);
            _parameters[name] = value ?? true;
            if (!changed)
            {
                return;
            }
            foreach (var animationEvent in _events.Where(e => e.parameter == name && Equals(e.value, value)))
            {
                _queue.AddRange(animationEvent.messages.Select(m => (this, m, Engine.Frame)));
            }
        }

        internal static void SendEvents()
        {
            foreach (var (animator, message, frame) in _queue.Where(e => e.Item3 < Engine.Frame).ToArray())
            {
                _queue.Remove((animator, message, frame));
                if (animator)
                {
                    animator.SendMessage(message);
                }
            }
        }

        internal static void Clear() => _queue.Clear();
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];

        public Material material
        {
            get => materials.FirstOrDefault();
            set => materials = new[] { value };
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The clips asked to play, oldest first, until whoever hears them clears the list.
        /// </summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>
    /// The editor's drawing: nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;
    }
}
