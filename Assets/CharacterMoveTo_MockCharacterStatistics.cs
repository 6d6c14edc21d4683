/*
 * Stub statistics object for a character that claims to be alive but does nothing else. Alive is
 * fixed at true, Health and HealthPerc stay 0, and both observables are never assigned, so they
 * stay null. Ready is the one settable flag. The four recording methods throw
 * NotImplementedException, so any code path that records damage, kills or death fails loudly.
 * WinnerCharacterMoveTo nests one inside each mock character it builds.
 */
using System;
using UniRx;

internal class CharacterMoveTo_MockCharacterStatistics : ICharacterStatisticsController, ICharacterStatisticsEvents
{
    #region Public Properties

    public IObservable<ICharacterDamageAssociation> WhenKill { get; private set; }
    public IObservable<IDamageInfo> WhenDeath { get; private set; }

    /// <summary>
    /// Public setter, unlike the rest, so a test can flip readiness; it starts false.
    /// </summary>
    public bool Ready { get; set; }

    public bool Alive
    {
        get { return true; }
    }

    public float Health { get; private set; }
    public float HealthPerc { get; private set; }

    #endregion Public Properties

    #region Public Methods and Operators

    public void AddDamageTaken(IDamageInfo info)
    {
        throw new NotImplementedException();
    }

    public void AddKill(ICharacterDamageAssociation args)
    {
        throw new NotImplementedException();
    }

    public void AddDamageGiven(ICharacterDamageAssociation args)
    {
        throw new NotImplementedException();
    }

    public void Die(IDamageInfo info = null)
    {
        throw new NotImplementedException();
    }

    #endregion Public Methods and Operators
}
