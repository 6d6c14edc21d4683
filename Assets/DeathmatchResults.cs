/*
 * Plays the end-of-deathmatch results sequence as coroutines run through Foundation Tasks.
 * HandleMatchComplete plays the win sound, keeps all players and starts the first routine. That
 * routine waits, fades out, builds the results view, clears blood, crowns and corpses, places
 * winners and losers, freezes the characters and turns them toward the camera, then fades in. The
 * view's kill feather arrangement calls ContinueMatchResults, which starts a second routine. The
 * second routine shows the kill and coin awards, then enables the end-of-match UI or, in AI test
 * mode, resets the level. WhenComplete fires only on the no-players path, and MyDestroy stops
 * whichever routine _matchResultsRoutine holds.
 */
using System.Collections;
using Assets.Components.Effects.Blood;
using Foundation.Tasks;
using UniRx;
using UnityEngine;

public class DeathmatchResults : IMatchResults
{
    /// <summary>
    /// Used both as the fade duration and for the waits around fades. After the fade-out the
    /// routine waits FadeTime + 0.25, which is 1.25 seconds, so the screen is dark before the view
    /// is built.
    /// </summary>
    private const float FadeTime = 1f;

    private readonly IMatchResultsView _view;
    private readonly ICharacterManager _statueFac;
    private readonly ICameraController _camera;
    private readonly ICharacterTutorialManager _tutorials;
    private readonly ICrownManager _crownManager;

    private readonly float _timeInitialDelay;
    private readonly float _timeBeforeEomUi;
    private IDeathmatchLevelViewRefMB _levelView;

    /// <summary>
    /// Holds the first routine until ContinueMatchResults replaces it with the continuation, so
    /// MyDestroy can stop whichever stage is running.
    /// </summary>
    private Task _matchResultsRoutine;
    /// <summary>
    /// Kept for the continuation, which picks the award winners from it.
    /// </summary>
    private IPlayerController[] _allPlayers;

    private readonly ISubject<Unit> _whenComplete = new Subject<Unit>();

    public DeathmatchResults(
        IMatchResultsView view,
        ICharacterManager statueFac,
        ICameraController camera,
        ICharacterTutorialManager tutorials,
        ICrownManager crownManager,
        float timeInitialDelay = 4f,
        float timeBeforeEomUi = 0.75f)
    {
        _view = view;
        _statueFac = statueFac;
        _camera = camera;
        _tutorials = tutorials;
        _crownManager = crownManager;
        _timeInitialDelay = timeInitialDelay;
        _timeBeforeEomUi = timeBeforeEomUi;
    }

    public IObservable<Unit> WhenComplete
    {
        get { return _whenComplete; }
    }

    public void SetLocator(Transform value)
    {
        _view.SetLocator(value);
    }

    public void HandleMatchComplete(IPlayerController[] allPlayers, IPlayerController[] winners, IPlayerController[] losers)
    {
        Locator.Audio.PlaySound(AudioConfig.WinDeathmatch);

        _allPlayers = allPlayers;
        _matchResultsRoutine = new Task(MatchResultsRoutine(winners, losers));
    }

    public void MyDestroy()
    {
        if (_matchResultsRoutine != null)
        {
            _matchResultsRoutine.Stop();
            _matchResultsRoutine = null;
        }

        _view.MyDestroy();
    }

    public void SetLevelView(IDeathmatchLevelViewRefMB levelView)
    {
        _levelView = levelView;
    }

    private IEnumerator MatchResultsRoutine(IPlayerController[] winners, IPlayerController[] losers)
    {
        yield return new WaitForSeconds(_timeInitialDelay);

        _tutorials.SetActive(false);

        _camera.FadeOut(FadeTime);
        yield return new WaitForSeconds(FadeTime + 0.25f);

        _view.CreateView();
        GameManager.Instance.MyCameraModeManager.Overview(_view.CameraLocation);

        Locator.Blood.RemoveAllActive();
        _crownManager.SetEnabled(false);
        GameManager.Instance.CorpseManager.ClearCorpses(); // Clear corpses so character transitions directly to winner/loser group feather locations

        if (_allPlayers.Length > 0)
        {
            // In MostKills matches dead losers get a statue character first, so PlaceAllCharacters
            // finds a character and moves it instead of spawning.
            if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
            {
                SetupStatues(losers);
            }

            _view.PlaceAllCharacters(winners, losers);
            
            for (int index = 0; index < _allPlayers.Length; index++)
            {
                // Players without a character are skipped. The rest stop taking input, so they
                // stay in their placements while facing the camera.
                if (_allPlayers[index] != null && _allPlayers[index].Character != null)
                {
                    _allPlayers[index].Character.SetIgnoreInput(true);
                    _allPlayers[index].Character.FaceToward(_camera.MyTransform);
                }
            }

            yield return new WaitForSeconds(0.5f);
            
            _camera.SetBlurredCorners(false);
            _camera.FadeIn(FadeTime);
            WeatherController.Instance.Reset();

            yield return new WaitForSeconds(0.5f);

            // Losers go first here. The view calls ContinueMatchResults when it is done, and that
            // call carries the sequence on.
            _view.CreateKillFeatherArrangements(losers, winners, ContinueMatchResults);
        }
        else
        {
            // With no players (the integration tests) the groups handed in are placed, if any, and
            // the sequence completes instead of showing the end UI.
            if (winners.Length + losers.Length > 0)
            {
                _view.PlaceAllCharacters(winners, losers);
            }
            _camera.FadeIn(FadeTime);
            _whenComplete.OnNext(Unit.Default);
        }
    }

    /// <summary>
    /// For each player whose character is missing or dead, builds a statue model from the player's
    /// id, statistics and visual option plus a fresh statistics model. It then creates a statue
    /// character from that model and spawns it instantly at a loser slot. The slot set is chosen by
    /// the number of losers and the slot by list position. With three losers, the second one goes
    /// to PlacementLosers[3].Placement[1], so PlacementLosers needs more entries than there are
    /// losers.
    /// </summary>
    private void SetupStatues(IPlayerController[] players)
    {
        for (int index = 0; index < players.Length; index++)
        {
            if (players[index].Character == null || !players[index].Character.Statistics.Alive)
            {
                CharacterModelStatue model = new CharacterModelStatue(
                    players[index].Id,
                    CharacterType.Statue.ToString(),
                    GameConfig.CharacterTag,
                    players[index].Statistics,
                    players[index].VisualOption,
                    new CharacterStatisticsModel(),
                    false, players[index].IsHuman
                );

                ICharacterController statue = _statueFac.CreateCharacter(model, CharacterType.Statue);

                players[index].SetCharacter(statue);
                players[index].SpawnForceInstant(_view.PlacementLosers[players.Length].Placement[index]);
            }
        }
    }

    private void ContinueMatchResults()
    {
        _matchResultsRoutine = new Task(MatchResultsContinuedRoutine());
    }
    
    private IEnumerator MatchResultsContinuedRoutine()
    {
        yield return new WaitForSeconds(FadeTime);

        _view.CreateHighestKillCountAward(GetHighestKillsPlayer(_allPlayers));
        IPlayerController highestCoins = GetHighestCoinsPlayer(_allPlayers);
        if (highestCoins != null)
        {
            yield return new WaitForSeconds(FadeTime);

            _view.CreateHighestCoinCountAward(highestCoins);
        }
        
        yield return new WaitForSeconds(_timeBeforeEomUi);

        // In AI test mode the level resets for a rematch straight away instead of showing the
        // end-of-match UI.
        if (Locator.GlobalSettings.AiTestMode)
        {
            GameManager.Instance.RematchResetLevel();
        }
        else
        {
            _levelView.EndOfMatchUiEnabled(true);
        }
    }

    /// <summary>
    /// Starts from the first player and replaces it only on a strictly higher kill total, so ties
    /// go to the earliest player. Kill totals of 2, 5 and 5 pick the second player. The array must
    /// be non-empty; the only caller runs after the branch that checked this.
    /// </summary>
    private IPlayerController GetHighestKillsPlayer(IPlayerController[] allPlayers)
    {
        IPlayerController result = allPlayers[0];

        for (int index = 0; index < allPlayers.Length; index++)
        {
            if (allPlayers[index].Statistics.KillTotal > result.Statistics.KillTotal)
            {
                result = allPlayers[index];
            }
        }

        return result;
    }

    private IPlayerController GetHighestCoinsPlayer(IPlayerController[] allPlayers)
    {
        IPlayerController result = allPlayers[0];

        for (int index = 0; index < allPlayers.Length; index++)
        {
            if (allPlayers[index].Statistics.CoinTotal > result.Statistics.CoinTotal)
            {
                result = allPlayers[index];
            }
        }

        // A leader below the configured minimum gets no award. With a minimum of 5 and a top total
        // of 3, this returns null and the coin award and its wait are skipped.
        if (result.Statistics.CoinTotal < Locator.Settings.MinCoinsForCrown)
        {
            result = null;
        }

        return result;
    }
}
