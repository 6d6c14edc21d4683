// Stands in for the Unity engine: the copying behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Clones a GameObject hierarchy as Unity does: each component is made anew (so field initializers run), then
    /// its serialized fields are copied from the original (public fields not [NonSerialized], and [SerializeField]
    /// ones, of serializable types). Engine components (namespace UnityEngine) get all their fields copied, as
    /// Unity copies all their properties. References to objects inside the original hierarchy point at the clone's
    /// counterparts; lists, arrays and [Serializable] values are copied the same way.
    /// </summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Action<Transform> place)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var component = original as Component;
            var source = component is null ? original as GameObject : component.gameObject;
            if (source is null) return original.CloneFields();

            var map = new Dictionary<Object, Object>();
            var created = new List<Component>();
            var clone = CloneTree(source, null, map, created);
            clone.name = source.name + "(Clone)";
            if (place != null) place(clone.transform);
            foreach (var pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            foreach (var made in created) Engine.Awaken(made);
            return component is null ? clone : map[component];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> created)
        {
            var copy = new GameObject(source.name);
            copy.SetActiveSilently(source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            foreach (var component in source._components)
            {
                var made = component.GetType() == typeof(Transform)
                    ? copy.transform
                    : (Component)Activator.CreateInstance(component.GetType(), true);
                if (made != copy.transform)
                {
                    copy.Attach(made);
                    created.Add(made);
                }
                map[component] = made;
            }
            copy.transform.CopyLocal(source.transform);
            if (!(parent is null))
            {
                copy.transform._parent = parent;
                parent._children.Add(copy.transform);
            }
            foreach (var child in source.transform._children) CloneTree(child.gameObject, copy.transform, map, created);
            return copy;
        }

        /// <summary>Copies the fields of each class from the object's own down to the engine's base classes.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            var behaviour = from as Behaviour;
            if (behaviour != null) ((Behaviour)to).enabled = behaviour.enabled;
            for (var type = from.GetType(); type != null && !IsBase(type); type = type.BaseType)
            {
                bool all = IsEngineType(type);
                foreach (var field in type.GetFields(Fields))
                {
                    if (all || IsSerialized(field)) field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        static bool IsBase(Type type)
        {
            return type == typeof(object) || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour)
                || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(ScriptableObject);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null [Serializable] class field stays null in the clone here, while Unity's
            // serializer fills such a field with a new instance.
            if (value == null) return null;
            var unityObject = value as Object;
            if (!(unityObject is null))
            {
                Object counterpart;
                return map.TryGetValue(unityObject, out counterpart) ? counterpart : unityObject;
            }
            var type = value.GetType();
            var array = value as Array;
            if (array != null && array.Rank == 1)
            {
                var arrayCopy = (Array)array.Clone();
                for (int i = 0; i < arrayCopy.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && IsEngineType(type)) || !IsSerializable(type)) return value;
            var copy = type.IsValueType || type.GetConstructor(Fields, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            // Nested [Serializable] values are copied to any depth here; Unity's serializer stops
            // at a fixed nesting depth.
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>What Unity saves of a script: instance fields, public or [SerializeField], not readonly or [NonSerialized].</summary>
        static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                && IsSerializable(field.FieldType);
        }

        static bool IsSerializable(Type type)
        {
            if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            // Lists and arrays whose elements are themselves lists or arrays count as serializable
            // here and are copied, while Unity does not serialize nested containers, so a Unity
            // clone keeps the new component's own value for such a field.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsEngineType(type)) return true;
            return type.IsDefined(typeof(SerializableAttribute), false) && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        static bool IsEngineType(Type type)
        {
            return type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
        }
    }
}
