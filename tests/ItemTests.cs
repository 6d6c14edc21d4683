using System.Linq;
using Object = UnityEngine.Object;
using Host;
using UniRx;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ItemTests : GameTest
    {
        /// <summary>
        /// Starts the level with the pickup settings set as in the editor, and joins pad 1.
        /// </summary>
        static ICharacterController Join(PickupScheme scheme = PickupScheme.GrabbyHandsV3Hold, bool autoThrow = false, SwordyLevels level = SwordyLevels.OctopusArena)
        {
            HostGame.Start(level);
            Placeholders.Set(Play.Settings, "_pickupScheme", scheme);
            Placeholders.Set(Play.Settings, "_grabActionAutoThrow", autoThrow);
            Play.JoinPads(1);
            return Play.Player(0).Character;
        }

        /// <summary>
        /// The item's pickup trigger is entered by the character's interaction volume.
        /// </summary>
        static void Touch(ICharacterController character, GameObject item)
        {
            item.GetComponent<UsableItemViewRefMB>().PickupTrigger.SendMessage("OnTriggerEnter", Play.Interaction(character));
        }

        static IUsableItemController TouchSword(ICharacterController character)
        {
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, character.MyTransform.position + Vector3.forward);
            Play.Run(2);
            Touch(character, sword.MyGameObject);
            return sword;
        }

        [Theory]
        [InlineData(PickupScheme.GrabbyHandsV2LeftGrabOffhand)]
        [InlineData(PickupScheme.GrabbyHandsV3Hold)]
        [InlineData(PickupScheme.GrabbyHandsV4FaceButton)]
        [InlineData(PickupScheme.TouchPickup)]
        public void EachPickupSchemeTakesATouchedSwordInBothHandsAndDropsIt(PickupScheme scheme)
        {
            var character = Join(scheme);
            var sword = TouchSword(character);
            // Touch pickup takes it on touch; the grabby hands reach on the bumper and grip on release.
            Play.Run(40, scheme == PickupScheme.TouchPickup ? new string[0] : new[] { "0:press:1:RightBumper:10" });
            Assert.Same(sword, character.ItemRight);
            Assert.Same(sword, character.ItemLeft);
            Assert.Equal(ItemPickupState.PickupComplete, character.ItemPickupStateRight);

            Play.Run(20, "0:press:1:RightBumper:10");
            Assert.Equal(ItemType.Fist, character.ItemRight.MyItemType);
            Assert.Equal(ItemType.Fist, character.ItemLeft.MyItemType);
            Assert.Empty(sword.Owners);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void GrabbingWhileSwingingThrowsTheSwordOn()
        {
            var character = Join(autoThrow: true);
            var sword = TouchSword(character);
            Play.Run(40, "0:press:1:RightBumper:10");
            // The swing has the sword moving (the physics engine's part); the grab lets go of it at
            // once, flattened and 30% faster.
            sword.MyRigidbody.velocity = new Vector3(6f, 3f, 0f);
            Play.Run(2, "0:press:1:RightTrigger:20", "0:press:1:RightBumper:20");

            Assert.Empty(sword.Owners);
            Assert.Equal(0f, sword.MyRigidbody.velocity.y);
            Assert.True(sword.MyRigidbody.velocity.x >= 6f * 1.3f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ZoneLaysOutWeaponPacksAndAPlacedWeaponSetsItselfUp()
        {
            Join();
            var packs = Object.FindObjectsOfType<Transform>().Where(t => t.name == "WeaponPack").ToList();
            Assert.Equal(3, packs.Count);
            var kinds = new[] { ItemType.Dagger, ItemType.ShortSword, ItemType.Hammer, ItemType.Axe, ItemType.Shield, ItemType.ChainBall };
            Assert.All(packs, pack => Assert.Equal(kinds, pack.GetComponentsInChildren<WeaponViewRefMB>().Select(w => w.ItemType)));
            Assert.Equal(new Vector3(-4f, 2f, 14f), packs[0].GetChild(0).position);

            var placed = Object.Instantiate(ResourceDumpMB.Instance.WeaponResources.AxePrefab);
            Play.Run(1);
            Assert.StartsWith("Axe_", placed.name);
            // A reset clears every weapon made, the packs' and the placed one, and the zone lays out new packs.
            var old = packs[0].GetChild(0).gameObject;
            GameManager.Instance.HandleResetRequest(Unit.Default);
            Play.Run(300);
            Assert.True(old == null && placed == null);
            Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "WeaponPack"));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LeverSlidesItsDoorAndTheHeldDrumSoundsEachHandsPitch()
        {
            var character = Join();
            var door = new GameObject("Door").AddComponent<TestSlidingDoor>();
            Placeholders.Set(door, "_openedPos", 3f);
            var lever = Object.Instantiate(ResourceDumpMB.Instance.LeverPrefab);
            Placeholders.Set(lever.GetComponent<InputProducerViewRefMB>(), "_inputReceiver", door);
            Play.Run(2);
            lever.transform.localRotation = Quaternion.Euler(25f, 0f, 0f);
            Play.Run(2);
            Assert.Equal(3f, door.transform.localPosition.y);
            lever.transform.localRotation = Quaternion.Euler(-30f, 0f, 0f);
            Play.Run(2);
            Assert.Equal(0f, door.transform.localPosition.y);

            var drum = Object.Instantiate(ResourceDumpMB.Instance.DrumPrefab, character.MyTransform.position + Vector3.forward, Quaternion.identity).GetComponent<DrumViewRefMB>();
            Placeholders.Set(drum, "_minPitch", 0.8f);
            Placeholders.Set(drum, "_maxPitch", 1.2f);
            Play.Run(1);
            Touch(character, drum.gameObject);
            Play.Run(40, "0:press:1:RightBumper:10");
            Assert.Equal(ItemType.Drum, character.ItemRight.MyItemType);
            Play.Run(5, "0:press:1:RightTrigger:3");
            Assert.True(drum.DrumHit.isPlaying);
            Assert.Equal(0.8f, drum.DrumHit.pitch, 3);
            Play.Run(5, "0:press:1:LeftTrigger:3");
            Assert.Equal(1.2f, drum.DrumHit.pitch, 3);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TouchedHelmetIsWornAndASecondOneTakesItsPlace()
        {
            var character = Join();
            var io = Play.Interaction(character);
            var first = Object.Instantiate(ResourceDumpMB.Instance.ArmourHead);
            first.SendMessage("OnTriggerEnter", io);
            Assert.Same(Play.View(character), first.GetComponentInParent<CharacterViewRef>());
            Assert.True(first.GetComponent<Rigidbody>().isKinematic);

            var second = Object.Instantiate(ResourceDumpMB.Instance.ArmourHead);
            second.SendMessage("OnTriggerEnter", io);
            Assert.NotNull(second.GetComponentInParent<CharacterViewRef>());
            Assert.Null(first.transform.parent);
            Assert.False(first.GetComponent<Rigidbody>().isKinematic);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void SportsballHandsEachSpawnedCharacterAHammer()
        {
            var character = Join(level: SwordyLevels.ForrestSportsball);
            Assert.Equal(ItemType.Hammer, character.ItemRight.MyItemType);
            Assert.Same(character.ItemRight, character.ItemLeft);
            Assert.Empty(Exceptions);
        }
    }
}
