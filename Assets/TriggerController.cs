/*
 * Relays Unity's trigger enter and exit callbacks as observables of the other collider. It also
 * lets callers switch the trigger off by disabling the Collider that Awake caches.
 */
using System;
using UnityEngine;
using UniRx;

public class TriggerController : MonoBehaviour, ITriggerController
{
    //-------------------------------------------------//
    // Fields
    //-------------------------------------------------//
    protected readonly ISubject<Collider> _whenEntered = new Subject<Collider>();
    /// <summary>
    /// These subjects are protected so that subclasses overriding the callbacks can still emit on
    /// them.
    /// </summary>
    protected readonly ISubject<Collider> _whenExited = new Subject<Collider>();

    //-------------------------------------------------//
    // Properties
    //-------------------------------------------------//
    public Collider Collider { get; private set; }
    public IObservable<Collider> WhenEntered { get { return this._whenEntered; } }
    public IObservable<Collider> WhenExited { get { return this._whenExited; } }

    //-------------------------------------------------//
    // Methods
    //-------------------------------------------------//
    void Awake()
    {
        // GetComponent returns null when there is no Collider, and SetEnabled would then throw.
        // SetEnabled also needs Awake to have run first.
        this.Collider = this.GetComponent<Collider>();
    }

    /// <summary>
    /// On trigger enter, call listeners in OnNext
    /// </summary>
    protected virtual void OnTriggerEnter(Collider value)
    {
        _whenEntered.OnNext(value);
    }

    /// <summary>
    /// On trigger exit, call listeners in OnNext
    /// </summary>
    protected virtual void OnTriggerExit(Collider value)
    {
        _whenExited.OnNext(value);
    }

    /// <summary>
    /// Simple cancellation switch
    /// </summary>
    public void SetEnabled(bool value)
    {
        // Unity sends no trigger events while the collider is disabled, so both streams go quiet
        // until it is enabled again.
        this.Collider.enabled = value;
    }
}
