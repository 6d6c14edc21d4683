using UnityEngine;
using System;
using System.Collections.Generic;

using UniRx;

/// <summary>
/// This class hooks up an agent to a player controller.
/// I am leveraging a lot of the built in functionality of features
/// like playerLoadout, spawn behaviours, death etc by mimicing the normal
/// instance of a player
/// </summary>
public class AiPlayerController
{
  private IPlayerController _myPlayer;
  private BSAgent _currentAgent;
  private bool _matchComplete;
  private readonly List<IDisposable> _subs = new List<IDisposable>();

  public AiPlayerController(IPlayerController player)
  {
    _myPlayer = player;
    _subs.Add(_myPlayer.WhenCharacterSpawn.Subscribe(HandleCharacterSpawned));
    _subs.Add(_myPlayer.WhenCharacterDeath.Subscribe(HandleCharacterDeath));
    _subs.Add(_myPlayer.WhenPlayerDeath.Subscribe(HandlePlayerDeath));
  }

  /// <summary>
  /// Ignores spawns after the match ends so no new agent acts until HandleStartMatch.
  /// </summary>
  private void HandleCharacterSpawned(IPlayerController player)
  {
    if (_matchComplete)
      return;
    _currentAgent = player.Character.MyGameObject.AddComponent<BSAgent>();
    // This subscription is not kept in _subs, so ForceRemoveImmediately does not dispose it.
    player.Character.WhenDeath.Subscribe(_currentAgent.HandleDeath);
    _currentAgent.SetupAgentBehaviour(player.Character.Input, player.Character, false);
    _myPlayer.Character.MyGameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
    _currentAgent.gameObject.AddComponent<Pathfinding.AlternativePath>();
  }

  private void HandleCharacterDeath(IPlayerController player)
  {
    if (_currentAgent != null)
    {
      _currentAgent.HandleDeath(null);
      _currentAgent = null;
    }
  }

  private void HandlePlayerDeath(IPlayerController player)
  {
    Debug.Log("Ai player dead.");
  }

  public void RemoveCharacterImmediately()
  {
    if (_currentAgent != null)
    {
      _currentAgent.ForceRemoveImmediately();
      _currentAgent = null;
    }
  }

  /// <summary>
  /// Order matters: the agent goes first, then the subscriptions are disposed so no handler runs on
  /// a player that is removed and set to null.
  /// </summary>
  public void ForceRemoveImmediately()
  {
    RemoveCharacterImmediately();
    
    for (var i = 0; i < _subs.Count; i++)
    {
      _subs[i].Dispose();
    }

    _myPlayer.RequestRemoval();
    _myPlayer = null;
  }

  public void HandleEndMatch()
  {
    _matchComplete = true;
    // stop update of AI actions
    if (_currentAgent != null)
    {
      _currentAgent.Stop();
    }

    if (_myPlayer != null && _myPlayer.Character != null)
    {
      // disable controls for character
      _myPlayer.Character.SetIgnoreInput(true);
    }
  }

  public void HandleStartMatch()
  {
    _matchComplete = false;
  }

}
