/*
 * Creates characters from a model as a standard human, a statue or an enemy agent, and publishes
 * character-wallet pairings through WhenNewWalletCreated.
 */
using UniRx;

public interface ICharacterFactory {
	IObservable<ICharacterWalletAssociation> WhenNewWalletCreated { get; }
	ICharacterController CreateStandardHuman(ICharacterModel model);
	ICharacterController CreateStatue(ICharacterModel model);
	ICharacterController CreateEnemyAgent(ICharacterModel model);
}
