/*
 * Each Watch call compares the current horde, its drone count, the bot count and each agent's
 * blackboard choice against values kept in static fields, and writes a console line only when one
 * of them differs. A new HordeManager instance resets all of that state and subscribes once for
 * the defeat message. Name resolves an agent to a player id when a player's character owns its
 * GameObject, otherwise to its place in Drones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Prints what the computer-driven fighters do: the number of bot players, each agent's choice of destination and attack
    /// (from the blackboard its behaviour tree writes) when it changes, the horde's drones as
    /// their number changes, and the horde's defeat.
    /// </summary>
    public static class BotWatch
    {
        /// <summary>
        /// The drones the horde has sent, in order: drone1, drone2, ... in the script's events.
        /// </summary>
        public static readonly List<EnemyAgent> Drones = new List<EnemyAgent>();

        static HordeManager _horde;
        static int _drones;
        static int _bots;
        static readonly Dictionary<EnemyAgent, string> _choices = new Dictionary<EnemyAgent, string>();

        public static void Watch()
        {
            // This is a reference comparison with the last instance seen. The horde becoming null
            // also clears the state, but then nothing is subscribed.
            if (HordeManager.instance != _horde)
            {
                _horde = HordeManager.instance;
                _drones = 0;
                Drones.Clear();
                _bots = 0;
                _choices.Clear();
                if (_horde != null)
                {
                    _horde.WhenHordeComplete.Subscribe(_ => Console.WriteLine("host: horde beaten"));
                }
            }
            if (_horde != null && _horde.ActiveAgentList.Count != _drones)
            {
                // Except keeps already listed drones at their indices, so names stay stable. If
                // drone1 and drone2 are listed and the horde now holds drone2 and a new agent,
                // only the new agent is appended, as drone3.
                Drones.AddRange(_horde.ActiveAgentList.Except(Drones));
                _drones = _horde.ActiveAgentList.Count;
                Console.WriteLine("host: horde has " + _drones + " drones");
            }
            var players = GameManager.Instance == null ? null : GameManager.Instance.MyPlayerManager;
            int bots = players == null ? 0 : players.GetPlayerList().Count(p => !p.IsHuman);
            if (bots != _bots)
            {
                _bots = bots;
                Console.WriteLine("host: " + bots + " bots");
            }
            foreach (var agent in UnityEngine.Object.FindObjectsOfType<EnemyAgent>())
            {
                if (!agent.IsBlackboardKeySet)
                {
                    continue;
                }
                var board = Blackboard.GetCharacter(agent.BlackboardKey);
                // Agents with both states at zero are skipped and keep their last recorded choice.
                if (board.CurrentDestinationState == 0 && board.CurrentAttackState == 0)
                {
                    continue;
                }
                string choice = board.CurrentDestinationState + ", attack " + board.CurrentAttackState;
                string last;
                // A first sighting or a changed string prints a line; the same choice on the next
                // call prints nothing.
                if (!_choices.TryGetValue(agent, out last) || last != choice)
                {
                    _choices[agent] = choice;
                    Console.WriteLine("host: " + Name(agent) + " at " + agent.transform.position + " goes for " + choice);
                }
            }
        }

        static string Name(EnemyAgent agent)
        {
            foreach (var player in GameManager.Instance.MyPlayerManager.GetPlayerList())
            {
                if (player.Character != null && player.Character.MyGameObject == agent.gameObject)
                {
                    return "bot " + player.Id;
                }
            }
            // An agent missing from Drones gets IndexOf -1 and is named drone0.
            return "drone" + (Drones.IndexOf(agent) + 1);
        }
    }
}
