// Stands in for the Unity engine: GameObject, a named holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        /// <summary>True for objects made inside Engine.Prefab: they get no messages and are not found.</summary>
        internal readonly bool _isAsset;
        internal bool _dontDestroyOnLoad;
        bool _activeSelf = true;
        Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _isAsset = Engine._prefabDepth > 0;
            if (!_isAsset) Engine._objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is stored as the tag in this stub, while Unity throws a UnityException when
        /// the tag is not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is accepted here, while Unity only allows layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform._parent is null || _transform._parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            Engine.ChangeActive(this, () => _activeSelf = value);
        }

        /// <summary>Sets activeSelf with no messages, for a clone that is not yet awake.</summary>
        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds first the components the class requires (RequireComponent) that are not here yet, as Unity does.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!require.m_Type0.IsAbstract && GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Engine.Awaken(component);
            return component;
        }

        /// <summary>
        /// Puts the component on this object. A Transform subclass (RectTransform) replaces the transform, as in Unity.
        /// </summary>
        internal void Attach(Component component)
        {
            component._gameObject = this;
            var newTransform = component as Transform;
            if (newTransform != null && _transform != null)
            {
                newTransform.TakeOver(_transform);
                _components[0] = newTransform;
            }
            else
            {
                _components.Add(component);
            }
            if (newTransform != null) _transform = newTransform;
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && !_isAsset) Engine._behaviours.Add(behaviour);
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return ComponentsInChildren(false).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return ComponentsInChildren(includeInactive).OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return ComponentsInParent().OfType<T>().FirstOrDefault();
        }

        /// <summary>This object's components, then its children's, depth first; inactive objects only if asked.</summary>
        IEnumerable<Component> ComponentsInChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var component in _components.ToArray()) yield return component;
            foreach (var child in _transform._children.ToArray())
            {
                foreach (var component in child.gameObject.ComponentsInChildren(includeInactive)) yield return component;
            }
        }

        IEnumerable<Component> ComponentsInParent()
        {
            for (var t = _transform; !(t is null); t = t._parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var component in t.gameObject._components.ToArray()) yield return component;
            }
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object, with the value if the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (var behaviour in _components.OfType<MonoBehaviour>().ToArray())
                {
                    if (Engine.SendMessage(behaviour, methodName, value)) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Only the exact name is compared, so a path such as "Parent/Child" finds nothing in
            // this stub, while Unity's Find walks such paths through the hierarchy.
            return Engine._objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array (and null from FindGameObjectWithTag) in
            // this stub, while Unity throws a UnityException for it.
            return Engine._objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }
}
