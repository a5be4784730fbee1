// Stand-in for the Unity engine: the part of its loop that calls the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames: Start, Update, coroutines, physics, animation events, then the frame's Destroys
    /// and scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Loading;
        internal static int Frame;

        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<Object> _destroys = new List<Object>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Wait;
            public int Frame;
        }

        /// <summary>
        /// Runs one frame of the given length in seconds; Time.deltaTime is that times Time.timeScale.
        /// Returns whether a scene was loaded at its end, whose first frame is then still to come.
        /// </summary>
        public static bool RunFrame(float length)
        {
            Frame++;
            Time.deltaTime = length * Time.timeScale;
            StartNew();
            // Filtered as each is reached, so a behaviour disabled by an earlier Update is skipped.
            foreach (var behaviour in Behaviours().Where(b => b._started && b._live))
            {
                Send(behaviour, "Update");
            }
            RunCoroutines();
            // The engine runs Start before any physics message reaches a new behaviour.
            StartNew();
            // Called once per frame, after Update and the coroutines. Unity instead steps physics
            // on its fixed timestep, zero or more times a frame, before Update.
            Physics.Step();
            Animator.SendEvents();
            FlushDestroys();
            var loaded = SceneManager.FinishLoad();
            Input.EndFrame();
            return loaded;
        }

        private static MonoBehaviour[] Behaviours() => Objects.ToArray().SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray();

        private static void StartNew()
        {
            MonoBehaviour[] waiting;
            while ((waiting = Behaviours().Where(b => b._live && !b._started).ToArray()).Length > 0)
            {
                foreach (var behaviour in waiting.Where(b => b._live && !b._started))
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        /// <summary>
        /// Calls a message by name, public or not, declared on the class or a base class; an
        /// exception from it is written to standard error and play goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string name, object value = null)
        {
            var key = (behaviour.GetType(), name, value != null);
            if (!_methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value != null ? 1 : 0));
                }
                _methods[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, value != null ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform._children.ToArray().SelectMany(c => Hierarchy(c.gameObject)));

        /// <summary>
        /// Brings the behaviours under root in line with their objects' state: Awake once the object
        /// is active, OnEnable and OnDisable as they become live or stop being so.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            if (Loading || root is null)
            {
                return;
            }
            foreach (var gameObject in Hierarchy(root).ToArray())
            {
                foreach (var behaviour in gameObject._components.OfType<MonoBehaviour>().ToArray())
                {
                    var active = gameObject.activeInHierarchy;
                    if (active && !behaviour._awoken)
                    {
                        behaviour._awoken = true;
                        Send(behaviour, "Awake");
                    }
                    var live = active && behaviour.enabled && !behaviour._destroyed;
                    if (live != behaviour._live)
                    {
                        behaviour._live = live;
                        Send(behaviour, live ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { Owner = owner, Body = body });

        private static void Advance(Routine routine)
        {
            try
            {
                if (!routine.Body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            // In this stub, any yielded value other than WaitForSeconds resumes on the next frame,
            // including a nested IEnumerator or a WaitUntil. Unity waits for those to finish or
            // come true.
            routine.Wait = routine.Body.Current is WaitForSeconds wait ? wait.Seconds : 0f;
            routine.Frame = Frame;
            _routines.Add(routine);
        }

        private static void RunCoroutines()
        {
            foreach (var routine in _routines.ToArray())
            {
                if (!routine.Owner || !routine.Owner.gameObject.activeInHierarchy)
                {
                    _routines.Remove(routine);
                    continue;
                }
                if (routine.Frame == Frame)
                {
                    continue;
                }
                routine.Wait -= Time.deltaTime;
                if (routine.Wait <= 0f)
                {
                    _routines.Remove(routine);
                    Advance(routine);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !_destroys.Contains(obj))
            {
                _destroys.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (_destroys.Count > 0)
            {
                var obj = _destroys[0];
                _destroys.RemoveAt(0);
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.parent?._children.Remove(gameObject.transform);
                    Remove(Hierarchy(gameObject).ToList());
                }
                else if (obj is Component component && obj)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        Dispose(behaviour);
                    }
                    component._destroyed = true;
                    component.gameObject._components.Remove(component);
                }
            }
        }

        private static void Dispose(MonoBehaviour behaviour)
        {
            if (behaviour._live)
            {
                behaviour._live = false;
                Send(behaviour, "OnDisable");
            }
            if (behaviour._awoken)
            {
                Send(behaviour, "OnDestroy");
            }
        }

        private static void Remove(List<GameObject> gameObjects)
        {
            foreach (var behaviour in gameObjects.SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
            {
                Dispose(behaviour);
            }
            foreach (var gameObject in gameObjects)
            {
                gameObject._destroyed = true;
                gameObject._components.ForEach(c => c._destroyed = true);
                Objects.Remove(gameObject);
            }
        }

        /// <summary>
        /// Destroys every object of the current scene, with OnDisable and OnDestroy.
        /// </summary>
        internal static void Clear()
        {
            Remove(Objects.ToList());
            _routines.Clear();
            _destroys.Clear();
            Physics.Clear();
            Animator.Clear();
        }

        /// <summary>
        /// Copies the original's hierarchy with every component's serialized fields; references into
        /// the hierarchy point at the copy's counterparts, others stay.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var originals = Hierarchy(original).ToList();
            var receivers = originals.SelectMany(g => g._components).OfType<ISerializationCallbackReceiver>().ToList();
            receivers.ForEach(r => r.OnBeforeSerialize());
            var map = new Dictionary<Object, Object>();
            var loading = Loading;
            Loading = true;
            foreach (var source in originals)
            {
                var copy = new GameObject(source == original ? source.name + "(Clone)" : source.name) { tag = source.tag, _activeSelf = source._activeSelf };
                map[source] = copy;
                map[source.transform] = copy.transform;
                copy.transform.localPosition = source.transform.localPosition;
                copy.transform.localRotation = source.transform.localRotation;
                copy.transform.localScale = source.transform.localScale;
                if (source != original)
                {
                    copy.transform._parent = (Transform)map[source.transform.parent];
                    copy.transform._parent._children.Add(copy.transform);
                }
                foreach (var component in source._components.Where(c => !(c is Transform)))
                {
                    var clone = (Component)Activator.CreateInstance(component.GetType());
                    copy.Attach(clone);
                    map[component] = clone;
                }
            }
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerialized))
                    {
                        field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
                    }
                }
            }
            var root = (GameObject)map[original];
            root.transform.SetParent(parent);
            if (parent is object)
            {
                root.transform.localPosition = original.transform.localPosition;
                root.transform.localRotation = original.transform.localRotation;
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            Loading = loading;
            Hierarchy(root).SelectMany(g => g._components).OfType<ISerializationCallbackReceiver>().ToList().ForEach(r => r.OnAfterDeserialize());
            Refresh(root);
            return root;
        }

        private static bool IsSerialized(FieldInfo field)
        {
            var type = field.FieldType;
            return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                && !(type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>)) && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object obj:
                    return map.TryGetValue(obj, out var counterpart) ? counterpart : obj;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (var i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    }
                    return copy;
                case IList list:
                    var items = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        items.Add(CopyValue(item, map));
                    }
                    return items;
                default:
                    // In this stub, instances of plain serializable classes are returned as they
                    // are, so the original and the copy share them. Unity's Instantiate gives the
                    // copy its own by-value copy.
                    return value;
            }
        }
    }
}
