using System;

namespace Assets.Components.Objects.Feather
{
    /// <summary>
    /// Shows each character's kills of the match as rings of feathers at the results.
    /// </summary>
    public interface IFeatherKillArrangementManager
    {
        /// <summary>
        /// Losers go first, then winners; callBack runs once every character is done.
        /// </summary>
        void DoKillCountFeathers(IPlayerController[] losers, IPlayerController[] winners, Action callBack);

        void Reset();
    }
}
