/*
 * Builds the results scene and puts players and awards into it. SetLocator stores a transform,
 * then CreateView instantiates the results prefab there and keeps it in ViewRef, which the camera
 * location, placement sets and placement methods all read. Each player is either moved or spawned
 * onto a spot picked from a placement set by group size. Kill feathers are handed off to the
 * arrangement manager, while skull and crown awards are given to a player's character. MyDestroy
 * removes the instantiated view.
 */
using System;
using Assets.Components.Objects.Feather;

using UnityEngine;

/// <summary>
/// Builds the results scene and places players; PlacementWinners, PlacementLosers and
/// PlaceAllCharacters need CreateView first.
/// </summary>
internal class MatchResultsView : IMatchResultsView
{
    #region Fields (3) 

    private Transform _resultsLocation;
    private readonly IFeatherKillArrangementManager _featherArrangement;

    protected IMatchResultsViewRef ViewRef;

    #endregion Fields 

    #region Constructors (1) 

    public MatchResultsView(
        IFeatherKillArrangementManager featherArrangement)
        
    {
        _featherArrangement = featherArrangement;
    }

    #endregion Constructors 

    #region Properties (3) 

    public Transform CameraLocation
    {
        // Before CreateView this returns null, unlike the two placement properties, which read
        // ViewRef directly.
        get { return ViewRef != null ? ViewRef.CameraLocation : null; }
    }

    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementWinners
    {
        get { return ViewRef.PlacementWinners; }
    }

    public Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementLosers
    {
        get { return ViewRef.PlacementLosers; }
    }

    #endregion Properties 

    #region Other Methods (8) 

    public void SetLocator(Transform value)
    {
        _resultsLocation = value;
    }

    public void CreateView()
    {
        ViewRef = GameObject.Instantiate(ResourceDumpMB.Instance.DeathmatchResultsPrefab);
        // Needs SetLocator first, since the results prefab is placed at that transform.
        ViewRef.MyTransform.position = _resultsLocation.position;
        ViewRef.MyTransform.rotation = _resultsLocation.rotation;
    }

    public void PlaceAllCharacters(IPlayerController[] winners, IPlayerController[] losers)
    {
        // Winners and losers each index their own array by their own count; for example, 2 winners
        // and 3 losers use PlacementWinners[2].Placement[0..1] and
        // PlacementLosers[3].Placement[0..2].
        PlaceCharacterGroup(winners, ViewRef.PlacementWinners);
        PlaceCharacterGroup(losers, ViewRef.PlacementLosers);
    }

    public void CreateKillFeatherArrangements(IPlayerController[] losers, IPlayerController[] winners, Action callBack)
    {
        // The callback is forwarded unchanged, so when it runs depends on the arrangement manager.
        _featherArrangement.DoKillCountFeathers(losers, winners, callBack);
    }

    /// <summary>
    /// Placement set is chosen by group size, so placements needs an entry at index players.Length
    /// with that many spots.
    /// </summary>
    private void PlaceCharacterGroup(IPlayerController[] players, Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] placements)
    {
        // This counter advances with the foreach, so players[index] is the same entry as player
        // and Placement[index] is that player's own spot.
        int index = 0;
        foreach (IPlayerController player in players)
        {
            // Live characters walk to their spot while the dead or missing are spawned straight
            // onto it.
            if (player.Character != null && players[index].Character.Statistics.Alive)
            {
                player.Character.MoveTo(placements[players.Length].Placement[index]);
            }
            else
            {
                player.SpawnForceInstant(placements[players.Length].Placement[index]);
            }
            index++;
        }
    }

    public void CreateHighestKillCountAward(IPlayerController value)
    {
        GameObject skull = GameObject.Instantiate(ResourceDumpMB.Instance.SkullPrefab);
        // The skull is instantiated before this check, and with no character only an error naming
        // the player's visual option is logged.
        if (value.Character == null)
        {
            Debug.LogError("MatchResultsView.CreateHighestKillCountAward value.Character null. Player color = " + value.VisualOption.Name);
        }
        else
        {
            value.Character.ReceiveAward(skull);
        }
    }

    public void CreateHighestCoinCountAward(IPlayerController value)
    {
        GameObject crown = GameObject.Instantiate(ResourceDumpMB.Instance.CrownStaticPrefab);
        if (value.Character == null)
        {
            Debug.LogError("MatchResultsView.CreateHighestCoinCountAward value.Character null. Player color = " + value.VisualOption.Name);
        }
        else
        {
            value.Character.ReceiveAward(crown);
        }
       
    }



    public void MyDestroy()
    {
        // Before CreateView, ViewRef is null and nothing is destroyed.
        if (ViewRef != null)
        {
            UnityEngine.Object.Destroy(ViewRef.MyGameObject);
        }
    }

    #endregion Other Methods 
}
