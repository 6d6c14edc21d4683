/*
 * Scene component that hands the results view its inspector-assigned camera point and its winner
 * and loser placement sets through read-only properties. MyTransform and MyGameObject are cached
 * in Awake and stay null until Awake runs.
 */
using UnityEngine;

public class MatchResultsViewRefMB : MonoBehaviour, IMatchResultsViewRef
{
    #region Fields (3) 

    public Transform CameraLocationRef;
    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementWinnersRef;
    /// <summary>
    /// DeathmatchResults indexes this array by the number of losers, then by each loser's position.
    /// </summary>
    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementLosersRef;

    #endregion Fields 

    #region Properties (5) 
 
    public Transform MyTransform { get; private set; }

    public GameObject MyGameObject { get; private set; }
 
    public Transform CameraLocation
    {
        get { return CameraLocationRef; }
    }

    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementWinners
    {
        get { return PlacementWinnersRef; }
    }

    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementLosers
    {
        get { return PlacementLosersRef; }
    }

    #endregion Properties 

    #region Other Methods (1) 

    void Awake()
    {
        MyTransform = transform;
        MyGameObject = gameObject;
    }

    #endregion Other Methods 
}
