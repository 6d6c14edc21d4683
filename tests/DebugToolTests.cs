using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The developers' tools: the debug keys from the start, and the scenes built around single
    /// components (host/TestScenes.cs), each loaded beside the running game as the host's --scene does.
    /// </summary>
    public class DebugToolTests : GameTest
    {
        [Fact]
        public void DebugKeysChangeTimeAndLives()
        {
            HostGame.Start(SwordyLevels.TestLevel);
            Placeholders.Set(Play.Settings, "_debugKeyboardCommands", true);
            Play.JoinPads(1, 150, first: 60);
            var player = Play.Player(0);

            Play.Key(KeyCode.F1);
            Assert.True(Time.timeScale < 1f);
            Play.Key(KeyCode.F2);
            Assert.Equal(1f, Time.timeScale);
            Play.Key(KeyCode.F3);
            Assert.Equal(0f, Time.timeScale);
            Play.Key(KeyCode.F3);
            Assert.Equal(1f, Time.timeScale);

            player.Statistics.SetLives(1);
            Play.Key(KeyCode.F7);
            Assert.Equal(Locator.Settings.MaxLives, player.Statistics.Lives);
            Play.Key(KeyCode.F8);
            Assert.Equal(Play.Settings.StartingLives, player.Statistics.Lives);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void DebugKeysAreIgnoredWhenSwitchedOff()
        {
            HostGame.Start(SwordyLevels.TestLevel);
            HostGame.Run(30);
            Play.Key(KeyCode.F3);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void DebugCreateWeaponMakesItsWeapon()
        {
            int before = WeaponFactory_Existing().Count;
            Play.StartScene("DebugCreateWeapon", 60);
            var weapon = MadeSince(before);
            Assert.Equal(ItemType.Sword, weapon.MyItemType);
            Assert.Equal(Vector3.zero, weapon.MyTransform.position);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WeaponDebugVisualsMarkWeapons()
        {
            int before = WeaponFactory_Existing().Count;
            HostGame.Start(SwordyLevels.TestLevel);
            Placeholders.Set(Play.Settings, "_weaponDebugDamage", true);
            Placeholders.Set(Play.Settings, "_weaponDebugSlide", true);
            TestScenes.Start("DebugCreateWeapon");
            HostGame.Run(60);
            var sword = MadeSince(before);
            Assert.Equal(2, sword.MyTransform.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith(ResourceDumpMB.Instance.DebugVisualPrefab.name)));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void DebugKeysApplyForceKillEveryLivingPlayerOnceAndReset()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Play.Settings.DebugKeyboardCommands = true;
            Play.JoinPads(3, first: 20, press: 5, hold: 1);
            var player = Play.Player(0);
            var character = player.Character;

            Play.Key(KeyCode.F6);
            Assert.True(character.MyRigidbody.velocity.y > 0f);
            // Each death puts an unspawned character in the dead one's place: none dies twice.
            Play.Key(KeyCode.F5);
            Assert.False(character.Statistics.Alive);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(Play.Settings.StartingLives - 1, Play.Player(i).Statistics.Lives);
            }

            HostGame.Run(300);
            Assert.True(player.Character.Statistics.Alive);
            Play.Key(KeyCode.F4);
            HostGame.Run(60);
            Assert.Equal(0, Play.Players.Count);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// The host's scene gives the three lives 5, 0 and 6 kills: eight feathers fill the first
        /// ring and three go to the second.
        /// </summary>
        [Fact]
        public void FeatherArrangementManualTestArrangesOneFeatherPerKill()
        {
            Play.StartScene("FeatherArrangementManualTest", 400);
            var feathers = GameObject.Find("FeatherContainer").GetComponentsInChildren<Assets.Components.Objects.Feather.FeatherViewRefMB>();
            Assert.Equal(11, feathers.Length);
            Assert.Equal(3, feathers.Count(f => f.Visual.localPosition.y > 0.5f));
            Assert.Empty(Exceptions);
        }

        static System.Collections.Generic.List<WeaponController> WeaponFactory_Existing()
        {
            System.Collections.Generic.List<WeaponController> list;
            WeaponFactory.CopyWeaponListReference(out list);
            return list;
        }

        /// <summary>
        /// The one weapon made since the factories' list held that many: the list is static and
        /// keeps the weapons of earlier tests (the test level lays out none, and no pad joins).
        /// </summary>
        static WeaponController MadeSince(int before)
        {
            return Assert.Single(WeaponFactory_Existing().Skip(before));
        }
    }
}
