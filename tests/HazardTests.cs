using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The level's hazards and props, added as a level scene holds them, touched by a joined
    /// player's character through the trigger and collision messages the physics engine sends.
    /// </summary>
    public class HazardTests : GameTest
    {
        static GameObject Trigger(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<TriggerController>();
            return go;
        }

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
        public void FallingIntoTheDeathZoneKills()
        {
            var character = Play.Join().Character;
            var zone = new GameObject("DeathZone");
            var trigger = Trigger("DeathTrigger");
            trigger.transform.SetParent(zone.transform, false);
            zone.AddComponent<DeathZoneController>();

            trigger.SendMessage("OnTriggerEnter", Play.Interaction(character));
            Assert.False(character.Statistics.Alive);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void FirePlaceBurnsACharacterUntilItsFuelIsSpent()
        {
            var character = Play.Join().Character;
            Play.Settings.CharactersCanCatchFire = true;
            var fire = Trigger("FirePlace");
            fire.AddComponent<FirePlace>();
            float health = character.Statistics.Health;

            fire.SendMessage("OnTriggerEnter", Play.Interaction(character));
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
            var player = Play.Join();
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero);
            player.Character.GiveItem(sword);
            Play.Run(20);
            var blade = sword.MyGameObject.GetComponent<WeaponColliderManagerMB>();

            var crate = new GameObject("Crate");
            crate.layer = GameConfig.BreakableLayer;
            crate.AddComponent<DamageReceiver>();
            crate.AddComponent<BreakableController>();
            var shatter = crate.AddComponent<Shatterable>();
            var box = crate.AddComponent<BoxCollider>();
            Play.Run(1);
            blade.SendMessage("OnCollisionEnter", Play.Hit(box, Vector3.forward * 5f));
            Assert.Equal(box.transform.position, shatter.ShatteredAt);

            // The gate: two hinged doors held by the padlock's springs; the doors and the padlock
            // take hits as breakables.
            var gate = new GameObject("PadlockGate");
            gate.SetActive(false);
            GameObject Part(string name)
            {
                var go = new GameObject(name);
                go.transform.SetParent(gate.transform, false);
                go.layer = GameConfig.BreakableLayer;
                go.AddComponent<Rigidbody>();
                go.AddComponent<BoxCollider>();
                go.AddComponent<DamageReceiver>();
                return go;
            }
            var left = Part("DoorLeft");
            var right = Part("DoorRight");
            var padlock = Part("Padlock");
            var springLeft = padlock.AddComponent<SpringJoint>();
            springLeft.connectedBody = left.GetComponent<Rigidbody>();
            var springRight = padlock.AddComponent<SpringJoint>();
            springRight.connectedBody = right.GetComponent<Rigidbody>();
            var view = gate.AddComponent<PadlockGateViewMB>();
            Placeholders.Set(view, "_doorHingeLeft", left.AddComponent<HingeJoint>());
            Placeholders.Set(view, "_doorHingeRight", right.AddComponent<HingeJoint>());
            Placeholders.Set(view, "_rigidbodyDoorLeft", left.GetComponent<Rigidbody>());
            Placeholders.Set(view, "_rigidbodyDoorRight", right.GetComponent<Rigidbody>());
            Placeholders.Set(view, "_damageReceiverDoorLeft", left.GetComponent<DamageReceiver>());
            Placeholders.Set(view, "_damageReceiverDoorRight", right.GetComponent<DamageReceiver>());
            Placeholders.Set(view, "_damageReceiverPadlock", padlock.GetComponent<DamageReceiver>());
            gate.SetActive(true);

            // A sword at 20 m/s deals 40, too little to count; at 30 m/s, 90: the second such
            // blow breaks the lock.
            blade.SendMessage("OnCollisionEnter", Play.Hit(padlock.GetComponent<Collider>(), Vector3.forward * 20f));
            blade.SendMessage("OnCollisionEnter", Play.Hit(left.GetComponent<Collider>(), Vector3.forward * 30f));
            Play.Run(1);
            Assert.True(springRight != null);
            blade.SendMessage("OnCollisionEnter", Play.Hit(padlock.GetComponent<Collider>(), Vector3.forward * 30f));
            Play.Run(1);
            Assert.True(springRight == null);
            Assert.True(springLeft != null);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void RoofHidesWhileACharacterIsUnderIt()
        {
            var character = Play.Join().Character;
            var house = new GameObject("House");
            house.SetActive(false);
            var roof = new GameObject("Roof");
            var trigger = Trigger("UnderRoof");
            var hide = house.AddComponent<HideRoofCharacterTrigger>();
            Placeholders.Set(hide, "_trigger", trigger.GetComponent<TriggerController>());
            Placeholders.Set(hide, "_roof", roof);
            house.SetActive(true);
            var body = character.MyGameObject.GetComponent<CapsuleCollider>();

            trigger.SendMessage("OnTriggerEnter", body);
            Assert.False(roof.activeSelf);
            trigger.SendMessage("OnTriggerExit", body);
            Assert.True(roof.activeSelf);
            Assert.Empty(Exceptions);
        }
    }
}
