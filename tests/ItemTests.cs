/*
 * Tests how a joined character picks up, holds, swaps and lets go of items and props. Each test
 * goes through Join, which starts a level, writes private pickup settings and joins pad 1. It then
 * plays scripted input through Play.Run and reads the character's hand slots and the items' state.
 * Event strings follow Play's "frame:kind:pad:..." form, and a press's last number is how many
 * frames it is held. Every test ends by checking that the base class caught no logged exceptions.
 */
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
            // Settings is read from GameManager.Instance, so it only exists after Start. The
            // fields are written before JoinPads runs any frame, so the character spawns under
            // them.
            HostGame.Start(level);
            Placeholders.Set(Play.Settings, "_pickupScheme", scheme);
            Placeholders.Set(Play.Settings, "_grabActionAutoThrow", autoThrow);
            Play.JoinPads(1);
            return Play.Player(0).Character;
        }

        [Theory]
        [InlineData(PickupScheme.GrabbyHandsV2LeftGrabOffhand)]
        [InlineData(PickupScheme.GrabbyHandsV3Hold)]
        [InlineData(PickupScheme.GrabbyHandsV4FaceButton)]
        [InlineData(PickupScheme.TouchPickup)]
        public void EachPickupSchemeTakesATouchedSwordInBothHandsAndDropsIt(PickupScheme scheme)
        {
            var character = Join(scheme);
            // Touch pickup takes it on touch; the grabby hands reach on the bumper and grip on release.
            Play.Run(40, scheme == PickupScheme.TouchPickup ? new[] { "0:item:1:Sword" } : new[] { "0:item:1:Sword", "0:press:1:RightBumper:10" });
            var sword = character.ItemRight;
            Assert.Equal(ItemType.Sword, sword.MyItemType);
            // A two-handed sword fills both slots with the same object, so Same rather than Equal.
            Assert.Same(sword, character.ItemLeft);
            Assert.Equal(ItemPickupState.PickupComplete, character.ItemPickupStateRight);

            // A second bumper press and release lets go. Both hands fall back to fists, and the
            // sword lists no owner.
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
            // With autoThrow on, this sets up the held sword that the grab during the swing below
            // throws.
            Play.Run(40, "0:item:1:Sword", "0:press:1:RightBumper:10");
            var sword = character.ItemRight;
            // The swing has the sword moving (the physics engine's part); the grab lets go of it at
            // once, flattened and 30% faster.
            sword.MyRigidbody.velocity = new Vector3(6f, 3f, 0f);
            // The trigger and bumper start on the same frame, and only 2 frames run, so the
            // release comes from the grab itself rather than from the hold ending.
            Play.Run(2, "0:press:1:RightTrigger:20", "0:press:1:RightBumper:20");

            Assert.Empty(sword.Owners);
            Assert.Equal(0f, sword.MyRigidbody.velocity.y);
            // Worked example: (6, 3, 0) becomes y 0 and x of at least 6 × 1.3 = 7.8.
            Assert.True(sword.MyRigidbody.velocity.x >= 6f * 1.3f);
            Assert.Empty(Exceptions);
        }

        [Theory]
        [InlineData(PickupScheme.GrabbyHandsV3Hold)]
        [InlineData(PickupScheme.GrabbyHandsV4FaceButton)]
        public void AHandThatFindsNothingElseRegripsTheSwordAndCanLetGoAgain(PickupScheme scheme)
        {
            var character = Join(scheme);
            Play.Run(40, "0:item:1:Sword", "0:press:1:RightBumper:10");
            var sword = character.ItemRight;
            // The character steps out of the sword's pickup trigger, as the physics engine reports it.
            Play.View(character).IO.HandleItemPickupExited(sword);
            // Holding the left grab (with Action3 in the face-button scheme) lets the left hand go to
            // reach; with nothing in reach it grips the sword again on release.
            var hold = scheme == PickupScheme.GrabbyHandsV4FaceButton
                ? new[] { "0:press:1:Action3:999", "5:press:1:LeftBumper:999" }
                : new[] { "0:press:1:LeftBumper:999" };
            // Two rounds show the regrip leaves the character able to reach and grip again.
            for (int i = 0; i < 2; i++)
            {
                // The 999-frame holds outlast the 45 frames, so the hand is still reaching when
                // the fist is checked.
                Play.Run(45, hold);
                Assert.Equal(ItemType.Fist, character.ItemLeft.MyItemType);
                // Both LeftBumper and Action3 get a stick event, so the same line serves either
                // scheme's hold.
                Play.Run(20, "0:stick:1:LeftBumper:0:1", "0:stick:1:Action3:0:1");
                Assert.Same(sword, character.ItemLeft);
                Assert.Same(sword, character.ItemRight);
            }
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void AGrabOnTheOnlyHandHoldingASwordLetsItGoAndLeavesEachHandItsFist()
        {
            var character = Join(PickupScheme.GrabbyHandsV4FaceButton);
            Play.Run(40, "0:item:1:Sword", "0:press:1:RightBumper:10");
            var sword = character.ItemRight;
            Play.View(character).IO.HandleItemPickupExited(sword);
            // Action3 and the left grab held: the left hand lets go of the sword to reach.
            Play.Run(45, "0:press:1:Action3:999", "5:press:1:LeftBumper:999");
            Assert.Equal(ItemType.Fist, character.ItemLeft.MyItemType);
            Assert.Same(sword, character.ItemRight);
            // A grab on the right, the hand that holds the sword, lets it go.
            Play.Run(20, "0:press:1:RightBumper:5");
            Assert.Empty(sword.Owners);
            Assert.Equal(ItemType.Fist, character.ItemRight.MyItemType);
            // After the drop each hand has its own fist, unlike the shared two-handed sword.
            Assert.NotSame(character.ItemLeft, character.ItemRight);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void APickedUpLightSaberGrowsItsBladeThenTurnsItsColliderOn()
        {
            var character = Join();
            Play.Run(11, "0:item:1:LightSaber", "0:press:1:RightBumper:10");
            var saber = Object.FindObjectOfType<LightSaberWeaponViewRefMB>();
            var depths = new System.Collections.Generic.List<float>();
            // One frame at a time for 60 frames, the blade's z scale is recorded so that its
            // growth can be checked between frames and not only at the end.
            for (int i = 0; i < 60; i++)
            {
                HostGame.Run(1);
                depths.Add(saber.BladeContainer.localScale.z);
            }
            Assert.Same(saber.gameObject, character.ItemRight.MyGameObject);
            Assert.DoesNotContain(depths, float.IsNaN);
            // A value strictly between 0.2 and 0.8 shows the blade grew over several frames
            // instead of jumping to full size.
            Assert.Contains(depths, d => d > 0.2f && d < 0.8f);
            Assert.Equal(1f, depths.Last());
            Assert.True(saber.BladeCollider.enabled);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ZoneLaysOutWeaponPacksAndAPlacedWeaponSetsItselfUp()
        {
            Join();
            // Packs are found by name among every Transform in the scene.
            var packs = Object.FindObjectsOfType<Transform>().Where(t => t.name == "WeaponPack").ToList();
            Assert.Equal(3, packs.Count);
            var kinds = new[] { ItemType.Dagger, ItemType.ShortSword, ItemType.Hammer, ItemType.Axe, ItemType.Shield, ItemType.ChainBall };
            // Each pack holds the six kinds in exactly this child order.
            Assert.All(packs, pack => Assert.Equal(kinds, pack.GetComponentsInChildren<WeaponViewRefMB>().Select(w => w.ItemType)));
            Assert.Equal(new Vector3(-4f, 2f, 14f), packs[0].GetChild(0).position);

            var placed = Object.Instantiate(ResourceDumpMB.Instance.WeaponResources.AxePrefab);
            Play.Run(1);
            // A placed prefab renames itself within one frame.
            Assert.StartsWith("Axe_", placed.name);
            // A reset clears every weapon made, the packs' and the placed one, and the zone lays out new packs.
            var old = packs[0].GetChild(0).gameObject;
            // The reset handler takes UniRx's Unit as its event payload.
            GameManager.Instance.HandleResetRequest(Unit.Default);
            Play.Run(300);
            // Unity's == treats destroyed objects as null, which is how removal by the reset is
            // detected.
            Assert.True(old == null && placed == null);
            Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "WeaponPack"));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void HeldDrumSoundsEachHandsPitchAndTheLeverSlidesItsDoor()
        {
            var character = Join();
            // The host's drum sounds between 0.8 and 1.2 pitch.
            Play.Run(40, "0:item:1:Drum", "0:press:1:RightBumper:10");
            var drum = Object.FindObjectOfType<DrumViewRefMB>();
            Assert.Equal(ItemType.Drum, character.ItemRight.MyItemType);
            Play.Run(5, "0:press:1:RightTrigger:3");
            // The last argument compares to 3 decimal places. The right hand's hit gives the low
            // end, 0.8, and the left hand's the high end, 1.2.
            Assert.Equal(0.8f, drum.DrumHit.pitch, 3);
            Play.Run(5, "0:press:1:LeftTrigger:3");
            Assert.Equal(1.2f, drum.DrumHit.pitch, 3);

            // The host's lever opens a door 3 up.
            Play.Run(2, "0:item:1:Lever");
            var door = Object.FindObjectOfType<TestSlidingDoor>();
            // A pull of 25 slides the door up 3, and a pull of -30 brings it back to 0.
            Play.Run(2, "0:pull:25");
            Assert.Equal(3f, door.transform.localPosition.y);
            Play.Run(2, "0:pull:-30");
            Assert.Equal(0f, door.transform.localPosition.y);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TouchedHelmetIsWornAndASecondOneTakesItsPlace()
        {
            var character = Join();
            Play.Run(1, "0:item:1:ArmourHead");
            var first = Play.View(character).GetComponentInChildren<HelmetModel>();
            // A worn helmet is kinematic, so it follows the head rather than the physics engine.
            Assert.True(first.GetComponent<Rigidbody>().isKinematic);

            Play.Run(1, "0:item:1:ArmourHead");
            // The second touch swaps helmets. The first is unparented and made dynamic again, so
            // it falls free.
            Assert.NotSame(first, Play.View(character).GetComponentInChildren<HelmetModel>());
            Assert.Null(first.transform.parent);
            Assert.False(first.GetComponent<Rigidbody>().isKinematic);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void SportsballHandsEachSpawnedCharacterAHammer()
        {
            var character = Join(level: SwordyLevels.ForrestSportsball);
            // The hammer is there as soon as the character spawns, with no pickup event.
            Assert.Equal(ItemType.Hammer, character.ItemRight.MyItemType);
            Assert.Same(character.ItemRight, character.ItemLeft);
            Assert.Empty(Exceptions);
        }
    }
}
