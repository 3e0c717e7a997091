// Stand-in for the Unity engine, the game's host: only the members that the game's scripts call,
// doing the engine's part that they rely on (messages, coroutines, sibling order, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Takes a GameObject out of play at once; Unity waits for the frame's end.</summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.Change(() => go.destroyed = true);
            go.transform.SetParent(null);
            GameObject.all.Remove(go);
        }

        /// <summary>As in Unity, a destroyed object tests false.</summary>
        public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Every object gets a RectTransform, so UI and scene objects are built alike.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public void SetActive(bool value) => Change(() => activeSelf = value);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour m) m.Switch(true);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToArray()) m.Send(methodName, value);
        }

        /// <summary>
        /// Makes a change that can switch this object and its children on or off in the hierarchy,
        /// and tells the scripts of those that switched.
        /// </summary>
        internal void Change(Action change)
        {
            var before = Tree().Select(g => (g, g.activeInHierarchy)).ToArray();
            change();
            foreach (var (g, was) in before)
            {
                if (g.activeInHierarchy == was) continue;
                foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) m.Switch(!was);
                if (was) Engine.routines.RemoveAll(c => c.owner.gameObject == g);
            }
        }

        IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        /// <summary>Awake on the first switch on, then OnEnable or OnDisable while enabled.</summary>
        internal void Switch(bool on)
        {
            if (on && !awoken) Send("Awake");
            awoken = true;
            if (enabled) Send(on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls the named message on this script, if it has one.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        /// <summary>Runs the routine to its first yield at once; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) Engine.routines.Add(c);
            return c;
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }

        public void SetParent(Transform p) => gameObject.Change(() =>
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        });

        public int GetSiblingIndex() => parent.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        public void Play() => isPlaying = true;

        public void Stop() => (isPlaying, time) = (false, 0);

        /// <summary>No particles are drawn here, so there are none to clear.</summary>
        public void Clear() { }

        /// <summary>Moves the system's time on by t, then pauses it, as Unity does.</summary>
        public void Simulate(float t, bool withChildren, bool restart) => (time, isPlaying) = ((restart ? 0 : time) + t, false);
    }

    public class Collider2D : Behaviour { }

    /// <summary>No animation is drawn here: playing a state changes nothing that the game reads.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    /// <summary>No sound device: a source that is played stays playing.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)Engine.now;
    }

    public class WaitForSecondsRealtime
    {
        readonly double end;

        public WaitForSecondsRealtime(float time) => end = Engine.now + time;

        public bool keepWaiting => Engine.now < end;
    }

    public class SerializeField : Attribute { }

    public class SpaceAttribute : Attribute { }

    /// <summary>The stand-in's own calls, in place of Unity's scene loading and player loop.</summary>
    public static class Engine
    {
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static double now;

        /// <summary>Unloads every object and coroutine and sets the time scale back to 1.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            routines.Clear();
            Time.timeScale = 1;
        }

        /// <summary>
        /// Plays one frame: Start, then Update, on the active and enabled scripts, playing particle
        /// systems on scaled time, then the coroutines that are due.
        /// </summary>
        public static void Frame(float seconds)
        {
            var due = routines.ToArray();
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            now += seconds;

            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
            foreach (var m in live.OfType<MonoBehaviour>().Where(m => m.enabled && !m.started))
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (var m in live.OfType<MonoBehaviour>().Where(m => m.enabled && m.gameObject.activeInHierarchy))
            {
                m.Send("Update");
            }
            foreach (var p in live.OfType<ParticleSystem>().Where(p => p.isPlaying))
            {
                p.time += Time.deltaTime;
            }
            foreach (var c in due)
            {
                if (!routines.Contains(c) || c.routine.Current is WaitForSecondsRealtime w && w.keepWaiting) continue;
                if (!c.routine.MoveNext()) routines.Remove(c);
            }
        }
    }
}
