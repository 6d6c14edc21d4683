using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds blank placeholders the way the Unity editor would hand them to the game: a component is
    /// added with the components it requires, and every serialized reference the scene left unset is
    /// filled with a blank object of the field's type. Serialized arrays, lists and strings are never
    /// null, as Unity's serializer makes them.
    /// </summary>
    public static class Placeholders
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Type[] GameTypes = typeof(GameManager).Assembly.GetTypes();

        /// <summary>
        /// Fields that hold a prefab (an asset the game instantiates) rather than a scene object,
        /// besides those named *Prefab*.
        /// </summary>
        public static readonly HashSet<string> PrefabFields = new HashSet<string>
        {
            "Weather", "AudioManager", "CharacterStatue", "PlayerDeviceDebugPanelView",
            "ArmourHead", "ArmourShoulderRight", "ArmourShoulderLeft", "ArmourArmRightUpper", "ArmourArmRightLower",
            "ArmourArmLeftUpper", "ArmourArmLeftLower", "ArmourTorso", "ArmourLegRightUpper", "ArmourLegRightLower",
            "ArmourLegLeftUpper", "ArmourLegLeftLower",
        };

        /// <summary>
        /// Adds a component of type T (or of the one concrete game type deriving from it) with the
        /// components it requires, fills its unset serialized fields, and returns it.
        /// </summary>
        public static T Add<T>(GameObject go, int depth = 3) where T : Component
        {
            return (T)Add(go, typeof(T), depth);
        }

        public static Component Add(GameObject go, Type type, int depth = 3)
        {
            type = Concrete(type);
            var existing = go.GetComponent(type);
            if (existing != null)
            {
                return existing;
            }

            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (go.GetComponent(require.m_Type0) == null)
                {
                    Add(go, require.m_Type0, depth);
                }
            }

            foreach (var sibling in EngineComponentsGot(type))
            {
                if (go.GetComponent(sibling) == null)
                {
                    go.AddComponent(sibling == typeof(Renderer) ? typeof(MeshRenderer) : sibling == typeof(Collider) ? typeof(BoxCollider) : sibling);
                }
            }

            if (IsUi(type) && !(go.transform is RectTransform))
            {
                go.AddComponent<RectTransform>();
            }
            var component = go.GetComponent(type) ?? go.AddComponent(type);
            if (type == typeof(ParticleSystem) && go.GetComponent<Renderer>() == null)
            {
                // A particle system comes with its renderer.
                go.AddComponent<MeshRenderer>();
            }
            Fill(component, depth);
            return component;
        }

        /// <summary>
        /// Makes a child object with the given components, each filled.
        /// </summary>
        public static GameObject Child(Transform parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            foreach (var type in components)
            {
                Add(go, type);
            }
            return go;
        }

        /// <summary>
        /// Fills every unset serialized field of the component: Unity objects get a blank child
        /// (prefab fields a blank asset), collections an empty one, strings "", serializable classes
        /// a new instance.
        /// </summary>
        public static void Fill(object target, int depth = 3, params string[] leaveUnset)
        {
            var owner = target as Component;
            for (var type = target.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Fields))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null || leaveUnset.Contains(field.Name))
                    {
                        continue;
                    }

                    var value = Blank(field.FieldType, field.Name, owner, depth);
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        public static void Set(object target, string fieldName, object value)
        {
            FieldOf(target, fieldName).SetValue(target, value);
        }

        public static T Get<T>(object target, string fieldName) where T : class
        {
            return (T)FieldOf(target, fieldName).GetValue(target);
        }

        static FieldInfo FieldOf(object target, string fieldName)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(fieldName, Fields);
                if (field != null)
                {
                    return field;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + fieldName);
        }

        static readonly Dictionary<Type, List<Type>> _gotCache = new Dictionary<Type, List<Type>>();

        /// <summary>
        /// The engine components (renderer, rigidbody, light...) that a game component's code gets
        /// with Component.GetComponent&lt;T&gt;(), read from its compiled methods: the editor's
        /// prefabs hold them beside the script.
        /// </summary>
        static List<Type> EngineComponentsGot(Type type)
        {
            List<Type> got;
            if (_gotCache.TryGetValue(type, out got))
            {
                return got;
            }
            got = new List<Type>();
            var engine = typeof(Component).Assembly;
            var types = new List<Type>();
            for (var t = type; t != null && t.Assembly != engine; t = t.BaseType)
            {
                types.Add(t);
                types.AddRange(t.GetNestedTypes(BindingFlags.NonPublic));
            }
            foreach (var method in types.SelectMany(t => t.GetMethods(Fields | BindingFlags.Static)))
            {
                var il = method.GetMethodBody()?.GetILAsByteArray();
                if (il == null)
                {
                    continue;
                }
                for (int i = 0; i + 4 < il.Length; i++)
                {
                    if (il[i] != 0x28 && il[i] != 0x6F)
                    {
                        continue;
                    }
                    MethodBase called;
                    try
                    {
                        called = method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null, null);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (called.Name == "GetComponent" && called.DeclaringType == typeof(Component) && called.IsGenericMethod)
                    {
                        var wanted = called.GetGenericArguments()[0];
                        if (wanted.Assembly == engine && !got.Contains(wanted))
                        {
                            got.Add(wanted);
                        }
                    }
                }
            }
            _gotCache[type] = got;
            return got;
        }

        /// <summary>
        /// UI components (the canvas's views and controls) sit on RectTransforms, as in Unity.
        /// </summary>
        static bool IsUi(Type type)
        {
            return typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(type)
                || type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.FieldType == typeof(RectTransform));
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField));
        }

        static object Blank(Type type, string name, Component owner, int depth)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(AnimationCurve))
            {
                return new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
            }
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                if (depth <= 0 || owner == null)
                {
                    return null;
                }
                return BlankObject(type, name, owner, depth - 1);
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                return type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
            }
            if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null
                && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type))
            {
                var value = Activator.CreateInstance(type);
                Fill(value, depth - 1);
                return value;
            }
            return null;
        }

        static object BlankObject(Type type, string name, Component owner, int depth)
        {
            var componentType = type == typeof(GameObject) ? null : Concrete(type);
            if (componentType != null && componentType.IsAbstract)
            {
                return null;
            }

            GameObject go;
            if (name.IndexOf("Prefab", StringComparison.OrdinalIgnoreCase) >= 0 || PrefabFields.Contains(name))
            {
                go = Engine.Prefab(name, prefab =>
                {
                    if (componentType != null && componentType != typeof(Transform))
                    {
                        Add(prefab, componentType, depth);
                    }
                });
            }
            else
            {
                go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                if (componentType != null && componentType != typeof(Transform))
                {
                    Add(go, componentType, depth);
                }
            }

            // A scene object is seen through its renderer.
            if (componentType == null)
            {
                if (go.GetComponent<Renderer>() == null)
                {
                    go.AddComponent<MeshRenderer>();
                }
            }
            if (componentType == null)
            {
                return go;
            }
            return componentType == typeof(Transform) ? go.transform : (object)go.GetComponent(componentType);
        }

        /// <summary>
        /// An abstract component type stands for a concrete subclass in the game (the first by name).
        /// </summary>
        static Type Concrete(Type type)
        {
            if (!type.IsAbstract)
            {
                return type;
            }
            var concrete = GameTypes.Where(t => !t.IsAbstract && type.IsAssignableFrom(t)).OrderBy(t => t.Name).FirstOrDefault();
            return concrete ?? type;
        }
    }
}
