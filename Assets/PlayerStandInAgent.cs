using UnityEngine;
using System.Collections;

public class PlayerStandInAgent : EnemyAgent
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

        // Registration returns the key that every EnemyAgent Blackboard lookup uses, so it must
        // happen before the tree starts ticking.
        BlackboardKey = Blackboard.AddCharacter(this.gameObject, characterController.MyRigidbody, true, false);
        _characterController.IsBlackboardSet = true;
        _tickTreeTask = new Task(TickTreeCoroutine(), true);
    }

    public override void DestroyAgent()
    {
        // The Blackboard entry is removed first, then the tick loop and every agent coroutine are
        // stopped.
        base.DestroyAgent();
        _tickTreeTask.Stop();
        ResetCoroutineTasks();
    }

    private IEnumerator TickTreeCoroutine()
    {
        while (true)
        {
            _playerBotBehavior.TickTree();
            yield return new WaitForSeconds(1f / 20f);
        }
    }
}
