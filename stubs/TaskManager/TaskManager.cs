// Stands in for TaskManager (coroutine task library): tasks that start, pause, stop and report when
// they finish, run as coroutines on one MonoBehaviour kept across scene loads.
using System.Collections;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    static TaskManager _runner;

    public static TaskState CreateTask(IEnumerator coroutine)
    {
        if (_runner == null)
        {
            GameObject go = new GameObject("TaskManager");
            DontDestroyOnLoad(go);
            _runner = go.AddComponent<TaskManager>();
        }
        return new TaskState(coroutine);
    }

    public class TaskState
    {
        public delegate void FinishedHandler(bool manual);

        /// <summary>
        /// Raised once when the coroutine ends; manual is true when Stop ended it.
        /// </summary>
        public event FinishedHandler Finished;

        readonly IEnumerator _coroutine;
        bool _stopped;

        public TaskState(IEnumerator coroutine)
        {
            _coroutine = coroutine;
        }

        public bool Running { get; private set; }
        public bool Paused { get; private set; }

        public void Start()
        {
            Running = true;
            _runner.StartCoroutine(Run());
        }

        public void Stop()
        {
            _stopped = true;
            Running = false;
        }

        public void Pause()
        {
            Paused = true;
        }

        public void Unpause()
        {
            Paused = false;
        }

        /// <summary>
        /// Steps the task's coroutine and hands each yielded value to Unity, so waits and nested
        /// coroutines behave as they do in a plain coroutine. The first step waits for the next
        /// frame: the game starts tasks (WeaponFactory's settings poll) before what they read is set.
        /// </summary>
        IEnumerator Run()
        {
            yield return null;
            while (Running)
            {
                if (Paused)
                {
                    yield return null;
                }
                else if (_coroutine.MoveNext())
                {
                    yield return _coroutine.Current;
                }
                else
                {
                    Running = false;
                }
            }
            if (Finished != null) Finished(_stopped);
        }
    }
}
