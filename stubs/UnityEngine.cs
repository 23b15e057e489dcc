// Stand-in for the Unity engine, which no registry serves: not the engine, only the members that
// src/, example/ and the tests call, with the engine's life cycle (Awake, OnEnable, Start, Update,
// coroutines, OnDisable, OnDestroy). The host (example/ and the tests) drives it through
// Engine.Frame, Input.MouseButtons, Cursor.Current and SceneManager.Register.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// As in the engine, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        private static bool Alive(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

        /// <summary>
        /// Calls the message method of that name, private ones included, as the engine does.
        /// </summary>
        internal void Send(string message)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method == null)
                    continue;
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Calls OnEnable, as the engine does when an asset loads.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            instance.Send("OnEnable");
            return instance;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed;

        public GameObject gameObject => this;

        internal MonoBehaviour[] Behaviours => components.OfType<MonoBehaviour>().ToArray();

        /// <summary>
        /// While a scene is built, Awake waits for the end of the build, when fields are set.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && !SceneManager.Building)
                (component as MonoBehaviour)?.Wake();
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (SceneManager.Building)
                return;
            foreach (var behaviour in Behaviours)
                if (value)
                    behaviour.Wake();
                else
                    behaviour.Sleep();
        }

        internal void Unload()
        {
            foreach (var behaviour in Behaviours)
                behaviour.Unload();
            foreach (var component in components)
                component.destroyed = true;
            destroyed = true;
            All.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<(IEnumerator routine, double resumeAt)> routines = new List<(IEnumerator, double)>();
        private bool awake, live;
        internal bool started;

        internal bool Runs => live && enabled;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.timeAsDouble + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        public void StopAllCoroutines() => routines.Clear();

        internal void StepCoroutines()
        {
            // The margin keeps sums of frame steps from putting a resume one frame late.
            foreach (var entry in routines.ToArray())
                if (entry.resumeAt <= Time.timeAsDouble + 1e-6 && routines.Remove(entry))
                    StartCoroutine(entry.routine);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (live)
                return;
            live = true;
            Send("OnEnable");
        }

        /// <summary>
        /// Deactivation stops the coroutines, as in the engine.
        /// </summary>
        internal void Sleep()
        {
            if (!live)
                return;
            live = false;
            routines.Clear();
            Send("OnDisable");
        }

        internal void Unload()
        {
            Sleep();
            if (awake)
                Send("OnDestroy");
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Texture2D : Object
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) =>
            new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static double timeAsDouble { get; private set; }
        public static float deltaTime { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step;
            timeAsDouble += step;
        }
    }

    /// <summary>
    /// The host's player loop.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Runs one frame of step seconds of game time: a pending scene load, Start, Update, then
        /// coroutines.
        /// </summary>
        public static void Frame(float step)
        {
            SceneManager.LoadPending();
            Time.Advance(step);
            foreach (var behaviour in Behaviours())
                if (behaviour.Runs && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            foreach (var behaviour in Behaviours())
                if (behaviour.Runs && behaviour.started)
                    behaviour.Send("Update");
            foreach (var behaviour in Behaviours())
                behaviour.StepCoroutines();
        }

        private static MonoBehaviour[] Behaviours() => GameObject.All.ToArray().SelectMany(g => g.Behaviours).ToArray();
    }

    public static class Input
    {
        /// <summary>
        /// Host: the buttons held, left first.
        /// </summary>
        public static readonly bool[] MouseButtons = new bool[3];

        public static bool GetMouseButton(int button) => MouseButtons[button];
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        /// <summary>
        /// Host: the texture that SetCursor last set.
        /// </summary>
        public static Texture2D Current { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Current = texture;
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
        public int order;
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public bool raycastTarget = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static string pending;

        internal static bool Building { get; private set; }

        /// <summary>
        /// Host: the code that builds the scene of that name, standing for the scene in the build.
        /// </summary>
        public static void Register(string sceneName, Action build) => Builders[sceneName] = build;

        /// <summary>
        /// As in the engine, the load is done at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        /// <summary>
        /// Ends the current scene but for objects kept by DontDestroyOnLoad, builds the new one,
        /// then wakes its active objects, their fields set.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var build = Builders[pending];
            pending = null;
            foreach (var gameObject in GameObject.All.Where(g => !g.persistent).ToArray())
                gameObject.Unload();
            Building = true;
            build();
            Building = false;
            foreach (var gameObject in GameObject.All.ToArray())
                foreach (var behaviour in gameObject.Behaviours)
                    if (gameObject.activeSelf)
                        behaviour.Wake();
        }
    }
}
