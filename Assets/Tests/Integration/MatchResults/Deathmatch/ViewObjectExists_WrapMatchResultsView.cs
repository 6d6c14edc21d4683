/*
 * Test-only subclass of MatchResultsView that forwards the feather manager to the base constructor
 * and adds ViewObjectExists, which reports whether the inherited ViewRef is non-null.
 */
using Assets.Components.Objects.Feather;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
    internal class ViewObjectExists_WrapMatchResultsView : MatchResultsView
    {
        public ViewObjectExists_WrapMatchResultsView(IFeatherKillArrangementManager featherArrangement) : base(featherArrangement){}

        /// <summary>
        /// True once ViewRef has been set.
        /// </summary>
        public bool ViewObjectExists()
        {
            return ViewRef != null;
        }
    }
}
