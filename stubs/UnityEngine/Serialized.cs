// Stand-in for the Unity engine: what a scene's serialized data would do. A component's empty
// reference fields get blank objects, and Instantiate copies a hierarchy with its references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Serialized
    {
        static readonly Type[] childTypes =
        {
            typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(UI.Text), typeof(UI.Image),
            typeof(UI.Button), typeof(UI.Toggle), typeof(UI.InputField), typeof(UI.Slider), typeof(CanvasGroup),
            typeof(UI.Outline), typeof(AudioSource), typeof(Animator), typeof(ParticleSystem)
        };

        internal static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!serializedOnly || (f.IsPublic && !f.IsNotSerialized))
                        yield return f;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>
        /// Each empty public field of an engine type gets a child object named
        /// after the field with that component; Sprite and AudioClip fields get a blank asset.
        /// [HideInInspector] fields stay empty, as no scene can assign them.
        /// </summary>
        internal static void FillReferences(Component c)
        {
            if (IsEngineType(c.GetType())) return;
            foreach (FieldInfo f in Fields(c.GetType(), true))
            {
                if (f.GetValue(c) != null || f.IsInitOnly || f.IsDefined(typeof(HideInInspector))) continue;
                // Unity leaves an unassigned reference field null. This stub instead fills it with
                // a named blank asset or a new child object under the component, so script code
                // finds an object where Unity would give null.
                Type t = f.FieldType;
                if (t == typeof(Sprite)) f.SetValue(c, new Sprite(f.Name));
                else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
                else if (childTypes.Contains(t))
                {
                    GameObject child = new GameObject(f.Name, typeof(RectTransform));
                    child.transform.SetParent(c.transform, false);
                    if (t == typeof(GameObject)) f.SetValue(c, child);
                    else if (typeof(Transform).IsAssignableFrom(t)) f.SetValue(c, child.transform);
                    else f.SetValue(c, child.AddComponent(t));
                }
            }
        }
    }

    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.ResetRoot();
            Engine.Roots.Add(copy);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.activeSelfValue = false;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.SetActive(source.activeSelf);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            Engine.Roots.Remove(copy);
            copy.components.Clear();
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachClone(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.ResetRoot();
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            // For script components, only public, non-readonly fields without NonSerialized are
            // copied. Private fields, which Unity copies when marked SerializeField, keep whatever
            // the new instance's initializers gave them.
            foreach (FieldInfo f in Serialized.Fields(from.GetType(), !engine))
            {
                if (f.IsInitOnly && !engine) continue;
                if (engine && (f.Name.Contains("children") || f.Name.Contains("parentValue"))) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        internal static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type t = value.GetType();
            if (value is Object || t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            // Unity does not serialize delegates, so in Unity a copy's delegate fields keep their
            // initial values. This stub copies the listeners and points their targets into the
            // copy.
            if (value is Delegate d) return RemapDelegate(d, map);
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) copy[Remap(e.Key, map)] = Remap(e.Value, map);
                return copy;
            }
            if (t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false)
                || t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
            {
                object copy = Activator.CreateInstance(t, true) ?? value;
                map[value] = copy;
                foreach (FieldInfo f in Serialized.Fields(t, false)) f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }


        /// <summary>Listeners on copied objects, and the closures they carry, point into the copy.</summary>
        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object target = part.Target == null ? null : Remap(part.Target, map);
                result = Delegate.Combine(result, target == part.Target ? part : Delegate.CreateDelegate(part.GetType(), target, part.Method));
            }
            return result;
        }
    }
}
