// Stand-in for the Unity engine: Object, GameObject, Component and the behaviour base classes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// This stub returns the bare name, whereas Unity's ToString appends the object's type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString() { return name; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) Engine.After(t, () => Destroy(obj));
            else Engine.DestroyAtEndOfFrame(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity applies DontDestroyOnLoad only to root objects. This stub accepts a child or
            // its component and marks that object's root as kept, so the whole tree survives a
            // load.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // worldPositionStays is ignored. The copy is always parented keeping its local values,
            // which is Unity's behaviour only when the flag is false.
            return (T)Cloner.Clone(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject root in Engine.Roots.ToArray())
                foreach (GameObject go in root.SelfAndDescendants())
                {
                    if (!go.activeInHierarchy) continue;
                    if (typeof(GameObject) == typeof(T)) found.Add(go as T);
                    else found.AddRange(go.components.OfType<T>());
                }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, typeof(Transform)) { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Type t = types.FirstOrDefault(x => typeof(Transform).IsAssignableFrom(x)) ?? typeof(Transform);
            AddComponent(t);
            Engine.Roots.Add(this);
            foreach (Type x in types)
                if (!typeof(Transform).IsAssignableFrom(x)) AddComponent(x);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (destroyed || value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!(c is Transform)) Engine.Added(c);
            return c;
        }

        internal void AttachClone(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void RemoveComponent(Component c)
        {
            if (!components.Contains(c)) return;
            if (c is Behaviour b && activeInHierarchy && b.enabled && Engine.Awoken(c)) Engine.Call(c, "OnDisable");
            Engine.Call(c, "OnDestroy");
            components.Remove(c);
            c.destroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                IEnumerable<GameObject> candidates = name.StartsWith("/") || parts.Length > 1
                    ? new[] { root } : root.SelfAndDescendants();
                foreach (GameObject go in candidates)
                {
                    if (!go.activeInHierarchy || go.name != parts[0]) continue;
                    Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            if (!name.StartsWith("/") && parts.Length > 1)
                foreach (GameObject root in Engine.Roots.ToArray())
                    foreach (GameObject go in root.SelfAndDescendants())
                    {
                        if (!go.activeInHierarchy || go.name != parts[0]) continue;
                        Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
            return null;
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Engine.ActiveChanged(this, false);
            foreach (GameObject g in SelfAndDescendants().Reverse().ToArray())
            {
                foreach (Component c in g.components.ToArray())
                    if (Engine.Awoken(c)) Engine.Call(c, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            transform.parent?.children.Remove(transform);
            Engine.Roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                // Enabled again, it gets OnEnable, and its Start if it has not had one yet.
                if (gameObject == null || !gameObject.activeInHierarchy || !Engine.Awoken(this)) return;
                if (value) Engine.Activate(this);
                else Engine.Call(this, "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((System.Collections.IEnumerator)Engine.Call(this, methodName));
        }

        public void StopCoroutine(System.Collections.IEnumerator routine) { Engine.StopCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(this, routine); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }

        public void StopAllCoroutines() { Engine.StopAllCoroutines(this); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>An asset (sprite, clip, material): a named blank placeholder here.</summary>
    public class Sprite : Object
    {
        public Sprite() { }

        public Sprite(string name) { this.name = name; }

    }

}
