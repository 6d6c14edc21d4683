using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Runs the horde of the horde mode: one instance lives in the Base scene and is reached through
/// instance. StartGame sends in the drones, evenly on a ring around the arena's centre, and keeps
/// those alive so weapons can warn them of incoming hits; a drone that dies takes itself off the
/// list, and when the last one is gone the horde is beaten. Ending the game removes the rest.
/// </summary>
public class HordeManager : MonoBehaviour
{
    public static HordeManager instance;

    [SerializeField] private int _droneCount = 4;
    [SerializeField] private float _spawnRadius = 8f;

    public readonly List<EnemyAgent> ActiveAgentList = new List<EnemyAgent>();

    private readonly ISubject<Unit> _whenHordeComplete = new Subject<Unit>();
    private IDroneSpawner _spawner;
    private bool _hordeRunning;

    public IObservable<Unit> WhenHordeComplete { get { return _whenHordeComplete; } }

    private void Awake()
    {
        instance = this;
        _spawner = new DroneSpawner();
    }

    /// <summary>
    /// Called on every character spawn in a horde level; a horde already on the field goes on.
    /// </summary>
    public void StartGame()
    {
        if (_hordeRunning)
        {
            return;
        }
        _hordeRunning = true;
        for (int i = 0; i < _droneCount; i++)
        {
            Vector3 position = Quaternion.Euler(0f, 360f * i / _droneCount, 0f) * Vector3.forward * _spawnRadius;
            ActiveAgentList.Add(_spawner.CreateNewEnemyAgent(position));
        }
    }

    public void EndGame()
    {
        _hordeRunning = false;
        for (int i = 0; i < ActiveAgentList.Count; i++)
        {
            ActiveAgentList[i].ForceRemoveImmediately();
        }
        ActiveAgentList.Clear();
    }

    public void DroneDied(EnemyAgent agent)
    {
        ActiveAgentList.Remove(agent);
        if (_hordeRunning && ActiveAgentList.Count == 0)
        {
            _hordeRunning = false;
            _whenHordeComplete.OnNext(Unit.Default);
        }
    }
}
