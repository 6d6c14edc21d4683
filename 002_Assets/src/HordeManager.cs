using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the drones of the horde mode that are alive, so weapons can warn them of incoming hits.
/// One instance lives in the Base scene and is reached through instance; a drone that dies takes
/// itself off the list, and ending the game removes the rest.
/// </summary>
public class HordeManager : MonoBehaviour
{
    public static HordeManager instance;

    public readonly List<EnemyAgent> ActiveAgentList = new List<EnemyAgent>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called on every character spawn in a horde level. Drones are made through an IDroneSpawner,
    /// and none exists yet, so no wave starts here.
    /// </summary>
    public void StartGame()
    {
    }

    public void EndGame()
    {
        for (int i = 0; i < ActiveAgentList.Count; i++)
        {
            ActiveAgentList[i].ForceRemoveImmediately();
        }
        ActiveAgentList.Clear();
    }

    public void DroneDied(EnemyAgent agent)
    {
        ActiveAgentList.Remove(agent);
    }
}
