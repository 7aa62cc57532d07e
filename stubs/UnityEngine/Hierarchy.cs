// Stand-in for the Unity engine (GameObject, Component, Transform, RectTransform, Behaviour): not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Scene graph bookkeeping: root objects of the loaded scene(s).</summary>
    internal static class Hierarchy
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        internal static List<GameObject> Roots() { return new List<GameObject>(roots); }

        /// <summary>Removes by reference (Equals treats every destroyed object as null).</summary>
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        /// <summary>Raises Awake/OnEnable or OnDisable through a subtree whose activeInHierarchy changed.</summary>
        internal static void Propagate(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != nowActive) return;
                if (c.isDestroyed) continue;
                if (nowActive) c.OnHierarchyActivated(); else c.OnHierarchyDeactivated();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy != nowActive) return;
                if (child.gameObject.activeSelf && !child.isDestroyed) Propagate(child.gameObject, nowActive);
            }
        }

        /// <summary>Builds a blank GameObject (scene content) with the given components under parent.</summary>
        internal static GameObject BuildBlank(string name, Transform parent, IEnumerable<Type> types, int depth, Action<GameObject> beforeActivate = null)
        {
            GameObject go = new GameObject(name);
            go.blank = true;
            go.blankDepth = depth;
            go.active = false;
            if (parent != null) go.transform.SetParent(parent, false);
            if (types != null)
                foreach (Type t in types) go.AddComponent(t);
            if (beforeActivate != null) beforeActivate(go);
            go.SetActive(true);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool blank;
        internal int blankDepth;
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        readonly Transform tf;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, even one made with new GameObject. Unity
            // gives such an object a plain Transform.
            tf = new RectTransform();
            tf.go = this;
            components.Add(tf);
            Hierarchy.roots.Add(this);
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !active) return false;
                Transform p = tf.parentTf;
                if (p == null) return !isAsset;
                return p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || isDestroyed) return;
            bool before = activeInHierarchy;
            active = value;
            bool after = activeInHierarchy;
            if (before != after) Hierarchy.Propagate(this, after);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tf;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (blank) BlankContent.Fill(c);
            if (activeInHierarchy) c.OnHierarchyActivated();
            return c;
        }

        internal Component GetComponent(Type type)
        {
            Component found = ExistingComponent(type);
            // On a blank object, a missing component of a makeable type is added and then
            // returned. Unity's GetComponent returns null when none is attached.
            if (found == null && blank && !isDestroyed && BlankContent.CanMake(type)) return AddComponent(type);
            return found;
        }

        /// <summary>Host/test helper: the component if present, never made on demand (even on blank objects).</summary>
        internal Component ExistingComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.isDestroyed) return c;
            return null;
        }

        internal T ExistingComponent<T>() where T : class { return ExistingComponent(typeof(T)) as T; }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        internal T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = FindInChildren<T>(this, includeInactive);
            // When nothing is found under a blank object, the lookup falls back to GetComponent,
            // which may create the component. Unity returns null instead.
            if (found == null && blank && !isDestroyed) return GetComponent<T>();
            return found;
        }

        static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return default(T);
            foreach (Component c in go.components)
                if (c is T && !c.isDestroyed) return (T)(object)c;
            foreach (Transform child in go.tf.children)
            {
                T f = FindInChildren<T>(child.go, includeInactive);
                if (f != null) return f;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T && !c.isDestroyed) list.Add((T)(object)c);
            foreach (Transform child in go.tf.children) Collect(child.go, includeInactive, list);
        }

        internal T GetComponentInParent<T>()
        {
            Transform top = tf;
            for (Transform t = tf; t != null; t = t.parentTf)
            {
                if (t.go.activeInHierarchy)
                    foreach (Component c in t.go.components)
                        if (c is T && !c.isDestroyed) return (T)(object)c;
                if (t.go.blank) top = t;
            }
            // For a blank object with no match among its active ancestors, the topmost blank
            // ancestor is asked, which may create the component. Unity returns null.
            return blank ? top.go.GetComponent<T>() : default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? null : go.name; } set { if (go != null) go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        internal virtual void OnHierarchyActivated() { }
        internal virtual void OnHierarchyDeactivated() { }
        internal virtual void OnDestroyed() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy)
                {
                    if (value) OnHierarchyActivated(); else OnBehaviourDisabled();
                }
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }

        internal virtual void OnBehaviourDisabled() { }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lPos;
        Quaternion lRot = Quaternion.identity;
        Vector3 lScale = Vector3.one;

        public Transform parent { get { return parentTf; } set { SetParent(value, true); } }

        internal Transform root { get { Transform t = this; while (t.parentTf != null) t = t.parentTf; return t; } }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTf || isDestroyed) return;
            for (Transform t = p; t != null; t = t.parentTf)
                if (t == this) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool before = go.activeInHierarchy;
            if (parentTf != null) Hierarchy.RemoveRef(parentTf.children, this); else Hierarchy.RemoveRef(Hierarchy.roots, go);
            parentTf = p;
            if (p != null) p.children.Add(this); else if (!go.isAsset) Hierarchy.roots.Add(go);
            if (worldPositionStays)
            {
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                lScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                position = wp;
            }
            bool after = go.activeInHierarchy;
            if (before != after) Hierarchy.Propagate(go, after);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Transform GetChild(int index)
        {
            if (index >= 0 && index < children.Count) return children[index];
            // On a blank object, an index past the end builds the missing children, named by their
            // index. Unity throws for any index outside the child count.
            if (go.blank && index >= 0)
            {
                while (children.Count <= index)
                    Hierarchy.BuildBlank("Child " + children.Count, this, null, go.blankDepth + 1);
                return children[index];
            }
            throw new UnityException("Transform child out of bounds");
        }

        /// <summary>Finds a descendant by a "a/b/c" path of direct-child names (made on demand under blank objects).</summary>
        public Transform Find(string n) { return Walk(n, true); }

        /// <summary>Host/test helper: Find that never makes blank children.</summary>
        internal Transform FindExisting(string n) { return Walk(n, false); }

        Transform Walk(string n, bool make)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in cur.children)
                    if (c.go.name == part && !c.isDestroyed) { next = c; break; }
                if (next == null)
                {
                    // Under a blank object, a missing path part is created rather than ending the
                    // search. Unity's Find returns null as soon as a part is missing.
                    if (!make || !cur.go.blank) return null;
                    next = Hierarchy.BuildBlank(part, cur, null, cur.go.blankDepth + 1).transform;
                }
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        public int GetSiblingIndex() { return parentTf == null ? Hierarchy.roots.IndexOf(go) : parentTf.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentTf == null ? null : parentTf.children;
            // A root object keeps its place here. Unity reorders root objects in the scene.
            if (list == null) return;
            Hierarchy.RemoveRef(list, this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 localPosition { get { return lPos; } set { lPos = value; } }
        public Vector3 localScale { get { return lScale; } set { lScale = value; } }
        public Quaternion localRotation { get { return lRot; } set { lRot = value; } }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTf == null ? Vector3.one : parentTf.lossyScale;
                return new Vector3(s.x * lScale.x, s.y * lScale.y, s.z * lScale.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentTf == null ? lRot : parentTf.rotation * lRot; }
            set { lRot = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTf == null ? lPos : parentTf.TransformPoint(lPos); }
            set { lPos = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * lScale.x, p.y * lScale.y, p.z * lScale.z);
            Vector3 local = lRot * scaled + lPos;
            return parentTf == null ? local : parentTf.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentTf == null ? p : parentTf.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lRot) * (local - lPos);
            return new Vector3(Div(v.x, lScale.x), Div(v.y, lScale.y), Div(v.z, lScale.z));
        }

        public void Rotate(Vector3 eulers) { lRot = lRot * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
    }

    /// <summary>Every GameObject here carries a RectTransform (the project is all UI).
    /// anchoredPosition is the local x/y position (centre anchors).</summary>
    public sealed class RectTransform : Transform
    {
        Vector2 size = new Vector2(100f, 100f);

        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        internal Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Anchors are ignored, so this is always the local x and y. Unity measures the pivot
            // from the anchor reference point.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// The rectangle always takes sizeDelta as its size. In Unity, sizeDelta is the size only
        /// when both anchors coincide, and stretched anchors add the parent's extent.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y); } }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
