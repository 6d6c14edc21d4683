/*
 * Merges several TriggerControllers into one trigger by counting, for each collider, how many of
 * them it is inside. WhenEntered fires only on the first entry and WhenExited only when the count
 * drops back to zero. For example, entering A then B counts 1 then 2 with one enter event; leaving
 * A gives 1, and leaving B gives 0 and fires the exit.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;

public class CompoundTrigger : TriggerController
{
    [Tooltip("TriggerControllers: TriggerControllers to treat as one")]
    public TriggerController[] Triggers;
    private readonly Dictionary<Collider, int> _objectsWithin = new Dictionary<Collider, int>();

    /// <summary>
    /// Lets code assign the triggers at runtime and subscribe to them by running Awake again.
    /// </summary>
    public void SetupTriggers(params TriggerController[] value)
    {
        Triggers = value;
        Awake();
    }

    void Awake()
    {
        if(Triggers != null)
        {
            for(int i = 0; i < Triggers.Length; i++)
            {
                Triggers[i].WhenEntered.Subscribe(HandleEntered);
                Triggers[i].WhenExited.Subscribe(HandleExited);
            }
        }
    }

    void HandleEntered(Collider value)
    {
        if (_objectsWithin.ContainsKey(value))
        {
            _objectsWithin[value]++;
        }
        else
        {
            _objectsWithin.Add(value, 1);
            _whenEntered.OnNext(value);
        }
    }

    void HandleExited(Collider value)
    {
        if (_objectsWithin.ContainsKey(value))
        {
            _objectsWithin[value]--;
            if(_objectsWithin[value] <= 0)
            {
                _objectsWithin.Remove(value);
                _whenExited.OnNext(value);
            }
        }
        else
        {
            Debug.LogError("Trigger exited before entered with collider: " + value.name);
        }
    }

    /// <summary>
    /// Left empty so that this object's own trigger callbacks emit nothing.
    /// </summary>
    protected override void OnTriggerEnter(Collider value)
    {
        
    }
    protected override void OnTriggerExit(Collider value)
    {
        
    }
}
