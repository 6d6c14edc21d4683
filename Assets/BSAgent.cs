/*
 * Runs an AIPlayerBotBehavior tree on a character by ticking it from a coroutine Task.
 * SetupAgentBehaviour must run first: it caches the character's transform and game object,
 * registers the character on the Blackboard as alive and non-human, and starts the task. Death,
 * forced removal and Stop all go through ResetTickTree, which stops the task before any base-class
 * teardown.
 */
using UnityEngine;
using System.Collections;
using Behave.Runtime;

public class BSAgent : EnemyAgent
{

	private AIPlayerBotBehavior _playerBotBehavior;
	private Task _tickTreeTask;

	public override void SetupAgentBehaviour(IControlsInputReceiver characterInput, ICharacterController characterController, bool ignoreOtherAgents)
	{

		_cachedTransform = characterController.MyTransform;
		_cachedGameObject = characterController.MyGameObject;
		
		this.ignoreOtherAgents = ignoreOtherAgents;
		_characterInput = characterInput;
		_playerBotBehavior = new AIPlayerBotBehavior(this, characterController);
		_characterController = characterController;
		// The key comes from the game object's hash code; isHuman is false here, whereas
		// AddCharacter defaults it to true.
		BlackboardKey = Blackboard.AddCharacter(gameObject, characterController.MyRigidbody, true, false);
		_characterController.IsBlackboardSet = true;
		_tickTreeTask = new Task(TickTreeCoroutine(), true);
		
	}

	public override void HandleDeath(ICharacterDamageAssociation info)
	{
		ResetTickTree();

		base.HandleDeath(info);
	}

	private void ResetTickTree()
	{
		// The null check and reset let ResetTickTree run more than once, e.g. Stop at match end
		// followed later by death.
		if (_tickTreeTask != null)
		{
			_tickTreeTask.Stop();
			_tickTreeTask = null;
		}
		
		ResetCoroutineTasks();
	}

	public override void ForceRemoveImmediately()
	{
		ResetTickTree();

		base.ForceRemoveImmediately();
	}

	IEnumerator TickTreeCoroutine()
	{
		// The loop never ends by itself; only Task.Stop in ResetTickTree halts it.
		while(true)
		{
			_playerBotBehavior.TickTree();
			// Waiting 0.1 s ticks the tree about ten times per second instead of every frame.
			yield return new WaitForSeconds(.1f); 
		}
	}

	public void Stop()
	{
		ResetTickTree();
	}
}
