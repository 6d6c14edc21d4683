/*
 * Winner case built on CharacterMoveTo_Base. Start subscribes the base handler to the results'
 * completion and then runs HandleMatchComplete with PlayersMain in the second argument, the slot
 * WinnerCharacterMoveTo uses for winners, and PlayersBlank in the other two.
 */
using UniRx;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
    internal class CharacterMoveTo_Winner : CharacterMoveTo_Base
    {
        protected override void Start()
        {
            // Subscribing first means a completion raised during HandleMatchComplete is still
            // caught.
            Sub = Results.WhenComplete.Subscribe(HandleResultsComplete);
            Results.HandleMatchComplete(PlayersBlank, PlayersMain, PlayersBlank);
        }
    }
}
