// Stand-in for the Unity engine: its navigation, UI, event system, scene and text modules.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.AI
{
    /// <summary>
    /// All ground is walkable: the agent moves straight toward its destination.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float angularSpeed = 120f;
        public bool updateRotation = true;
        public bool isStopped;
        private Vector3 _destination;
        private bool _hasPath;

        public bool isOnNavMesh => true;

        public Vector3 destination
        {
            get => _destination;
            set => SetDestination(value);
        }

        /// <summary>
        /// As in the engine, turning the agent off drops its path.
        /// </summary>
        public new bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                _hasPath &= value;
            }
        }

        /// <summary>
        /// The straight distance left; 0 before any destination is set.
        /// </summary>
        public float remainingDistance => _hasPath ? (_destination - transform.position).magnitude : 0f;

        /// <summary>
        /// As in the engine, an agent that is off takes no destination and says so.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                Console.Error.WriteLine("SetDestination can only be called on an enabled agent");
                return false;
            }
            _destination = target;
            _hasPath = true;
            return true;
        }

        internal void Step()
        {
            var distance = remainingDistance;
            if (!enabled || isStopped || !_hasPath || distance < stoppingDistance || distance < 1e-4f)
            {
                return;
            }
            var direction = (_destination - transform.position).normalized;
            transform.position += direction * Math.Min(speed * Time.deltaTime, distance);
            var flat = new Vector3(direction.x, 0, direction.z);
            if (updateRotation && flat.sqrMagnitude > 0)
            {
                transform.rotation = Quaternion.LookRotation(flat, Vector3.up);
            }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        private void OnEnable() => current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are registered by name with the code that builds them; a load takes effect at the end
    /// of the frame.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<(string Name, Action Build)> _scenes = new List<(string, Action)>();
        private static string _pending;

        public static void Register(string sceneName, Action build) => _scenes.Add((sceneName, build));

        public static void LoadScene(string sceneName) => _pending = sceneName;

        internal static bool FinishLoad()
        {
            if (_pending == null)
            {
                return false;
            }
            var index = _scenes.FindIndex(s => s.Name == _pending);
            _pending = null;
            Engine.Clear();
            Engine.Loading = true;
            _scenes[index].Build();
            Engine.Loading = false;
            foreach (var root in Engine.Objects.Where(g => g.transform.parent is null).ToArray())
            {
                Engine.Refresh(root);
            }
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Engine.Send(behaviour, "OnLevelWasLoaded", index);
            }
            return true;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
