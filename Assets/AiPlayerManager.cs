/*
 * Owns the list of AI-controlled players and forwards match lifecycle events to each
 * AiPlayerController in it. AddBot creates a player with an AI input device and wraps it through
 * DroneFactory. RemoveBot and ResetAllPlayers tear controllers down and drop them from the list,
 * while EndGame removes only the characters and keeps the controllers for reuse.
 */
using System.Collections.Generic;


class AiPlayerManager : IAiPlayerManager
{
  private readonly List<AiPlayerController> _activeAgents = new List<AiPlayerController>();

  public AiPlayerManager() { }

  public void StartMatch()
  {
    for (var i = 0; i < _activeAgents.Count; i++)
    {
      _activeAgents[i].HandleStartMatch();
    }
  }

  public void EndMatch()
  {
    for (var i = 0; i < _activeAgents.Count; i++)
    {
      _activeAgents[i].HandleEndMatch();
    }
  }
  
  public void EndGame()
  {
    for (var i = 0; i < _activeAgents.Count; i++)
    {
      _activeAgents[i].RemoveCharacterImmediately();
    }
  }

  public void ResetAllPlayers()
  {
    for (var i = 0; i < _activeAgents.Count; i++)
    {
      _activeAgents[i].ForceRemoveImmediately();
    }

    // Each controller has already disposed its subscriptions and requested player removal, so only
    // the list entries remain.
    _activeAgents.Clear();
  }
  
  public void AddBot()
  {
    _activeAgents.Add(CreateAiPlayerStandIn());
  }

  public void RemoveBot()
  {
    // Removes the most recently added bot. On an empty list the index is -1 and the indexer throws
    // ArgumentOutOfRangeException.
    _activeAgents[_activeAgents.Count - 1].ForceRemoveImmediately();
    _activeAgents.RemoveAt(_activeAgents.Count - 1);
  }

  private AiPlayerController CreateAiPlayerStandIn()
  {
    var device = new AIInputDeviceControllerIC();
    // Passes false for the player's second flag and pairs the player with a fresh AI device, which
    // the controller later drives.
    var player = GameManager.Instance.MyPlayerManager.NewPlayer(device, false);
    var agent = DroneFactory.CreatePlayerStandInEnemyAgent(player);
    
    return agent;
  }
}
