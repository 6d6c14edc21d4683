/*
 * Wraps a TaskManager.TaskState created from a coroutine. It forwards Start, Stop, Pause and
 * Unpause to that state, reads Running and Paused from it, and raises its own Finished event when
 * the state finishes.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

public class Task
{
    //-------------------------------------------------//
    // Fields
    //-------------------------------------------------//
    private TaskManager.TaskState task;
    public delegate void FinishedHandler(bool manual);
    private FinishedHandler Finished_;

    //-------------------------------------------------//
    // Events
    //-------------------------------------------------//
    public event FinishedHandler Finished
    {
        // The add and remove accessors are synchronized, so handlers can be added or removed from
        // more than one thread without losing a change to the delegate.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            Finished_ = (FinishedHandler)Delegate.Combine(Finished_, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            Finished_ = (FinishedHandler)Delegate.Remove(Finished_, value);
        }
    }

    //-------------------------------------------------//
    // Properties
    //-------------------------------------------------//
    public bool Running
    {
        get { return task.Running; }
    }
    public bool Paused
    {
        get { return task.Paused; }
    }

    //-------------------------------------------------//
    // Methods
    //-------------------------------------------------//
    public Task(IEnumerator c, bool autoStart = true)
    {
        task = TaskManager.CreateTask(c);
        // The wrapper subscribes before a possible auto-start, so a finish is always relayed.
        task.Finished += new TaskManager.TaskState.FinishedHandler(TaskFinished);
        if (autoStart) Start();
    }

    public void Start() { task.Start(); }
    public void Stop() { task.Stop(); }
    public void Pause() { task.Pause(); }
    public void Unpause() { task.Unpause(); }

    /// <summary>
    /// The manual flag is passed on unchanged. When there are no subscribers, nothing is raised.
    /// </summary>
    private void TaskFinished(bool manual)
    {
        if (Finished_ != null)
            Finished_(manual);
    }
}
