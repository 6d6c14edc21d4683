/*
 * Publishes each kill as a character-damage pair and death as the damage info alone.
 */
using UniRx;

public interface ICharacterStatisticsEvents {
	IObservable<ICharacterDamageAssociation> WhenKill { get; }
	IObservable<IDamageInfo> WhenDeath { get; }
}
