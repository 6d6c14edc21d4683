using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Holds one worn piece per body location on the character's attach points. A piece leaves its
/// slot when it asks to be dropped (it broke, decays or is destroyed), when another piece takes the
/// slot, or when its wearer dies.
/// </summary>
public class EquipmentManager : IEquipmentManager {
    readonly Dictionary<CharacterBodyLocation, IEquipmentController> _worn = new Dictionary<CharacterBodyLocation, IEquipmentController>();
    readonly Dictionary<IEquipmentController, IDisposable> _dropRequestSubs = new Dictionary<IEquipmentController, IDisposable>();
    EquipmentConnectionRef _connection;

    /// <summary>
    /// Each new body brings its own attach points; pieces received before any body existed are put
    /// on now.
    /// </summary>
    public void SetView(EquipmentConnectionRef con) {
        _connection = con;
        foreach (IEquipmentController equipment in _worn.Values) {
            Attach(equipment);
        }
    }

    /// <summary>
    /// Whatever already sits on the piece's location is dropped to make room.
    /// </summary>
    public void HandleEquipmentReceived(IEquipmentController equipment) {
        IEquipmentController current = GetEquipmentAt(equipment.Location);
        if (current != null) {
            Drop(current);
        }

        _worn[equipment.Location] = equipment;
        _dropRequestSubs[equipment] = equipment.WhenRequestDrop.Subscribe(Drop);
        equipment.HandlePickedUp(this);

        if (_connection != null) {
            Attach(equipment);
        }
    }

    /// <summary>
    /// Every piece hears of the death first, then all fall off with the killing hit. A listener may
    /// already have removed a piece in between, such as a crown that starts to decay.
    /// </summary>
    public void HandleDeath(IDamageInfo info) {
        foreach (IEquipmentController equipment in new List<IEquipmentController>(_worn.Values)) {
            equipment.HandleOwnerDeath();
        }
        foreach (IEquipmentController equipment in new List<IEquipmentController>(_worn.Values)) {
            Remove(equipment);
            equipment.HandleDrop(info);
        }
    }

    /// <summary>
    /// An empty location does nothing.
    /// </summary>
    public void Destroy(CharacterBodyLocation type) {
        IEquipmentController equipment = GetEquipmentAt(type);
        if (equipment != null) {
            Remove(equipment);
            equipment.Destroy();
        }
    }

    /// <summary>
    /// Null when nothing is worn there.
    /// </summary>
    public IEquipmentController GetEquipmentAt(CharacterBodyLocation location) {
        IEquipmentController equipment;
        _worn.TryGetValue(location, out equipment);
        return equipment;
    }

    public void Drop(IEquipmentController value) {
        Remove(value);
        value.HandleDrop();
    }

    void Remove(IEquipmentController equipment) {
        IDisposable sub;
        if (_dropRequestSubs.TryGetValue(equipment, out sub)) {
            sub.Dispose();
            _dropRequestSubs.Remove(equipment);
            _worn.Remove(equipment.Location);
        }
    }

    /// <summary>
    /// Parents the piece to its location's attach point and moves it so its Offset point sits on
    /// that point, facing the way the point faces.
    /// </summary>
    void Attach(IEquipmentController equipment) {
        Transform connection = _connection.GetConnection(equipment.Location);
        equipment.Transform.SetParent(connection);
        equipment.Transform.localRotation = Quaternion.identity;
        equipment.Transform.localPosition = Vector3.zero;
        equipment.Transform.position += connection.position - equipment.Offset.position;
    }
}
