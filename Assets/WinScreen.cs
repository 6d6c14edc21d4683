/*
 * Tracks match winners, places a victory marker that follows each winner's character, and raises
 * WhenReset on a start press while shown or after an optional delay. The constructor subscribes to
 * the player manager's start-press and new-player streams. Each new player's character spawns
 * re-attach a marker if that player is still a winner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class WinScreen : IWinScreen, IRequestSceneReset
{
	private readonly ISubject<Unit> _whenReset = new Subject<Unit>();
	private bool _show;

	private Task _resetTimer;
	/// <summary>
	/// This is a generation counter: each timer captures it when it starts and emits only if it is
	/// unchanged, so a Reset in between cancels the emission.
	/// </summary>
	private int _resetCount;
	private readonly Dictionary<IPlayerController,FollowTransform> _victoryObjects = new Dictionary<IPlayerController,FollowTransform>();
	private readonly List<IPlayerController> _winners = new List<IPlayerController>();

	public WinScreen ()
    {		
		GameManager.Instance.MyPlayerManager.WhenStartPressed.Subscribe( HandleStartPressed );
		GameManager.Instance.MyPlayerManager.WhenNewPlayer.Subscribe( HandleNewPlayer );
	}

	#region IRequestSceneReset implementation
	public IObservable<Unit> WhenReset
    {
		get { return _whenReset; }
	}
	#endregion

	private void HandleStartPressed( IPlayerController e )
    {
		if( _show )
        {
			_whenReset.OnNext( Unit.Default );
		}
	}

	#region IWinScreen implementation
	public void ShowWinScreen ( IPlayerController winner, float time = 0 )
    {
		_show = true;

		// The same player can be added twice before Reset. Contains still matches, and GetVictory
		// reuses one marker per player.
		_winners.Add( winner );

		// Without a live character no marker is made now; HandleCharacterSpawnAfterWin places it
		// when the character spawns.
		if (winner.Character != null && winner.Character.MyGameObject != null) {
			FollowTransform victory = GetVictory (winner);
			PositionVictory (victory, winner.Character.MyTransform);
		}

		// With the default time of 0, or any negative value, no timer starts and only a start
		// press triggers a reset.
		if( time > 0 )
        {
			_resetTimer = new Task( ResetTimerRoutine( time ), true );
		}
	}

	private IEnumerator ResetTimerRoutine(float time){
		// Example: the count 0 is captured here. If Reset runs during the wait, _resetCount
		// becomes 1, and since 0 ≠ 1 nothing is emitted.
		int resetCount = _resetCount;
		yield return new WaitForSeconds( time );

		if( resetCount == _resetCount )
		{
			_whenReset.OnNext( Unit.Default );
		}
	}

	#endregion

    private void HandleNewPlayer( IPlayerController player )
    {
		player.WhenCharacterSpawn.Subscribe( HandleCharacterSpawnAfterWin );
	}

	public void HandleCharacterSpawnAfterWin( IPlayerController player )
	{
		if( _winners.Contains(player) ) 
		{
			PositionVictory(GetVictory(player), player.Character.MyTransform);
		}
	}

	private FollowTransform GetVictory( IPlayerController player ) 
	{
		FollowTransform victory = null;

		if( !_victoryObjects.ContainsKey(player) )
		{
			victory = GameObject.Instantiate(ResourceDumpMB.Instance.VictoryPrefab);
			_victoryObjects.Add(player, victory);
		}
		else
		{
			victory = _victoryObjects[player];
		}
		return victory;
	}

	private static void PositionVictory( FollowTransform victory, Transform characterTrans )
	{
		// The marker is placed at ground height 0 under the character, whatever the character's
		// height. Setting Target then lets FollowTransform track the character.
		victory.transform.position = new Vector3(characterTrans.position.x,0,characterTrans.position.z);
		victory.Target = characterTrans;
	}

    /// <summary>
    /// Destroys the markers and clears state so that start presses stop requesting resets; a
    /// pending timer no longer emits a reset.
    /// </summary>
    public void Reset()
    {
		foreach( var pair in _victoryObjects ) 
		{
			GameObject.Destroy(pair.Value.gameObject);
		}

		_victoryObjects.Clear();
		_winners.Clear();

		_show = false;
		_resetCount++;
    }
}
