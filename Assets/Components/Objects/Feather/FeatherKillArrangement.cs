/*
 * Shows each player's kills as rings of feathers around their character at the end of a round:
 * losers first, then winners, then the supplied callback. DoKillCountFeathers clears any earlier
 * display and starts one outer coroutine. That coroutine starts a per-character coroutine and
 * polls the shared _featherArrangementRunning flag until it clears before moving on. Feathers are
 * placed in three concentric rows of 8, 16 and 32, each row set further back along the container's
 * back axis. The delay before each feather grows from 0.005 towards 0.1 seconds over the sequence.
 * Every spawned feather is kept in a list so Reset or a new call can destroy it.
 */
using Assets.Components.Objects.Feather;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Components.Objects.Feather
{
    internal class FeatherKillArrangement : IFeatherKillArrangementManager
    {
        private const float FeatherDelayStart = 0.005f;
        private const float FeatherDelayEnd = 0.1f;

        private const int FirstRowMaxCount = 8;
        private const float FirstRowRadius = 0.3f;

        private const int SecondRowMaxCount = 16;
        private const float SecondRowRadius = 0.6f;

        private const int ThirdRowMaxCount = 32;
        private const float ThirdRowRadius = 0.9f;

        private const float FeatherScaleStart = 0.5f;
        private const float FeatherScaleEnd = 1.0f;

        private const float RowSeperation = 0.25f;

        private readonly IFeatherManager _featherManager;
        private readonly Easing _ease = new Easing();

        private readonly List<IFeatherController> _feathers = new List<IFeatherController>();

        private Task _killCountFeathersTask;
        private Transform _container;
        /// <summary>
        /// Total capacity, 8 + 16 + 32 = 56, set in the constructor. Kills beyond this are logged
        /// rather than shown.
        /// </summary>
        private readonly int _featherMax;
        /// <summary>
        /// Cleared on each DoKillCountFeathers call, so the over-capacity message is logged at most
        /// once per call, across all characters.
        /// </summary>
        private bool _warned = false;

        private Task _currentPlayerFeathersTask;
        /// <summary>
        /// Set true when a per-character routine starts and false when it ends. The outer routine
        /// waits on it, and DoDestroy clears it.
        /// </summary>
        private bool _featherArrangementRunning;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="featherManager"></param>
        public FeatherKillArrangement(IFeatherManager featherManager)
        {
            _featherManager = featherManager;
            _featherMax = FirstRowMaxCount + SecondRowMaxCount + ThirdRowMaxCount;
        }

        /// <summary>
        /// Do kill count feathers.
        /// </summary>
        /// <param name="losers"></param>
        /// <param name="winners"></param>
        public void DoKillCountFeathers(IPlayerController[] losers, IPlayerController[] winners, Action callBack)
        {
            // Stops the previous routines and destroys their feathers first, so an earlier display
            // does not keep running alongside the new one or share its flag.
            DoDestroy();

            _warned = false;

            _killCountFeathersTask = new Task(AllKillCountFeathersRoutine(losers, winners, callBack), true);
        }

        private IEnumerator AllKillCountFeathersRoutine(IPlayerController[] losers, IPlayerController[] winners, Action callBack)
        {
            // Go through losers and do kill feathers.
            for (int loserId = 0; loserId < losers.Length; loserId++)
            {
                // With no character, no routine is started and the flag stays false, so the wait
                // loop falls straight through to the pause.
                if (losers.ElementAt(loserId).Character != null)
                {
                    _currentPlayerFeathersTask = new Task(SingleCharacterKillFeathersRoutine(losers.ElementAt(loserId).Character, losers.ElementAt(loserId).Statistics.KillsPerLife), true);
                }
                while (_featherArrangementRunning)
                {
                    yield return null;
                }
                // Half a second between losers, then a full second before the winners and between
                // each winner.
                yield return new WaitForSeconds((float)0.50);
            }

            yield return new WaitForSeconds((float)1.00);

            // Go through winners and do kill feathers.
            for (int winnerId = 0; winnerId < winners.Length; winnerId++)
            {
                if (winners.ElementAt(winnerId).Character != null)
                {
                    _currentPlayerFeathersTask = new Task(SingleCharacterKillFeathersRoutine(winners.ElementAt(winnerId).Character, winners.ElementAt(winnerId).Statistics.KillsPerLife), true);
                }
                while (_featherArrangementRunning)
                {
                    yield return null;
                }
                yield return new WaitForSeconds((float)1.00);
            }

            callBack();
        }

        public void Reset()
        {
            DoDestroy();
        }

        private void DoDestroy()
        {
            if (_killCountFeathersTask != null)
            {
                _killCountFeathersTask.Stop();
                _killCountFeathersTask = null;
            }

            if (_currentPlayerFeathersTask != null)
            {
                _currentPlayerFeathersTask.Stop();
                _currentPlayerFeathersTask = null;
            }
            _featherArrangementRunning = false;

            for (int i = 0; i < _feathers.Count; i++)
            {
                _feathers[i].DoDestroy();
            }

            _feathers.Clear();
        }


        /// <summary>
        /// Do all the feathers for a single character.
        /// </summary>
        /// <param name="character"></param>
        /// <param name="killsPerLife"></param>
        /// <returns></returns>
        private IEnumerator SingleCharacterKillFeathersRoutine(ICharacterController character, List<List<ICharacterDamageAssociation>> killsPerLife)
        {
            _featherArrangementRunning = true;

            // First add up all the kills in all the lives.
            List<ICharacterDamageAssociation> kills = new List<ICharacterDamageAssociation>();
            // Flattens the per-life lists into one list, so feather order follows life order and
            // then kill order within each life.
            for (int lifeId = 0; lifeId < killsPerLife.Count; lifeId++)
            {
                for (int killId = 0; killId < killsPerLife[lifeId].Count; killId++)
                {
                    kills.Add(killsPerLife[lifeId][killId]);
                }
            }

            // With no kills, nothing is created and the flag is simply cleared at the end.
            if (kills.Count > 0)
            {
                if (character != null)
                {
                    // Feather group to easily modify parent if character is removed during routine.
                    float progress = 0;
                    float easedProgress = 0;

                    // A fresh container is made for each character and handed to it, so the
                    // feathers are grouped under that character. The _container field only ever
                    // holds the latest one.
                    _container = new GameObject("FeatherContainer").transform;
                    character.ReceiveResultsFeathers(_container);

                    // First group
                    float firstRowHalfFeathers = kills.Count >= FirstRowMaxCount ? FirstRowMaxCount / 2f : kills.Count / 2f;
                    float firstRowOffset = 16.5f;

                    // Second group
                    int secondRowFeathers = kills.Count - FirstRowMaxCount;
                    int secondRowHalfFeathers = 0;
                    int secondRowFeatherSeperation = 0;
                    float secondRowOffset = 0;
                    if (secondRowFeathers > 0)
                    {
                        // Integer division. For example, 11 kills give 3 second-row feathers, a
                        // half of 1 and, because 3 is odd, an offset of 0.
                        secondRowHalfFeathers = secondRowFeathers >= SecondRowMaxCount ? ((SecondRowMaxCount / 2)) : secondRowFeathers / 2;
                        secondRowFeatherSeperation = SecondRowMaxCount;
                        // An even count gets a half-step offset so the fan stays centred. For
                        // example, 12 kills give 4 feathers, a half of 2 and an offset of 8,
                        // placing them at -24, -8, 8 and 24 degrees.
                        secondRowOffset = (secondRowFeathers % 2) != 0 ? 0 : (secondRowFeatherSeperation / 2f);
                    }

                    // Third Group
                    int thirdRowFeathers = (kills.Count - FirstRowMaxCount) - SecondRowMaxCount;
                    int thirdRowHalfFeathers = 0;
                    int thirdRowFeatherSeperation = 0;
                    float thirdRowOffset = 0;
                    if (thirdRowFeathers > 0)
                    {
                        // A full third row uses 16, which is half of its 32. Feathers in this row
                        // are spaced 8 degrees apart.
                        thirdRowHalfFeathers = thirdRowFeathers >= ThirdRowMaxCount ? SecondRowMaxCount : (thirdRowFeathers / 2);
                        thirdRowFeatherSeperation = FirstRowMaxCount;
                        thirdRowOffset = (thirdRowFeathers % 2) != 0 ? 0 : (thirdRowFeatherSeperation / 2f);
                    }

                    for (int killId = 0; killId < kills.Count; killId++)
                    {
                        // Kills past the 56-feather capacity take the warning branch instead, with
                        // no wait and no feather.
                        if (killId < _featherMax)
                        {
                            easedProgress = _ease.EaseIn(progress, EaseType.Linear);
                            // Interpolates from FeatherDelayStart at eased progress 0 to
                            // FeatherDelayEnd at 1. For example, progress 0.5 gives -0.095 * 0.5 +
                            // 0.1 = 0.0525 seconds.
                            float waitTime = -1 * (FeatherDelayEnd - FeatherDelayStart) * (1 - (easedProgress)) + FeatherDelayEnd;

                            yield return new WaitForSeconds(waitTime);

                            // Each feather is coloured from the killed character's visual option,
                            // not the killer's.
                            IFeatherController feather = _featherManager.GetFeather(kills[killId].Character.VisualOption, _container, FeatherScaleStart);

                            _feathers.Add(feather);
                            feather.SetName("Feather_" + killId);
                            feather.SetColor(kills[killId].Character.VisualOption);

                            feather.AnimateScaleUp(FirstRowRadius, FeatherScaleStart, FeatherScaleEnd);

                            if (killId < FirstRowMaxCount) // First circle.
                            {
                                feather.SetLocalPosition(Vector3.zero);
                                feather.SetRadius(FirstRowRadius);
                                // Spaced 33 degrees apart and centred on zero. With 5 kills (half
                                // 2.5), killIds 0 to 4 get -66, -33, 0, 33 and 66 degrees. With 8
                                // kills they run from -115.5 to 115.5.
                                feather.SetRotation(firstRowOffset - ((firstRowHalfFeathers - killId) * 33));
                            }
                            else if (killId < (FirstRowMaxCount + SecondRowMaxCount)) // Second circle.
                            {
                                feather.SetLocalPosition(Vector3.back * RowSeperation);
                                feather.SetRadius(SecondRowRadius);
                                // The firstRowHalfFeathers * 2 term cancels the first row's 8 ids.
                                // With 11 kills, killIds 8, 9 and 10 get 0 - (1 - 8 + 8) * 16 =
                                // -16, then 0 and 16 degrees.
                                feather.SetRotation(secondRowOffset - ((secondRowHalfFeathers - killId + (firstRowHalfFeathers * 2)) * secondRowFeatherSeperation));
                            }
                            else if (killId < (FirstRowMaxCount + SecondRowMaxCount + ThirdRowMaxCount)) // Third circle.
                            {
                                feather.SetLocalPosition(Vector3.back * 0.50f);
                                feather.SetRadius(ThirdRowRadius);
                                // Cancels the first 24 ids in the same way. With 27 kills, killIds
                                // 24, 25 and 26 get -8, 0 and 8 degrees.
                                feather.SetRotation(thirdRowOffset - ((thirdRowHalfFeathers - killId + (firstRowHalfFeathers * 2) + (secondRowHalfFeathers * 2)) * thirdRowFeatherSeperation));
                            }

                            // Each wait uses the progress set by the previous feather; with three
                            // kills the waits use 0, 0 and 0.5. With a single kill this divides
                            // zero by zero, but the loop then ends and the value is never read.
                            progress = killId / (kills.Count - 1f);
                        }
                        else if (_warned == false)
                        {
                            _warned = true;
                            Debug.Log("Arrangement currently handles: " + _featherMax + " feathers maximum. Current total: " + kills.Count + ". Outside of range: " + (kills.Count - _featherMax));
                        }
                    }
                }
                else
                {
                    Debug.LogError("DoKillCountFeathers Feather parent null");
                }
            }

            // Cleared on every path, including no kills, so the outer routine can always move on
            // to the next player.
            _featherArrangementRunning = false;
        }
    }
}
