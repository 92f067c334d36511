// Stand-in for Unity's Instantiate: clones a GameObject's hierarchy with every component, copying serialized
// fields so that references inside the cloned hierarchy point at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (Object)CopyPlain(original);
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Engine.Build(() =>
            {
                clone = CloneHierarchy(source, null, map);
                foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            });
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfFlag = source.activeSelfFlag;
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.transform, st = source.transform;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType(), false);
            foreach (Transform child in st) CloneHierarchy(child.gameObject, t, map);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                        yield return f;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Transform) return;
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                object v = Copy(f.GetValue(source), map, source.GetType().Assembly == typeof(Object).Assembly);
                if (v != Skip) f.SetValue(target, v);
            }
            if (source is Behaviour b) ((Behaviour)target).enabled = b.enabled;
        }

        // What Unity doesn't serialize keeps the clone's own initial value.
        static readonly object Skip = new object();

        static object Copy(object value, Dictionary<Object, Object> map, bool builtIn)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type vt = value.GetType();
            // Structs are copied whatever their attributes, while Unity serializes a custom struct
            // field only when the struct is marked [Serializable] and otherwise leaves the clone's
            // initial value.
            if (vt.IsValueType || value is string) return value;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, builtIn), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value) list.Add(Copy(item, map, builtIn));
                return list;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt))
            {
                object copy = Activator.CreateInstance(vt, true);
                foreach (FieldInfo f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        object v = Copy(f.GetValue(value), map, builtIn);
                        if (v != Skip) f.SetValue(copy, v);
                    }
                return copy;
            }
            return builtIn ? value : Skip;
        }

        /// <summary>
        /// An object that is neither a GameObject nor a component gets every instance field copied
        /// by reference, [NonSerialized] ones included, so a list or array field is shared with the
        /// original; Unity copies such an object (a ScriptableObject, say) through serialization,
        /// giving it its own lists and leaving unserialized fields at their initial values.
        /// </summary>
        static object CopyPlain(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            foreach (FieldInfo f in original.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
