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
        static GlobalGameSettingsMB Settings { get { return GameManager.Instance.GetComponent<GlobalGameSettingsMB>(); } }

        [Fact]
        public void DebugKeysChangeTimeAndLives()
        {
            HostGame.Start(SwordyLevels.TestLevel);
            Placeholders.Set(Settings, "_debugKeyboardCommands", true);
            var script = new Script();
            script.Add("60:pad");
            script.Add("70:press:1:Action1");
            script.Run(150);
            var player = GameManager.Instance.MyPlayerManager.GetPlayer(0);

            Key(KeyCode.F1);
            Assert.True(Time.timeScale < 1f);
            Key(KeyCode.F2);
            Assert.Equal(1f, Time.timeScale);
            Key(KeyCode.F3);
            Assert.Equal(0f, Time.timeScale);
            Key(KeyCode.F3);
            Assert.Equal(1f, Time.timeScale);

            player.Statistics.SetLives(1);
            Key(KeyCode.F7);
            Assert.Equal(Locator.Settings.MaxLives, player.Statistics.Lives);
            Key(KeyCode.F8);
            Assert.Equal(Settings.StartingLives, player.Statistics.Lives);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void DebugKeysAreIgnoredWhenSwitchedOff()
        {
            HostGame.Start(SwordyLevels.TestLevel);
            HostGame.Run(30);
            Key(KeyCode.F3);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void DebugCreateWeaponMakesItsWeapon()
        {
            Run("DebugCreateWeapon", 60);
            Assert.Contains(WeaponFactory_Existing(), w => w.MyItemType == ItemType.Sword && w.MyTransform.position == Vector3.zero);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WeaponDebugVisualsMarkWeapons()
        {
            HostGame.Start(SwordyLevels.TestLevel);
            Placeholders.Set(Settings, "_weaponDebugDamage", true);
            Placeholders.Set(Settings, "_weaponDebugSlide", true);
            TestScenes.Start("DebugCreateWeapon");
            HostGame.Run(60);
            // The factory's list is static: weapons of earlier runs stay in it, destroyed.
            var sword = WeaponFactory_Existing().First(w => w.MyItemType == ItemType.Sword && w.MyTransform != null);
            Assert.Equal(2, sword.MyTransform.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith(ResourceDumpMB.Instance.DebugVisualPrefab.name)));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void FeatherArrangementManualTestMakesItsMockCharacter()
        {
            Run("FeatherArrangementManualTest", 30);
            Assert.NotNull(GameObject.Find("MockCharacter"));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void DebugKeysApplyForceKillAllAndReset()
        {
            var player = Play.Join();
            Placeholders.Set(Settings, "_debugKeyboardCommands", true);
            var character = player.Character;

            Key(KeyCode.F6);
            Assert.True(character.MyRigidbody.velocity.y > 0f);
            Key(KeyCode.F5);
            Assert.False(character.Statistics.Alive);

            // The reset waits for the respawn: removing a character whose view has not spawned yet
            // fails in CharacterViewStandard.DestroyImmediately, whatever asks for it.
            HostGame.Run(300);
            Assert.True(player.Character.Statistics.Alive);
            Key(KeyCode.F4);
            HostGame.Run(60);
            Assert.Null(GameManager.Instance.MyPlayerManager.GetPlayer(0));
            Assert.Empty(Exceptions);
        }

        static System.Collections.Generic.List<WeaponController> WeaponFactory_Existing()
        {
            System.Collections.Generic.List<WeaponController> list;
            WeaponFactory.CopyWeaponListReference(out list);
            return list;
        }

        internal static void Run(string scene, int frames)
        {
            HostGame.Start(SwordyLevels.TestLevel);
            TestScenes.Start(scene);
            HostGame.Run(frames);
        }

        static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            HostGame.Run(1);
            Input.SetKey(key, false);
            HostGame.Run(1);
        }
    }
}
