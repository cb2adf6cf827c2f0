// Stand-in for the Unity engine, not Unity's code: the scene, its objects and the frame loop, with
// only what src/ calls and what a host (the console example, the tests) needs to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: runs frames and clears the scene and clock between runs.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>(), started = new HashSet<Behaviour>();
        internal static double time;
        internal static int frame;

        public static IEnumerable<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            awoken.Clear();
            started.Clear();
            time = 0;
            frame = 0;
            Time.deltaTime = 0;
            // Twice: the first moves what was pressed to down, the second clears both.
            Input.NextFrame();
            Input.NextFrame();
            Application.Reset();
            RenderSettings.fogEndDistance = 300;
            Cursor.visible = false;
        }

        /// <summary>One frame: Awake and Start where due, Update, coroutines, then the frame's Destroy calls.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            Wake();
            foreach (var behaviour in Behaviours())
                if (behaviour.enabled && Live(behaviour))
                    Call(behaviour, "Update");
            foreach (var coroutine in coroutines.ToList())
            {
                if (!Live(coroutine.owner))
                    coroutines.Remove(coroutine);
                // The tolerance keeps frames that add up to a wait from falling short of it by rounding.
                else if (coroutine.frame < frame && time + 1e-6 >= coroutine.wake && !coroutine.Step())
                    coroutines.Remove(coroutine);
            }
            foreach (var gameObject in doomed)
                gameObject.Doom();
            doomed.Clear();
        }

        /// <summary>Awake for behaviours active for the first time, then Start for those not started.</summary>
        internal static void Wake()
        {
            foreach (var behaviour in Behaviours())
                if (Live(behaviour) && awoken.Add(behaviour))
                    Call(behaviour, "Awake");
            foreach (var behaviour in Behaviours())
                if (behaviour.enabled && Live(behaviour) && started.Add(behaviour))
                    Call(behaviour, "Start");
        }

        static List<Behaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();

        static bool Live(Component component) => component.gameObject.activeInHierarchy;

        /// <summary>Unity's messages reach public and private methods alike.</summary>
        internal static void Call(Behaviour behaviour, string name, object value = null)
        {
            var method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                Engine.doomed.Add(gameObject);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(position - original.transform.position);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool destroyed;

        /// <summary>The stand-in's own: an asset (a prefab) stays out of the scene; Instantiate makes live copies of it.</summary>
        public bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            activeSelf && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>The host delivers Unity's messages with it; an inactive object gets none.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            Engine.Wake();
            if (activeInHierarchy)
                foreach (var behaviour in components.OfType<Behaviour>().ToList())
                    Engine.Call(behaviour, methodName, value);
        }

        internal GameObject Copy(Vector3 offset)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.position = transform.position + offset;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (var component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Copy(offset).transform.parent = copy.transform;
            return copy;
        }

        internal void Doom()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Doom();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal double wake;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>yield return null waits for the next frame; WaitForSeconds for that much game time.</summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            wake = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            frame = Engine.frame;
            return true;
        }
    }

    /// <summary>Positions are world positions: no parent space.</summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 euler;
        Quaternion turn = Quaternion.identity;

        public Vector3 position { get; set; }

        public Quaternion rotation
        {
            get => turn;
            set { turn = value; euler = value.ToEuler(); }
        }

        /// <summary>Reads back as set.</summary>
        public Vector3 eulerAngles
        {
            get => euler;
            set { euler = value; turn = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 localEulerAngles
        {
            get => eulerAngles;
            set => eulerAngles = value;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            var way = target.position - position;
            float degrees = 180 / MathF.PI;
            eulerAngles = new Vector3(-MathF.Atan2(way.y, MathF.Sqrt(way.x * way.x + way.z * way.z)) * degrees,
                MathF.Atan2(way.x, way.z) * degrees, 0);
        }
    }
}
