/*
 * Groups the colliders of one rigidbody and its child managers, so the whole tree can be observed
 * and switched as one. Awake forwards each child manager's enter, stay and exit streams into this
 * manager's own subjects, so a subscriber on the root also sees collisions from every child.
 * IgnoreCollision and SetEnabled recurse into ChildManagers in the same way.
 */
using UnityEngine;

using UniRx;

public class ColliderManager : MonoBehaviour {

    [Tooltip("Colliders: colliders to ignore while holding")]
    public Collider[] Colliders;
    [Tooltip("Child Managers: child rigidbodies with ColliderManagers")]
    public ColliderManager[] ChildManagers;

    protected readonly ISubject<CollisionInfo> _whenCollisionEntered = new Subject<CollisionInfo>();
    protected readonly ISubject<CollisionInfo> _whenCollisionStayed = new Subject<CollisionInfo>();
    protected readonly ISubject<CollisionInfo> _whenCollisionExited = new Subject<CollisionInfo>();

    /// <summary>
    /// One CollisionInfo is reused and overwritten on every callback, so subscribers must copy what
    /// they need instead of keeping the reference.
    /// </summary>
    private CollisionInfo myCollisionInfo = new CollisionInfo(null, CollisionType.Normal, null);

    public IObservable<CollisionInfo> WhenCollisionEntered
    {
        get
        {
            return _whenCollisionEntered;
        }
    }

    public IObservable<CollisionInfo> WhenCollisionStayed
    {
        get
        {
            return _whenCollisionStayed;
        }
    }

    public IObservable<CollisionInfo> WhenCollisionExited
    {
        get
        {
            return _whenCollisionExited;
        }
    }

    /// <summary>
    /// Child subscriptions are made only here, so ChildManagers must be filled before Awake;
    /// managers added afterwards are not forwarded.
    /// </summary>
    void Awake ()
    {
        ChildManagers.ForEach 
        (x => 
            {
                x.WhenCollisionEntered.Subscribe(y => _whenCollisionEntered.OnNext(y)); 
                x.WhenCollisionStayed.Subscribe(y => _whenCollisionStayed.OnNext(y)); 
                x.WhenCollisionExited.Subscribe(y => _whenCollisionExited.OnNext(y)); 
            }
        );
	}

    public virtual void OnCollisionEnter(Collision other)
    {
        myCollisionInfo.Collision = other;
        myCollisionInfo.Type = CollisionType.Normal;
        _whenCollisionEntered.OnNext(myCollisionInfo);
    }

    public virtual void OnCollisionStay(Collision other)
    {
        myCollisionInfo.Collision = other;
        myCollisionInfo.Type = CollisionType.Normal;
        _whenCollisionStayed.OnNext(myCollisionInfo);
    }

    public virtual void OnCollisionExit(Collision other)
    {
        myCollisionInfo.Collision = other;
        myCollisionInfo.Type = CollisionType.Normal;
        _whenCollisionExited.OnNext(myCollisionInfo);
    }

    /// <summary>
    /// Only colliders that are enabled at call time are affected. A null other does nothing, not
    /// even in the children.
    /// </summary>
    public void IgnoreCollision(Collider other, bool ignore)
    {
        if (other != null)
        {
            foreach (Collider col in Colliders)
            {
                if (col.enabled)
                {
                    if (ignore)
                    {
                        Physics.IgnoreCollision(col, other);
                    }
                    else
                    {
                        Physics.IgnoreCollision(col, other, false);
                    }
                }
            }
            foreach (ColliderManager cm in ChildManagers)
            {
                cm.IgnoreCollision(other, ignore);
            }
        }
    }

    /// <summary>
    /// Pairs each enabled collider here with every collider of other, enabled or not: 2 enabled
    /// colliders against 3 give 6 calls. Recursion covers this manager's children but not the
    /// children of other.
    /// </summary>
    public void IgnoreCollision(ColliderManager other, bool ignore)
    {
        if (other != null)
        {
            for (int iCol = 0; iCol < Colliders.Length; ++ iCol)
            {
                Collider col = Colliders[iCol];
                if (col.enabled)
                {
                    for (int JColOth = 0; JColOth < other.Colliders.Length; ++JColOth) 
                    {
                        if (ignore)
                            {
                                Physics.IgnoreCollision(col, other.Colliders[JColOth]);
                            }
                            else
                            {
                                Physics.IgnoreCollision(col, other.Colliders[JColOth], false);
                            }
                    }
                }
            }
            foreach (ColliderManager cm in ChildManagers)
            {
                cm.IgnoreCollision(other, ignore);
            }
        }
    }

    /// <summary>
    /// Enables or disables every collider in this manager and, recursively, in all child managers.
    /// </summary>
    public void SetEnabled(bool value)
    {
        foreach (Collider col in Colliders)
        {
            col.enabled = value;
        }
        foreach (ColliderManager cm in ChildManagers)
        {
            cm.SetEnabled(value);
        }
    }

    public void AddColliders(params Collider[] value)
    {
        if(Colliders.Length == 0)
        {
            Colliders = value;
        }
        else
        {
            Debug.LogError("Implement collider list merge here.");
        }
    }
}
