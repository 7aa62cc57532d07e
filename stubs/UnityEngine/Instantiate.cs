// Stand-in for the Unity engine (Instantiate deep copy and blank scene content): not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Field helpers shared by Instantiate and blank content: which fields Unity would serialize.</summary>
    internal static class FieldScan
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static bool IsEngineType(Type t) { return t.Assembly == engineAssembly; }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        /// <summary>Instance fields of a type up to (not including) this file's engine base classes.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (cache.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            found = list.ToArray();
            cache[type] = found;
            return found;
        }

        internal static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.FullName == "UnityEngine.Events.UnityEventBase") return true;
            return false;
        }

        internal static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && !IsEngineType(t) && t.Assembly != typeof(object).Assembly
                && !t.IsArray && !t.IsGenericType;
        }
    }

    /// <summary>Object.Instantiate: a deep copy of a GameObject tree, references inside the copy remapped.</summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(srcGo, map, true);
            clone.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                else if (pair.Key is Transform) CopyTransform((Transform)pair.Key, (Transform)pair.Value);
            if (pose != null)
            {
                if (parent != null) clone.transform.SetParent(parent, false);
                clone.transform.position = pose.Item1;
                clone.transform.rotation = pose.Item2;
            }
            else if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            if (srcGo.active) clone.SetActive(true);
            Object result;
            map.TryGetValue(original, out result);
            return result;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool isRoot)
        {
            GameObject go = new GameObject(src.name);
            go.active = !isRoot && src.active;
            go.blank = src.blank;
            go.blankDepth = src.blankDepth;
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c.isDestroyed) continue;
                if (c is Transform) { map[c] = go.transform; continue; }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)nc).enabled = b.enabled;
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.isDestroyed) continue;
                CopyTree(child.gameObject, map, false).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            RectTransform rf = from as RectTransform, rt = to as RectTransform;
            if (rf == null || rt == null) return;
            rt.sizeDelta = rf.sizeDelta;
            rt.pivot = rf.pivot;
            rt.anchorMin = rf.anchorMin;
            rt.anchorMax = rf.anchorMax;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldScan.Fields(from.GetType()))
            {
                if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!FieldScan.IsEngineType(f.DeclaringType) && !FieldScan.IsSerialized(f)) continue;
                if (FieldScan.IsUnityEvent(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                // A multidimensional array gets a shallow copy here. Unity does not serialize such
                // arrays and leaves the clone's field as its own construction set it.
                if (a.Rank != 1) return a.Clone();
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
                return n;
            }
            // Past a nesting of eight, a plain serializable value is shared with the original by
            // reference. Unity's serializer instead stops copying nested values at its depth limit
            // of ten.
            if (FieldScan.IsPlainSerializable(t) && depth < 8)
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in FieldScan.Fields(t))
                    if (FieldScan.IsSerialized(f)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            // Values that Unity would not serialize, such as dictionaries and other generic
            // collections in public fields, end up shared by reference between the original and
            // the clone. Unity leaves such a field in the clone as its initializer set it.
            return v;
        }
    }

    /// <summary>
    /// Blank scene content. A component added to a blank object gets its serialized fields filled as a scene
    /// would (project types: public or [SerializeField] fields; engine stand-in types: [SerializeField] only):
    /// Component/GameObject/Transform -> a blank child object named after the field; other assets -> placeholders;
    /// arrays/lists -> empty, or the elements named by a table "array" line; strings -> "". A field whose project
    /// type is already on an ancestor reuses that component (type cycles end); nesting stops at MaxDepth.
    /// Fields of a plain [Serializable] class value are named "OUTER.INNER".
    /// </summary>
    internal static class BlankContent
    {
        internal const int MaxDepth = 10;

        internal static bool CanMake(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters;
        }

        internal static void Fill(Component c) { FillObject(c, c.gameObject, 0, ""); }

        static void FillObject(object target, GameObject host, int nest, string prefix)
        {
            foreach (FieldInfo f in FieldScan.Fields(target.GetType()))
            {
                if (FieldScan.IsEngineType(f.DeclaringType) ? !f.IsDefined(typeof(SerializeField), false) : !FieldScan.IsSerialized(f)) continue;
                Type ft = f.FieldType;
                object cur = f.GetValue(target);
                Assets.Entry at = Assets.Find("field", target.GetType().FullName + "." + f.Name);
                GameObject fieldHost = at == null ? host : host.transform.Find(at.types[0]).gameObject;
                bool isList = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                if (ft.IsArray || isList)
                {
                    if (cur != null && ((ICollection)cur).Count > 0) continue;
                    Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    List<string> names = Assets.ArrayItems(target.GetType(), f.Name);
                    IList list = ft.IsArray ? Array.CreateInstance(et, names.Count) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < names.Count; i++)
                    {
                        object e = Value(et, prefix + names[i], fieldHost, nest);
                        if (ft.IsArray) list[i] = e; else list.Add(e);
                    }
                    f.SetValue(target, list);
                    continue;
                }
                if (cur is Object ? (Object)cur : cur != null)
                {
                    if (FieldScan.IsPlainSerializable(ft) && nest < 3) FillObject(cur, host, nest + 1, prefix + f.Name + ".");
                    continue;
                }
                Assets.Entry bind = Assets.Find("bind", target.GetType().FullName + "." + f.Name);
                if (bind != null)
                {
                    GameObject root = Hierarchy.roots.Find(r => r && r.name == bind.types[0]);
                    if (root != null && typeof(Component).IsAssignableFrom(ft)) f.SetValue(target, root.ExistingComponent(ft));
                    continue;
                }
                object v = Value(ft, prefix + f.Name, fieldHost, nest);
                if (v != null) f.SetValue(target, v);
                Assets.Entry scale = Assets.Find("scale", target.GetType().FullName + "." + f.Name);
                if (scale != null && v is Component) ((Component)v).transform.localScale = Vector3.one * float.Parse(scale.types[0], System.Globalization.CultureInfo.InvariantCulture);
                if (v is Component && Assets.Find("inactive", target.GetType().FullName + "." + f.Name) != null) ((Component)v).gameObject.SetActive(false);
            }
        }

        static object Value(Type t, string name, GameObject host, int nest)
        {
            if (t == typeof(string)) return "";
            if (typeof(Object).IsAssignableFrom(t)) return Make(t, name, host);
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (FieldScan.IsPlainSerializable(t) && nest < 3 && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object v = Activator.CreateInstance(t);
                FillObject(v, host, nest + 1, name + ".");
                return v;
            }
            return null;
        }

        static Object Make(Type ft, string name, GameObject host)
        {
            if (ft == typeof(GameObject)) return Hierarchy.BuildBlank(name, host.transform, null, host.blankDepth + 1);
            if (typeof(Transform).IsAssignableFrom(ft)) return Hierarchy.BuildBlank(name, host.transform, null, host.blankDepth + 1).transform;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (!CanMake(ft)) return null;
                if (!FieldScan.IsEngineType(ft))
                {
                    for (Transform t = host.transform; t != null; t = t.parentTf)
                        foreach (Component c in t.gameObject.components)
                            if (ft.IsInstanceOfType(c)) return c;
                    if (host.blankDepth >= MaxDepth) return null;
                }
                return Hierarchy.BuildBlank(name, host.transform, new[] { ft }, host.blankDepth + 1).GetComponent(ft);
            }
            if (!ft.IsAbstract && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Assets.Placeholder(ft, name);
            return null;
        }
    }
}
