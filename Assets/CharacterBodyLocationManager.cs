/*
 * Builds ten BodyLocation volumes from the view reference and turns off collision between
 * neighbouring parts. It registers the solid colliders with the ColliderManager and hands the exit
 * triggers, grouped in one CompoundTrigger, to the CleaveReceiver. After setup it maps a hit
 * collider back to a body location and flashes that part's debug cube on damage. It also toggles
 * collision between a held item and every part, and swaps the physics material on death. All setup
 * runs in the constructor, so every parent transform on the view reference must be assigned before
 * construction.
 */
using System.Collections.Generic;
using UnityEngine;

internal class CharacterBodyLocationManager : ICharacterLocationManager
{
    /// <summary>
    /// Supplies the bone transforms, the box sizes and offsets (one pair shared by each left/right
    /// limb), the root transform and the cleave receiver.
    /// </summary>
    private readonly CharacterBodyLocationViewRefMB _viewRef;

    private BodyLocation _head;
    private BodyLocation _armRightUpper;
    private BodyLocation _armRightLower;
    private BodyLocation _armLeftUpper;
    private BodyLocation _armLeftLower;
    private BodyLocation _torso;
    private BodyLocation _legRightUpper;
    private BodyLocation _legRightLower;
    private BodyLocation _legLeftUpper;
    private BodyLocation _legLeftLower;

    private List<System.IDisposable> _subs = new List<System.IDisposable>();

    private bool _debugVisuals = true;
    
    public CharacterBodyLocationManager(CharacterBodyLocationViewRefMB viewRef, ColliderManager colliderManager)
    {
        _viewRef = viewRef;
   
        // Every BodyLocation adds components to its bone, so a null parent transform fails here
        // during construction.
        SetupColliders(colliderManager);
    }

    private void SetupColliders(ColliderManager colliderManager)
    {
        _head = new BodyLocation(_viewRef.HeadParent, _viewRef.HeadSize, _viewRef.HeadOffset);

        // Left and right limbs get the same size and offset, each applied in its own bone's local
        // frame.
        _armRightUpper = new BodyLocation(_viewRef.RUpperArmParent, _viewRef.UpperArmSize, _viewRef.UpperArmOffset);
        _armRightLower = new BodyLocation(_viewRef.RLowerArmParent, _viewRef.LowerArmSize, _viewRef.LowerArmOffset);

        _armLeftUpper = new BodyLocation(_viewRef.LUpperArmParent, _viewRef.UpperArmSize, _viewRef.UpperArmOffset);
        _armLeftLower = new BodyLocation(_viewRef.LLowerArmParent, _viewRef.LowerArmSize, _viewRef.LowerArmOffset);

        _torso = new BodyLocation(_viewRef.TorsoParent, _viewRef.TorsoSize, _viewRef.TorsoOffset);

        _legRightUpper = new BodyLocation(_viewRef.RUpperLegParent, _viewRef.UpperLegSize, _viewRef.UpperLegOffset);
        _legRightLower = new BodyLocation(_viewRef.RLowerLegParent, _viewRef.LowerLegSize, _viewRef.LowerLegOffset);

        _legLeftUpper = new BodyLocation(_viewRef.LUpperLegParent, _viewRef.UpperLegSize, _viewRef.UpperLegOffset);
        _legLeftLower = new BodyLocation(_viewRef.LLowerLegParent, _viewRef.LowerLegSize, _viewRef.LowerLegOffset);

        // Thirteen pairs are ignored: head–torso, torso with each of the eight limb segments, and
        // upper–lower on each limb. Other pairs, such as head–arm or arm–leg, still collide.
        Physics.IgnoreCollision(_head.Collider, _torso.Collider);

        Physics.IgnoreCollision(_torso.Collider, _armRightUpper.Collider);
        Physics.IgnoreCollision(_torso.Collider, _armRightLower.Collider);
        Physics.IgnoreCollision(_torso.Collider, _armLeftUpper.Collider);
        Physics.IgnoreCollision(_torso.Collider, _armLeftLower.Collider);
        Physics.IgnoreCollision(_torso.Collider, _legRightUpper.Collider);
        Physics.IgnoreCollision(_torso.Collider, _legRightLower.Collider);
        Physics.IgnoreCollision(_torso.Collider, _legLeftUpper.Collider);
        Physics.IgnoreCollision(_torso.Collider, _legLeftLower.Collider);

        Physics.IgnoreCollision(_armRightUpper.Collider, _armRightLower.Collider);
        Physics.IgnoreCollision(_armLeftUpper.Collider, _armLeftLower.Collider);
        Physics.IgnoreCollision(_legRightUpper.Collider, _legRightLower.Collider);
        Physics.IgnoreCollision(_legLeftUpper.Collider, _legLeftLower.Collider);

        // Passes the ten solid colliders in head, right arm, left arm, torso, right leg, left leg
        // order.
        colliderManager.AddColliders(_head.Collider, _armRightUpper.Collider, _armRightLower.Collider, _armLeftUpper.Collider,
                                        _armLeftLower.Collider, _torso.Collider, _legRightUpper.Collider, _legRightLower.Collider,
                                        _legLeftUpper.Collider, _legLeftLower.Collider);

        // This object is parented to the view reference's root, not to any bone.
        GameObject gameObject = new GameObject("CompoundTrigger");
        gameObject.transform.parent = _viewRef.transform;

        CompoundTrigger compoundTrigger = gameObject.AddComponent<CompoundTrigger>();
        compoundTrigger.SetupTriggers(_head.CleaveExitTrigger, _armRightUpper.CleaveExitTrigger, _armRightLower.CleaveExitTrigger, _armLeftUpper.CleaveExitTrigger,
                                        _armLeftLower.CleaveExitTrigger, _torso.CleaveExitTrigger, _legRightUpper.CleaveExitTrigger, _legRightLower.CleaveExitTrigger,
                                        _legLeftUpper.CleaveExitTrigger, _legLeftLower.CleaveExitTrigger);

        // The receiver gets the compound of all ten exit triggers rather than any single part's
        // trigger.
        _viewRef.CleaveReceiver.Volume = compoundTrigger;
    }

    /// <summary>
    /// Holding an item turns off collision between it and all ten parts, and HandleItemRelease
    /// turns it back on with the same list.
    /// </summary>
    public void HandleItemSet(IUsableItemController value)
    {
        SetIgnoreCollision(value, true);
    }

    public void HandleItemRelease(IUsableItemController value)
    {
        SetIgnoreCollision(value, false);
    }

    /// <summary>
    /// Compares references with each solid collider in turn and returns the first match. A collider
    /// from elsewhere logs its name and yields None; a null argument fails at value.name.
    /// </summary>
    public CharacterBodyLocation WhichLocation(Collider value)
    {
        if (value == _head.Collider)
            return CharacterBodyLocation.Head;

        if (value == _armRightUpper.Collider)
            return CharacterBodyLocation.ArmRightUpper;

        if (value == _armRightLower.Collider)
            return CharacterBodyLocation.ArmRightLower;

        if (value == _armLeftUpper.Collider)
            return CharacterBodyLocation.ArmLeftUpper;

        if (value == _armLeftLower.Collider)
            return CharacterBodyLocation.ArmLeftLower;

        if (value == _torso.Collider)
            return CharacterBodyLocation.Torso;

        if (value == _legRightUpper.Collider)
            return CharacterBodyLocation.LegRightUpper;

        if (value == _legRightLower.Collider)
            return CharacterBodyLocation.LegRightLower;

        if (value == _legLeftUpper.Collider)
            return CharacterBodyLocation.LegLeftUpper;

        if (value == _legLeftLower.Collider)
            return CharacterBodyLocation.LegLeftLower;

        Debug.Log("Location not found. Collider = " + value.name);

        return CharacterBodyLocation.None;
    }

    private void SetIgnoreCollision(IUsableItemController item, bool value)
    {
        item.SetIgnoreCollision(_head.Collider, value);

        item.SetIgnoreCollision(_armRightUpper.Collider, value);
        item.SetIgnoreCollision(_armRightLower.Collider, value);

        item.SetIgnoreCollision(_armLeftUpper.Collider, value);
        item.SetIgnoreCollision(_armLeftLower.Collider, value);

        item.SetIgnoreCollision(_torso.Collider, value);

        item.SetIgnoreCollision(_legRightUpper.Collider, value);
        item.SetIgnoreCollision(_legRightLower.Collider, value);

        item.SetIgnoreCollision(_legLeftUpper.Collider, value);
        item.SetIgnoreCollision(_legLeftLower.Collider, value);
    }

    /// <summary>
    /// The part comes from the collider of the damage collision; a foreign collider gives None,
    /// which ShowDebug ignores.
    /// </summary>
    public void HandleDamage(IDamageInfo info)
    {
        ShowDebug(WhichLocation(info.Collision.collider));
    }

    /// <summary>
    /// None falls through every branch, so nothing is shown for it.
    /// </summary>
    private void ShowDebug(CharacterBodyLocation location)
    {
        if (location == CharacterBodyLocation.Head)
            _head.ShowDebugDamage();
        else if (location == CharacterBodyLocation.ArmRightUpper)
            _armRightUpper.ShowDebugDamage();
        else if (location == CharacterBodyLocation.ArmRightLower)
            _armRightLower.ShowDebugDamage();
        else if (location == CharacterBodyLocation.ArmLeftUpper)
            _armLeftUpper.ShowDebugDamage();
        else if (location == CharacterBodyLocation.ArmLeftLower)
            _armLeftLower.ShowDebugDamage();
        else if (location == CharacterBodyLocation.Torso)
            _torso.ShowDebugDamage();
        else if (location == CharacterBodyLocation.LegRightUpper)
             _legRightUpper.ShowDebugDamage();
        else if (location == CharacterBodyLocation.LegRightLower)
            _legRightLower.ShowDebugDamage();
        else if (location == CharacterBodyLocation.LegLeftUpper)
            _legLeftUpper.ShowDebugDamage();
        else if (location == CharacterBodyLocation.LegLeftLower)
            _legLeftLower.ShowDebugDamage();
    }

    /// <summary>
    /// Stops each part's pending debug flash; MyDestroy clears its task, so a repeated call on the
    /// same part does nothing more.
    /// </summary>
    public void DestroyImmediately()
    {
        _head.MyDestroy();

        _armRightUpper.MyDestroy();
        _armRightUpper.MyDestroy();
        _armRightLower.MyDestroy();

        _armLeftUpper.MyDestroy();
        _armLeftLower.MyDestroy();

        _torso.MyDestroy();

        _legRightUpper.MyDestroy();
        _legRightLower.MyDestroy();

        _legLeftUpper.MyDestroy();
        _legLeftLower.MyDestroy();
    }

    /// <summary>
    /// Replaces the material set at creation with the feet physics material on every solid
    /// collider; nothing in this class restores it.
    /// </summary>
    public void HandleDeath()
    {
        _head.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;

        _armRightUpper.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
        _armRightUpper.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
        _armRightLower.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;

        _armLeftUpper.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
        _armLeftLower.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;

        _torso.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;

        _legRightUpper.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
        _legRightLower.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;

        _legLeftUpper.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
        _legLeftLower.Collider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
    }
}
