using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The level's hazards and props (the test level holds one of each), touched and struck by a
    /// joined player's character through the host's physics events.
    /// </summary>
    public class HazardTests : GameTest
    {
        /// <summary>
        /// What the level's shatter effect receives.
        /// </summary>
        class Shatterable : MonoBehaviour
        {
            public Vector3? ShatteredAt;

            void Shatter(Vector3 point)
            {
                ShatteredAt = point;
            }
        }

        [Fact]
        public void FirePlaceBurnsACharacterUntilItsFuelIsSpent()
        {
            var character = Play.Join(SwordyLevels.TestLevel).Character;
            Play.Settings.CharactersCanCatchFire = true;
            float health = character.Statistics.Health;

            Play.Run(1, "0:enter:1:FirePlace");
            Assert.True(character.Statistics.Health < health);
            Play.Run(60);
            float burnt = character.Statistics.Health;
            Assert.True(burnt < health - 4f);
            // Half the fire's fuel of 10 burns at one a second.
            Play.Run(300);
            float after = character.Statistics.Health;
            Play.Run(60);
            Assert.True(after < burnt);
            Assert.Equal(after, character.Statistics.Health);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void StruckBreakableShattersAndThePadlockGateBreaksOpenUnderHardBlows()
        {
            var player = Play.Join(SwordyLevels.TestLevel);
            player.Character.GiveItem(GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero));
            var shatter = GameObject.Find("Breakable").AddComponent<Shatterable>();
            Play.Run(20);
            Play.Run(1, "0:hit:1:Breakable::5");
            Assert.Equal(shatter.transform.position, shatter.ShatteredAt);

            // A sword at 20 m/s deals 40, too little to count; at 30 m/s, 90: the second such
            // blow breaks the lock's spring to the right door.
            var springs = GameObject.Find("Padlock").GetComponents<SpringJoint>();
            Play.Run(1, "0:hit:1:PadlockGate:Padlock:20", "0:hit:1:PadlockGate:DoorLeft:30");
            Assert.True(springs[1] != null);
            Play.Run(1, "0:hit:1:PadlockGate:Padlock:30");
            Assert.True(springs[1] == null);
            Assert.True(springs[0] != null);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void RoofHidesWhileACharacterIsUnderIt()
        {
            Play.Join(SwordyLevels.TestLevel);
            var roof = GameObject.Find("RoofTiles");
            Play.Run(1, "0:enter:1:Roof");
            Assert.False(roof.activeSelf);
            Play.Run(1, "0:enter:1:ColorChangeTriggerBlue");
            Assert.True(roof.activeSelf);
            Assert.Empty(Exceptions);
        }
    }
}
