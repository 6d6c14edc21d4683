/*
 * Pools feather objects and flies a feather from a killed character to each player credited with
 * the damage, recording the kill for that player when the feather arrives. GetFeather takes a
 * feather from the pool and parents it under the given transform, or under a shared
 * "FeathersActive" container attached to GameManager when none is given. It then sets scale and
 * colour before spawning the feather. HandleKillPoint starts one coroutine per origin player id
 * and stores it in a dictionary under a rising counter. Each routine removes its own entry when it
 * finishes, and Reset stops whatever remains and destroys every active pooled feather.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Components.System.Pool;

namespace Assets.Components.Objects.Feather
{
    internal class FeatherManager : IFeatherManager
    {
        #region Fields

        private readonly PoolableGameObjectsPool<IFeatherController> _pool;
        /// <summary>
        /// Keys are counter values. Each routine receives its key so it can remove its own entry on
        /// completion.
        /// </summary>
        private readonly Dictionary<int, Task> _activeKillPointRoutines = new Dictionary<int, Task>();
        private readonly Transform _activeContainer;

        /// <summary>
        /// Never reset, so keys stay unique even across Resets and Dictionary.Add is never given a
        /// repeated key.
        /// </summary>
        private int _killPointRoutineCount;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public FeatherManager(Transform parent)
        {
            // The pool builds each feather with this factory from the FeatherPrefab on
            // ResourceDumpMB. The constructor's parent transform goes to the pool, while active
            // kill-point feathers go under the separate container below.
            _pool = new PoolableGameObjectsPool<IFeatherController>("FeatherPool", "Feather", x => new FeatherController(ResourceDumpMB.Instance.FeatherPrefab, x), parent);
            _activeContainer = new GameObject("FeathersActive").transform;
            _activeContainer.parent = GameManager.Instance.transform;
        }

        #endregion

        #region Interface IFeatherManager

        /// <summary>
        /// Get a feather.
        /// </summary>
        /// <param name="visualOption"></param>
        /// <param name="parent"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public IFeatherController GetFeather(IVisualOptionModel visualOption, Transform parent, float scale)
        {
            IFeatherController iFeatherController = _pool.GetObj();

            // Kill-point feathers pass null and land in the shared active container. Results
            // feathers pass their character's container.
            if (parent == null)
            {
                iFeatherController.SetParent(_activeContainer);
            }
            else
            {
                iFeatherController.SetParent(parent);
            }

            iFeatherController.SetScale(scale);
            iFeatherController.SetColor(visualOption);
            iFeatherController.Spawn();

            return iFeatherController;
        }

        /// <summary>
        /// Handle kill point.
        /// </summary>
        /// <param name="info"></param>
        public void HandleKillPoint(ICharacterDamageAssociation info)
        {
            // A null info, Damage or OriginPlayerId produces no feather at all, without any log.
            if (info != null)
            {
                if (info.Damage != null)
                {
                    if (info.Damage.OriginPlayerId != null)
                    {
                        // One feather per origin id. For example, damage from two players sends
                        // two feathers, and each of them credits its own player with the kill.
                        for (int originIndex = 0; originIndex < info.Damage.OriginPlayerId.Length; originIndex++)
                        {
                            if (info.Character != null)
                            {
                                // The start point is the character's transform position if there
                                // is one, otherwise the first collision contact point. If neither
                                // exists, only a log is written.
                                if (info.Character.MyTransform != null)
                                {
                                    // The current counter value is both the key and the id passed
                                    // to the routine, and is incremented only afterwards.
                                    _activeKillPointRoutines.Add(_killPointRoutineCount, new Task(DoKillPointFeatherRoutine(_killPointRoutineCount, info.Character.VisualOption, info.Damage.OriginPlayerId[originIndex], info.Character.MyTransform.position, info), true));
                                    _killPointRoutineCount++;
                                }
                                else if (info.Damage.Collision.contacts.Length > 0)
                                {
                                    _activeKillPointRoutines.Add(_killPointRoutineCount, new Task(DoKillPointFeatherRoutine(_killPointRoutineCount, info.Character.VisualOption, info.Damage.OriginPlayerId[originIndex], info.Damage.Collision.contacts[0].point, info), true));
                                    _killPointRoutineCount++;
                                }
                                else
                                {
                                    Debug.Log("FeatherManager.HandleKillPoint - No character, no contact point.");
                                }
                            }
                            else
                            {
                                Debug.LogError("FeatherManager.HandleKillPoint - info.Character null = " + info.Character + ". So have not called DoKillPointFeatherRoutine.");
                            }
                        }
                    }
                }
            }
        }

        public void Reset()
        {
            // Return all currently active feathers to pool.
            for (int a = _pool.ActiveObjects.Count - 1; a >= 0; a--)
            {
                IFeatherController feather = (IFeatherController)_pool.ActiveObjects[a];
                feather.DoDestroy();
            }

            // Stop all active kill routines.
            foreach (KeyValuePair<int, Task> routine in _activeKillPointRoutines)
            {
                routine.Value.Stop();
            }

            _activeKillPointRoutines.Clear();
        }

        #endregion

        #region Private

        /// <summary>
        /// Do kill point feather.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="visualOption"></param>
        /// <param name="originPlayerId"></param>
        /// <param name="startPosition"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private IEnumerator DoKillPointFeatherRoutine(int id, IVisualOptionModel visualOption, int originPlayerId, Vector3 startPosition, ICharacterDamageAssociation info)
        {
            // Get a feather.
            IFeatherController feather = GetFeather(visualOption, null, 1.5f);
            // Every kill-point feather gets this same fixed rotation.
            feather.SetRotation(Quaternion.Euler(new Vector3(-45, 180, 0)));

            IPlayerController killerPlayer = GameManager.Instance.MyPlayerManager.GetPlayer(originPlayerId);

            // When no player is found for the origin id, the feather is despawned at once without
            // moving and no kill is recorded.
            if (killerPlayer != null)
            {
                // The target is 0.3 units above the killer's next kill-point position, tinted with
                // the killer's colour during the move.
                Vector3 featherTarget = killerPlayer.SpawnLocation.GetNextKillPointPosition() + (Vector3.up * 0.3F);
                Color killerColor = killerPlayer.VisualOption.Color;

                // Set start position.
                feather.SetLocalPosition(startPosition + (Vector3.up * 1));

                // Move to end position.
                feather.MoveTo(featherTarget, 3, killerColor);
                // Polls each frame until the feather is within 0.05 units of the target, comparing
                // it with the local position.
                while (Vector3.Distance(featherTarget, feather.MyLocalPosition) > 0.05)
                {
                    yield return null;
                }

                // Register kill point.
                killerPlayer.Statistics.AddKill(info);

                // Return feather to pool.
                feather.Despawn();

                _activeKillPointRoutines.Remove(id);
            }
            else
            {
                Debug.Log("FeatherManager - bot kill? - implement feather points for bots.");

                // Return feather to pool.
                feather.Despawn();

                _activeKillPointRoutines.Remove(id);
            }
        }

        #endregion
    }
}
