// Stands in for the Unity engine: Time, the frame clock, advanced by the Engine by a fixed delta per frame.
namespace UnityEngine
{
    /// <summary>
    /// Game time advances by Engine.FrameDelta * timeScale per frame, unscaled and real time by Engine.FrameDelta.
    /// Inside FixedUpdate, time is fixedTime and deltaTime is fixedDeltaTime, as in Unity.
    /// </summary>
    public static class Time
    {
        internal static double _time;
        internal static double _realtime;
        static double _fixedTime;
        static double _levelLoadTime;
        static float _deltaTime;
        static float _unscaledDeltaTime;
        static bool _inFixedStep;

        public static float time { get { return (float)(_inFixedStep ? _fixedTime : _time); } }

        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : _deltaTime; } }

        public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }

        public static float fixedTime { get { return (float)_fixedTime; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup { get { return (float)_realtime; } }

        public static float timeSinceLevelLoad { get { return (float)(_time - _levelLoadTime); } }

        public static int frameCount { get; private set; }

        internal static void BeginFrame(float delta)
        {
            frameCount++;
            _unscaledDeltaTime = delta;
            _deltaTime = delta * timeScale;
            _time += _deltaTime;
            _realtime += delta;
        }

        /// <summary>Moves fixedTime on by one fixed step if game time has reached it; false once it has caught up.</summary>
        internal static bool BeginFixedStep()
        {
            _inFixedStep = _fixedTime + fixedDeltaTime <= _time;
            if (_inFixedStep) _fixedTime += fixedDeltaTime;
            return _inFixedStep;
        }

        internal static void LevelLoaded()
        {
            _levelLoadTime = _time;
        }

        internal static void Reset()
        {
            _time = _realtime = _fixedTime = _levelLoadTime = 0;
            _deltaTime = _unscaledDeltaTime = 0f;
            _inFixedStep = false;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
