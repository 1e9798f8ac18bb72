// Stand-in for Unity's object model (UnityEngine): GameObject, Component, Transform, MonoBehaviour with
// Invoke and coroutines. Only what the game's scripts and the host call; run by Engine.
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

        bool Gone { get { Component c = this as Component; return destroyed || (!ReferenceEquals(c, null) && c.gameObject.destroyed); } }

        /// <summary>As in Unity, a destroyed object (or a component of one) equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNone = ReferenceEquals(a, null) || a.Gone, bNone = ReferenceEquals(b, null) || b.Gone;
            return aNone || bNone ? aNone && bNone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(GameObject obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(GameObject target) { target.transform.root.gameObject.kept = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; private set; }

        /// <summary>Pass typeof(RectTransform) for a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            Engine.Wake(new[] { this });
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Deactivating only clears the flag, and activating only wakes objects not yet woken.
        /// Unity's SetActive also sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(transform.Descendants().Select(t => t.gameObject).ToList());
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>What an engine component does when its object wakes.</summary>
        internal virtual void OnAwake() { }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // The local position, rotation and scale are kept, so the world position shifts with
            // the new parent. Unity's parent property keeps the world position instead.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        internal IEnumerable<Transform> Descendants()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Descendants()));
        }

        public Vector3 position
        {
            // Parents' rotations and offsets are composed but their localScale is ignored, whereas
            // Unity's world position is also scaled by it.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        /// <summary>Turns about the object's own axes, by degrees.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public string name;
            public IEnumerator steps;
            public float until;
            public bool done;
        }

        readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        public bool enabled = true;

        /// <summary>Calls the named method after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Begin("Invoke " + methodName, Later(methodName, time)); }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Guard(this, methodName, () => Method(methodName).Invoke(this, null));
        }

        public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Method(methodName);
            object[] args = m.GetParameters().Select(p => p.ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p.ParameterType)).ToArray();
            Begin(methodName, (IEnumerator)m.Invoke(this, args));
        }

        /// <summary>Stops the first coroutine of that name that is still running, as Unity 5 does.</summary>
        public void StopCoroutine(string methodName)
        {
            Routine r = routines.FirstOrDefault(x => x.name == methodName && !x.done);
            if (r != null) r.done = true;
        }

        MethodInfo Method(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        void Begin(string name, IEnumerator steps)
        {
            var r = new Routine { name = name, steps = steps };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            bool more = false;
            Engine.Guard(this, r.name, () => more = r.steps.MoveNext());
            if (!more) r.done = true;
            else r.until = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal void StepRoutines()
        {
            foreach (var r in routines.ToArray()) if (!r.done && Time.time >= r.until) Step(r);
            routines.RemoveAll(r => r.done);
        }
    }
}
