/*
 * Inspector-set list of Transforms that match results code uses as character placement points.
 */
using UnityEngine;

namespace Assets.Components.System.Match
{
    public class MatchResultsCharacterPlacementMB : MonoBehaviour
    {
        public Transform[] Placement;
    }
}
