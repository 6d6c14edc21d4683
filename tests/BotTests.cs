using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BotTests : GameTest
    {
        static IPlayerController[] Bots()
        {
            return Play.Players.GetPlayerList().Where(p => !p.IsHuman).ToArray();
        }

        static IPlayerController Human()
        {
            return Play.Players.GetPlayerList().First(p => p.IsHuman);
        }

        static Blackboard.CharacterBoard Board(EnemyAgent agent)
        {
            return Blackboard.GetCharacter(agent.BlackboardKey);
        }

        /// <summary>
        /// Starts the level as the editor does, with that many bots to add at its start, and pad 1
        /// joins.
        /// </summary>
        static void StartWithBots(SwordyLevels level, int bots, int seed = 0)
        {
            HostGame.Start(level);
            Random.InitState(seed);
            Engine.Editor = true;
            Play.Settings.DebugBotsAutoJoin = bots;
            Play.JoinPads(1, first: 20);
        }

        [Fact]
        public void MapAddsBotsUpToFourAndRemovesThem()
        {
            HostGame.Start(SwordyLevels.OverworldMap);
            Play.Run(150, "60:pad", "70:press:1:Action4");
            Assert.Single(Bots());
            Play.Run(500, "0:press:1:Action4", "100:press:1:Action4", "200:press:1:Action4", "300:press:1:Action4");
            Assert.Equal(4, Bots().Length);
            Play.Run(100, "0:press:1:Action3");
            Assert.Equal(3, Bots().Length);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void EditorAddsTheDebugBotsAtLevelStartAndTheirTreesDriveThem()
        {
            StartWithBots(SwordyLevels.OctopusArena, 1, 1);
            var bot = Bots().Single().Character;
            var agent = bot.MyGameObject.GetComponent<BSAgent>();

            // The tree picked a weapon to get and the seeker's path moves the character to it.
            Assert.Equal(AgentPersonalityParameters.DestinationState.GetWeapon, Board(agent).CurrentDestinationState);
            var weapon = Blackboard.Table[Board(agent).TargetWeaponID].MyTransform;
            var toWeapon = weapon.position - bot.MyTransform.position;
            Assert.True(Vector3.Dot(bot.MyRigidbody.velocity, new Vector3(toWeapon.x, 0f, toWeapon.z)) > 0f);

            // Once there, the bot grabs the weapon laid before it, whose pickup trigger it touches.
            bot.MyTransform.position = weapon.position;
            Play.Run(60, "0:item:bot1:Sword");
            Assert.True(Board(agent).HoldingWeapon(0));
            Assert.Equal(ItemType.Sword, bot.ItemRight.MyItemType);

            // With an opponent in reach it attacks.
            Human().Character.MyTransform.position = bot.MyTransform.position + Vector3.forward * 2f;
            HostGame.Run(60);
            Assert.NotEqual(AgentPersonalityParameters.AttackState.None, Board(agent).CurrentAttackState);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ABotRunningFromItsTargetMovesAwayFromIt()
        {
            StartWithBots(SwordyLevels.TestLevel, 1);
            HostGame.Run(30);
            var bot = Bots().Single().Character;
            var board = Board(bot.MyGameObject.GetComponent<BSAgent>());
            Assert.Equal(AgentPersonalityParameters.DestinationState.Runaway, board.CurrentDestinationState);
            Assert.Equal(Human().Character.BlackboardKey, board.GetCurrentDestinationTargetID());
            var away = bot.MyTransform.position - Human().Character.MyTransform.position;
            Assert.True(Vector3.Dot(bot.MyRigidbody.velocity, new Vector3(away.x, 0f, away.z)) > 0f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void MatchEndStopsTheBots()
        {
            StartWithBots(SwordyLevels.OctopusArena, 1);
            var bot = Bots().Single().Character;
            Assert.NotEqual(Vector3.zero, bot.MyRigidbody.velocity);

            // The human loses every life, so the bot wins and the match ends.
            Play.KillOut(1, 300, () => Human().Character == null);
            HostGame.Run(60);
            Assert.Equal(Vector3.zero, bot.MyRigidbody.velocity);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void HordeDronesChaseThePlayerAndTheirDefeatWinsTheHorde()
        {
            HostGame.Start(SwordyLevels.LudusHorde);
            Random.InitState(0);
            Play.JoinPads(1, 300, first: 20);
            var drones = HordeManager.instance.ActiveAgentList.ToArray();
            Assert.Equal(4, drones.Length);
            // Each drone makes for or away from the player, the only one it does not ignore.
            Assert.All(drones, d => Assert.Equal(Human().Character.BlackboardKey, Board(d).GetCurrentDestinationTargetID()));
            Assert.All(drones, d => Assert.NotEqual(Vector3.zero, d.GetComponent<Rigidbody>().velocity));

            // A struck drone dies, and so do drones that fall into the death zone; the last one
            // beats the horde. Start leaves the win screen for the map (the first press opens the
            // pause menu too, the second closes it).
            Play.Run(10, "0:hit:1:drone1:Torso:80", "0:fall:drone2", "0:fall:drone3", "0:fall:drone4");
            Assert.Empty(HordeManager.instance.ActiveAgentList);
            Assert.Equal(Human().Character.MyTransform, Object.FindObjectOfType<FollowTransform>().Target);
            Play.Run(300, "10:press:1:Start", "30:press:1:Start");
            Assert.Equal(SwordyLevels.OverworldMap, GameManager.Instance.MyLevelManager.Current.Name);
            Assert.Empty(Exceptions);
        }
    }
}
