// Stands in for the Unity engine: the player loop. Not Unity API: the host program and the tests drive it.
//
// Frames
//   Engine.Step()        runs one frame: Time advances by FrameDelta (times Time.timeScale); Start for enabled scripts
//                        not yet started; FixedUpdate once per whole Time.fixedDeltaTime of game time that has
//                        passed (each followed by WaitForFixedUpdate coroutines), so some frames have none; Start
//                        again for scripts made in FixedUpdate; Update; coroutines waiting on null, WaitForSeconds or
//                        WaitForSecondsRealtime; LateUpdate; WaitForEndOfFrame coroutines; OnGUI; the destroys that are due
//                        (OnDisable, OnDestroy); then the scene loads asked for during the frame.
//   Engine.FrameDelta    unscaled seconds per frame, default 1/60.
//   Awake and OnEnable run when a script is added, instantiated or activated, as in Unity, except inside a
//   scene builder: there they run once the builder returns, so the builder can set fields first.
//   A coroutine that yields another coroutine or an AsyncOperation goes on as soon as that one ends (after a scene
//   load: before the new scene's Start).
// Scenes
//   Engine.RegisterScene(name, build)  the builder makes the scene's objects; build index = order of registration.
//   Engine.LoadScene(name)             loads a scene at once (the first scene); the game's own loads
//                                      (SceneManager, Application.LoadLevel) happen at the end of the frame.
//   A load destroys every root object not kept by DontDestroyOnLoad, runs the builder, then Awake/OnEnable for the
//   new objects, then (for the game's loads) OnLevelWasLoaded(index) on every awake active script; Start follows
//   on the next frame.
// Prefabs
//   Engine.Prefab(name, build)  makes an asset GameObject: it and the objects made inside build get no messages,
//                               are not found by Find*/FindObjectOfType and outlive scene loads; Instantiate
//                               makes live copies.
// Input (set by the host between frames)
//   Input.SetKey(KeyCode, bool), Input.SetMouseButton(button, bool), Input.mousePosition = position.
//   GetKeyDown and GetMouseButtonDown are true during the one Step that follows a press.
//   GUI.Press(label): the GUI.Button with that label answers true in the next Step's OnGUI.
// Other
//   Engine.QuitRequested  set once Application.Quit was called.
//   Engine.Editor         the game runs as in the editor's play mode: Application.isEditor is true (default false).
//   PlayerPrefs.FilePath  the prefs file (default: $PLAYERPREFS_PATH, else Application.persistentDataPath/PlayerPrefs.json).
//   Resources.Folder      where Resources.Load reads: Resources/ beside the running program.
//   Engine.Reset()        marks every live object destroyed (sending nothing) and forgets scenes, coroutines,
//                         pending destroys and loads; resets Time, Input and FrameDelta. Each test starts with it.
//   Exceptions thrown by messages and coroutines are logged with Debug.LogException and the frame goes on, as in
//   Unity; subscribe to Application.logMessageReceived to see them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Wait { Frame, Seconds, Realtime, FixedUpdate, EndOfFrame, Other }

        /// <summary>Unscaled seconds that one Step lasts.</summary>
        public static float FrameDelta = 1f / 60f;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs the game as in the editor's play mode: Application.isEditor answers true.</summary>
        public static bool Editor;

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static int _prefabDepth;
        internal static string _sceneName = "";

        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> _destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<(string Name, LoadSceneMode Mode, AsyncOperation Operation)> _loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly List<string> _sceneNames = new List<string>();
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> _pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int _deferDepth;
        static int _stamp;

        public static void Step()
        {
            Time.BeginFrame(FrameDelta);
            Input.BeginFrame();
            RunStarts();
            while (Time.BeginFixedStep())
            {
                Broadcast("FixedUpdate");
                Resume(c => c._wait == Wait.FixedUpdate);
            }
            RunStarts();
            Broadcast("Update");
            Resume(c => c._frame < Time.frameCount
                && (c._wait == Wait.Frame
                    || (c._wait == Wait.Seconds && Time._time >= c._resumeAt)
                    || (c._wait == Wait.Realtime && Time._realtime >= c._resumeAt)));
            Broadcast("LateUpdate");
            Resume(c => c._wait == Wait.EndOfFrame);
            Broadcast("OnGUI");
            GUI._pressed = null;
            RunDestroys();
            RunLoads();
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!_builders.ContainsKey(name)) _sceneNames.Add(name);
            _builders[name] = build;
        }

        /// <summary>Loads a registered scene now, as the player does with the first scene (no OnLevelWasLoaded).</summary>
        public static void LoadScene(string name)
        {
            if (SceneExists(name)) Load(name, LoadSceneMode.Single, false);
        }

        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            _prefabDepth++;
            try
            {
                var prefab = new GameObject(name);
                build(prefab);
                return prefab;
            }
            finally
            {
                _prefabDepth--;
            }
        }

        public static void Reset()
        {
            foreach (var go in _objects)
            {
                go._destroyed = true;
                foreach (var component in go._components) component._destroyed = true;
            }
            foreach (var coroutine in _coroutines) coroutine._done = true;
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _destroys.Clear();
            _loads.Clear();
            _sceneNames.Clear();
            _builders.Clear();
            _pendingAwake.Clear();
            _prefabDepth = 0;
            _deferDepth = 0;
            _sceneName = "";
            QuitRequested = false;
            Editor = false;
            FrameDelta = 1f / 60f;
            Time.Reset();
            Input.Reset();
            GUI._pressed = null;
        }

        // ---- Messages ----

        /// <summary>
        /// Calls the named message on the script if its class or a base declares it with that many parameters.
        /// A message that returns IEnumerator runs as a coroutine.
        /// </summary>
        internal static bool Send(Object target, string message, params object[] args)
        {
            var method = FindMethod(target.GetType(), message, args.Length);
            if (method == null) return false;
            var routine = Invoke(target, method, args) as IEnumerator;
            var behaviour = target as MonoBehaviour;
            if (routine != null && !(behaviour is null)) StartCoroutine(behaviour, routine);
            return true;
        }

        /// <summary>SendMessage: the method with one parameter gets the value, one without is called without it.</summary>
        internal static bool SendMessage(MonoBehaviour target, string name, object value)
        {
            object[] args;
            var method = FindMessage(target, name, value, out args);
            if (method == null) return false;
            Send(target, name, args);
            return true;
        }

        /// <summary>Calls the named method and returns what it returns (StartCoroutine by name).</summary>
        internal static object CallMethod(MonoBehaviour target, string name, object value)
        {
            object[] args;
            var method = FindMessage(target, name, value, out args);
            return method == null ? null : Invoke(target, method, args);
        }

        static MethodInfo FindMessage(MonoBehaviour target, string name, object value, out object[] args)
        {
            var type = target.GetType();
            var method = value == null
                ? FindMethod(type, name, 0) ?? FindMethod(type, name, 1)
                : FindMethod(type, name, 1) ?? FindMethod(type, name, 0);
            args = method != null && method.GetParameters().Length == 1 ? new[] { value } : new object[0];
            return method;
        }

        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                found = t.GetMethods(all).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            }
            _methods[key] = found;
            return found;
        }

        static object Invoke(Object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
                return null;
            }
        }

        /// <summary>Sends the message to every started, active and enabled script.</summary>
        static void Broadcast(string message)
        {
            foreach (var behaviour in _behaviours.ToArray())
            {
                if (behaviour._started && !behaviour._destroyed && behaviour.isActiveAndEnabled) Send(behaviour, message);
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var behaviour in _behaviours.ToArray())
                {
                    if (behaviour._started || !behaviour._awoken || behaviour._destroyed || !behaviour.isActiveAndEnabled || DestroyDue(behaviour)) continue;
                    behaviour._started = true;
                    any = true;
                    Send(behaviour, "Start");
                }
            }
        }

        /// <summary>A script destroyed before its first frame (e.g. in its Awake) gets no Start, as in Unity.</summary>
        static bool DestroyDue(MonoBehaviour behaviour)
        {
            if (_destroys.Count == 0) return false;
            for (var t = behaviour.transform; !(t is null); t = t._parent)
            {
                if (_destroys.Any(d => d.Value <= Time._time && ReferenceEquals(d.Key, t.gameObject))) return true;
            }
            return _destroys.Any(d => d.Value <= Time._time && ReferenceEquals(d.Key, behaviour));
        }

        // ---- Life cycle ----

        /// <summary>Awake and OnEnable for a script just added, unless it is on an asset or inactive object.</summary>
        internal static void Awaken(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour is null || component.gameObject._isAsset) return;
            if (_deferDepth > 0) _pendingAwake.Add(behaviour);
            else if (component.gameObject.activeInHierarchy) Wake(behaviour);
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour._awoken || behaviour._destroyed) return;
            behaviour._awoken = true;
            Send(behaviour, "Awake");
            if (behaviour.enabled && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy) SendEnabled(behaviour, true);
        }

        static void SendEnabled(MonoBehaviour behaviour, bool enabled)
        {
            if (behaviour._enabledSent == enabled) return;
            behaviour._enabledSent = enabled;
            Send(behaviour, enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Makes a change to the object's activity or parent, then sends Awake/OnEnable or OnDisable to the scripts
        /// whose activeInHierarchy it changed; scripts that go inactive lose their coroutines.
        /// </summary>
        internal static void ChangeActive(GameObject go, Action change)
        {
            var before = Subtree(go).Select(o => new KeyValuePair<GameObject, bool>(o, o.activeInHierarchy)).ToList();
            change();
            if (go._isAsset) return;
            foreach (var entry in before)
            {
                bool active = entry.Key.activeInHierarchy;
                if (active == entry.Value) continue;
                foreach (var behaviour in entry.Key._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!active)
                    {
                        StopCoroutines(c => c._owner == behaviour);
                        SendEnabled(behaviour, false);
                    }
                    else if (!behaviour._awoken)
                    {
                        if (_deferDepth > 0) _pendingAwake.Add(behaviour);
                        else Wake(behaviour);
                    }
                    else if (behaviour.enabled)
                    {
                        SendEnabled(behaviour, true);
                    }
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform._children.ToArray())
            {
                foreach (var o in Subtree(child.gameObject)) yield return o;
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var script = behaviour as MonoBehaviour;
            if (script is null || !script._awoken || script._destroyed || !script.gameObject.activeInHierarchy) return;
            SendEnabled(script, script.enabled);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            _destroys.Add(new KeyValuePair<Object, double>(obj, Time._time + delay));
        }

        static void RunDestroys()
        {
            foreach (var entry in _destroys.Where(d => d.Value <= Time._time).ToArray())
            {
                _destroys.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        /// <summary>
        /// Destroys a GameObject with its children (OnDisable, then OnDestroy for scripts that were awake), a single
        /// component, or any other object.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (!(go is null))
            {
                DestroyTree(go);
                var parent = go.transform._parent;
                if (!(parent is null)) parent._children.Remove(go.transform);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (!(component is null))
            {
                DestroyComponent(component);
                component.gameObject._components.Remove(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var component in go._components.ToArray()) DestroyComponent(component);
            foreach (var child in go.transform._children.ToArray()) DestroyTree(child.gameObject);
            go._destroyed = true;
            _objects.Remove(go);
        }

        static void DestroyComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (!(behaviour is null))
            {
                StopCoroutines(c => c._owner == behaviour);
                SendEnabled(behaviour, false);
                if (behaviour._awoken) Send(behaviour, "OnDestroy");
                _behaviours.Remove(behaviour);
            }
            component._destroyed = true;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in _objects.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var component in go._components.ToArray())
                {
                    if (type.IsInstanceOfType(component)) yield return component;
                }
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (var coroutine in _coroutines.Where(match).ToArray())
            {
                coroutine._done = true;
                _coroutines.Remove(coroutine);
            }
        }

        /// <summary>Runs the routine to its next yield and records what it waits on; ends it when it is through.</summary>
        static void Advance(Coroutine coroutine)
        {
            while (!coroutine._done)
            {
                bool more;
                try
                {
                    more = coroutine._routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (coroutine._done) return;
                if (!more)
                {
                    coroutine._done = true;
                    _coroutines.Remove(coroutine);
                    WakeWaiters(coroutine._waiters);
                    return;
                }
                if (WaitOn(coroutine, coroutine._routine.Current)) return;
            }
        }

        /// <summary>False when the yielded coroutine or operation is already done, so the routine goes straight on.</summary>
        static bool WaitOn(Coroutine coroutine, object yielded)
        {
            coroutine._frame = Time.frameCount;
            coroutine._stamp = _stamp;
            coroutine._wait = Wait.Frame;
            var nested = yielded as IEnumerator;
            if (nested != null) yielded = StartCoroutine(coroutine._owner, nested);
            var child = yielded as Coroutine;
            var operation = yielded as AsyncOperation;
            if (child != null)
            {
                if (child._done) return false;
                coroutine._wait = Wait.Other;
                child._waiters.Add(coroutine);
            }
            else if (operation != null)
            {
                if (operation.isDone) return false;
                coroutine._wait = Wait.Other;
                operation._waiters.Add(coroutine);
            }
            else if (yielded is WaitForSeconds)
            {
                coroutine._wait = Wait.Seconds;
                coroutine._resumeAt = Time._time + ((WaitForSeconds)yielded)._seconds;
            }
            else if (yielded is WaitForSecondsRealtime)
            {
                coroutine._wait = Wait.Realtime;
                coroutine._resumeAt = Time._realtime + ((WaitForSecondsRealtime)yielded)._seconds;
            }
            else if (yielded is WaitForFixedUpdate)
            {
                coroutine._wait = Wait.FixedUpdate;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                coroutine._wait = Wait.EndOfFrame;
            }
            return true;
        }

        internal static void WakeWaiters(List<Coroutine> waiters)
        {
            foreach (var waiter in waiters.ToArray()) Advance(waiter);
            waiters.Clear();
        }

        /// <summary>Advances the coroutines that are due, leaving those that yielded during this pass.</summary>
        static void Resume(Func<Coroutine, bool> due)
        {
            int stamp = ++_stamp;
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (!coroutine._done && coroutine._stamp < stamp && due(coroutine)) Advance(coroutine);
            }
        }

        // ---- Scenes ----

        internal static string SceneName(int index)
        {
            return index >= 0 && index < _sceneNames.Count ? _sceneNames[index] : null;
        }

        internal static bool SceneExists(string name)
        {
            if (_builders.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\n"
                + "To add a scene to the build settings use the menu File->Build Settings...");
            return false;
        }

        /// <summary>Queues a load for the end of the frame; null (after logging Unity's error) for an unknown scene.</summary>
        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            if (!SceneExists(name)) return null;
            var operation = new AsyncOperation();
            _loads.Add((name, mode, operation));
            return operation;
        }

        static void RunLoads()
        {
            while (_loads.Count > 0)
            {
                var load = _loads[0];
                _loads.RemoveAt(0);
                Load(load.Name, load.Mode, true);
                // What the new scene's Awakes destroyed goes with the loading frame, before any Start.
                RunDestroys();
                load.Operation.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode, bool sendLevelWasLoaded)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in _objects.Where(o => o.transform._parent is null && !o._dontDestroyOnLoad).ToArray()) DestroyNow(go);
                _sceneName = name;
                Time.LevelLoaded();
            }
            _deferDepth++;
            try
            {
                _builders[name]();
            }
            finally
            {
                _deferDepth--;
            }
            var pending = _pendingAwake.ToArray();
            _pendingAwake.Clear();
            foreach (var behaviour in pending)
            {
                if (behaviour.gameObject.activeInHierarchy) Wake(behaviour);
            }
            if (!sendLevelWasLoaded) return;
            int index = _sceneNames.IndexOf(name);
            foreach (var behaviour in _behaviours.ToArray())
            {
                if (behaviour._awoken && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnLevelWasLoaded", index);
            }
        }
    }
}
