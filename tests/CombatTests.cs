/*
 * Drives the whole game through the host's scripted frames to check combat. Each test starts a
 * level, sets private settings, joins pads and runs event strings ("frame:kind:args") through
 * Play.Run. It then reads health, statistics, joints, pooled effects and fire state, and finally
 * checks that the game logged no exceptions. Two helpers set up the fights: JoinTwo gives two
 * players on the arena, and Strike turns one scripted blow into the health it cost.
 */
using UniRx;
using System.Linq;
using Object = UnityEngine.Object;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests : GameTest
    {
        /// <summary>
        /// Starts the arena, writes the armour and dev console fields after the level starts and
        /// before the pads join, then joins two pads and returns players 0 and 1 (pads 1 and 2 in
        /// the event strings).
        /// </summary>
        static (IPlayerController, IPlayerController) JoinTwo(bool armour = false, bool devConsole = false)
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Play.Settings, "_armour", armour);
            Placeholders.Set(Play.Settings, "_devConsole", devConsole);
            Play.JoinPads(2);
            return (Play.Player(0), Play.Player(1));
        }

        /// <summary>
        /// The health the blow ("A:B:PART:SPEED", the host's hit event) takes from the struck player.
        /// </summary>
        static float Strike(IPlayerController struck, string blow)
        {
            // The statistics object is read once, so the difference is taken on the same object
            // across the two frames; a health of 100 falling to 70 returns 30.
            var statistics = struck.Character.Statistics;
            float health = statistics.Health;
            Play.Run(2, "0:hit:" + blow);
            return health - statistics.Health;
        }

        [Fact]
        public void SwungSwordWoundsByHitSpeedBodyLocationAndArmour()
        {
            // Armour is on, so the struck player wears the cuirass that the torso blows below rely
            // on.
            var (a, b) = JoinTwo(armour: true);
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero);
            a.Character.GiveItem(sword);
            // The right trigger and the right stick held right for 20 frames pull the sword's
            // spring target more than 2 units along +x from the sword.
            Play.Run(20, "0:press:1:RightTrigger:20", "0:stick:1:RightStickRight:1:20");
            var target = sword.MyGameObject.GetComponent<SpringJoint>().connectedBody.position - sword.MyTransform.position;
            Assert.True(target.x > 2f);

            // A head blow at speed 10 gives the base wound the other blows are measured against.
            float head = Strike(b, "1:2:Head:10");
            Assert.True(head > 0f);
            // Doubling the hit speed from 10 to 20 quadruples the wound, compared to three
            // decimals: a base of 5 would give 20.
            Assert.Equal(4f * head, Strike(b, "1:2:Head:20"), 3);
            // The cuirass takes torso hits whole until they break it; then the torso counts half
            // as much as the head.
            Assert.Equal(0f, Strike(b, "1:2:Torso:40"));
            // The second equal blow also costs no health.
            Assert.Equal(0f, Strike(b, "1:2:Torso:40"));
            Assert.Equal(head / 2f, Strike(b, "1:2:Torso:10"), 3);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void KilledCharacterBleedsLeavesACorpseAndRespawnsUntilOutOfLives()
        {
            var (a, b) = JoinTwo();
            // Without a given item the character holds a fist in the right hand.
            Assert.Equal(ItemType.Fist, a.Character.ItemRight.MyItemType);
            var body = b.Character.MyGameObject;
            // A torso blow at speed 80 kills outright.
            Strike(b, "1:2:Torso:80");

            // Passes whether the character is already gone or only dead.
            Assert.False(b.Character != null && b.Character.Statistics.Alive);
            Assert.Equal(GameConfig.CorpseTag, body.tag);
            Assert.True(GameObject.Find("Splatters_Active").transform.childCount > 0);
            Assert.NotNull(b.Soul);
            // The body comes to rest: its corpse is baked and leaves a pool of blood.
            Play.Run(70);
            // Zeroing the body's velocity lets it count as at rest two frames later, when the
            // corpse and its pool appear.
            body.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Play.Run(2);
            Assert.NotNull(Object.FindObjectOfType<CorpseController>());
            Assert.True(GameObject.Find("Puddles_Active").transform.childCount > 0);
            // After 300 more frames the player has a living character again.
            Play.Run(300);
            Assert.True(b.Character.Statistics.Alive);

            int lives = b.Statistics.Lives;
            // The loop kills lives + 1 times with 250 frames for each respawn; with 2 lives, three
            // kills leave no character.
            for (int i = 0; i <= lives; i++)
            {
                Play.Run(250, "0:hit:1:2:Torso:80");
            }
            Assert.Null(b.Character);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void KillerTakesTheSpilledCoinAndTheCrownAndKillCredit()
        {
            var (a, b) = JoinTwo();
            Strike(b, "1:2:Torso:80");
            var coin = Object.FindObjectOfType<GoldCoinViewRef>();
            // Scripts pad 1 picking up the spilled coin.
            Play.Run(2, "0:coin:1");

            // Compares with == rather than Assert.Null, because Unity's equality reports a
            // destroyed object as null.
            Assert.True(coin == null);
            Assert.Equal(1, a.Statistics.CoinTotal);
            var crown = Object.FindObjectOfType<CrownModel>();
            // The crown sits under the killer's character view.
            Assert.Same(a.Character.MyGameObject, crown.GetComponentInParent<CharacterViewRef>().gameObject);
            Assert.Equal(1, a.Statistics.KillTotal);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void InAMostKillsMatchTheFeatherCreditsTheKillOnce()
        {
            var (a, b) = JoinTwo();
            // Switched to most kills after the players join.
            Locator.GameState.DeathmatchType = DeathmatchType.MostKills;
            Strike(b, "1:2:Torso:80");
            // Right after the blow no kill is credited yet; 240 frames later it counts exactly
            // once.
            Assert.Equal(0, a.Statistics.KillTotal);
            Play.Run(240);
            Assert.Equal(1, a.Statistics.KillTotal);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void StabbingPointBitesIntoFleshAndTheBladeCutsUntilItLeavesTheBody()
        {
            var (a, b) = JoinTwo();
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero);
            a.Character.GiveItem(sword);
            Play.Run(20);
            // The first edge collider's up axis is the direction the sword is slid along the wound
            // below.
            var edge = sword.MyGameObject.GetComponent<WeaponColliderManagerMB>().EdgeColliders[0].transform;
            var arm = Play.View(b.Character).LocationViewRef.RUpperArmParent;
            // A thrust at 3 m/s is too slow to wound; at 4 m/s the point bites.
            Play.Run(1, "0:hit:1:2:ArmRightUpper:3:Point");
            Assert.Null(sword.MyGameObject.GetComponent<ConfigurableJoint>());
            Play.Run(1, "0:hit:1:2:ArmRightUpper:4:Point");
            Assert.NotNull(sword.MyGameObject.GetComponent<ConfigurableJoint>());

            // Held in the body, the blade cuts only as it moves along the wound.
            var statistics = b.Character.Statistics;
            float health = statistics.Health;
            // Three frames with the sword still cost no health.
            Play.Run(3);
            Assert.Equal(health, statistics.Health);
            // Moves the blade 1.2 units along the edge so that it cuts.
            sword.MyTransform.position += edge.up * 1.2f;
            Play.Run(3);
            Assert.True(statistics.Health < health - 100f);
            Assert.True(statistics.Alive);

            // The blade's trigger leaves the body's volume: the cut ends.
            var volume = arm.Find("Col_CleaveExitVolume");
            var blade = sword.MyGameObject.GetComponent<CleaveController>().CleaveTrigger.GetComponent<Collider>();
            // Sends the enter and exit messages straight to the arm's exit volume, and a frame
            // later the joint is gone.
            volume.SendMessage("OnTriggerEnter", blade);
            volume.SendMessage("OnTriggerExit", blade);
            Play.Run(1);
            Assert.Null(sword.MyGameObject.GetComponent<ConfigurableJoint>());
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WoundDripsBloodThatPoolsWhereItFallsAndTheResetClearsAllBlood()
        {
            var (a, b) = JoinTwo();
            // A torso blow at speed 8 wounds without killing, leaving one live drip emitter.
            Strike(b, "1:2:Torso:8");
            Assert.True(b.Character.Statistics.Alive);
            Assert.True(GameObject.Find("Splatters_Active").transform.childCount > 0);

            // A drop of the wounded body's drips lands on the floor.
            var drips = GameObject.Find("Drips_Active").GetComponentsInChildren<ParticleSystem>()
                .Single(p => p.IsAlive(false));
            var floor = new GameObject("Floor");
            // A drop hitting at (1, 0, 2) with an upward normal leaves its puddle 0.01 above the
            // hit point, at (1, 0.01, 2).
            drips.Collide(floor, new ParticleCollisionEvent { intersection = new Vector3(1f, 0f, 2f), normal = Vector3.up });
            var puddles = GameObject.Find("DripPuddles_Active").transform;
            Assert.Equal(1, puddles.childCount);
            Assert.Equal(new Vector3(1f, 0.01f, 2f), puddles.GetChild(0).position);

            // The rematch reset and 50 frames empty the puddle and splatter pools.
            GameManager.Instance.RematchResetLevel();
            Play.Run(50);
            Assert.Equal(0, puddles.childCount);
            Assert.Equal(0, GameObject.Find("Splatters_Active").transform.childCount);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TheResetClearsTheBloodOfSeveralWoundsAndDrops()
        {
            var (a, b) = JoinTwo();
            Strike(b, "1:2:Torso:8");
            Strike(b, "1:2:Head:8");
            var drips = GameObject.Find("Drips_Active").GetComponentsInChildren<ParticleSystem>().First(p => p.IsAlive(false));
            var floor = new GameObject("Floor");
            // Three drops at x = 0, 1 and 2 leave three puddles.
            for (int i = 0; i < 3; i++)
            {
                drips.Collide(floor, new ParticleCollisionEvent { intersection = new Vector3(i, 0f, 2f), normal = Vector3.up });
            }
            Assert.Equal(3, GameObject.Find("DripPuddles_Active").transform.childCount);

            GameManager.Instance.RematchResetLevel();
            Play.Run(50);
            // All four blood pools are empty after the reset.
            Assert.All(new[] { "DripPuddles_Active", "Splatters_Active", "Splashes_Active", "Drips_Active" },
                name => Assert.Equal(0, GameObject.Find(name).transform.childCount));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void KillsHeatTheKillersSwordTillItBurnsSettingWhatItHitsAlightUntilElementsAreTurnedOff()
        {
            var (a, b) = JoinTwo(devConsole: true);
            // Nine lives keep the victim respawning through the whole streak.
            b.Statistics.SetLives(9);
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero);
            a.Character.GiveItem(sword);
            Play.Run(20);
            var heat = sword.MaterialState;
            Strike(b, "1:2:Torso:80");
            // One kill already heats and fuels the sword without lighting it.
            Assert.True(heat.Temperature > 0f && heat.Fuel > 0f);
            // The third kill of the streak takes the sword past the ignition heat.
            for (int kill = 2; kill <= 3; kill++)
            {
                // The 300 frames let the victim respawn before the next kill.
                Play.Run(300);
                Assert.False(heat.OnFire);
                Strike(b, "1:2:Torso:80");
            }
            Assert.True(heat.OnFire);

            // The burning sword's light cut sets its victim alight, who burns on.
            Play.Run(300);
            var statistics = b.Character.Statistics;
            float health = statistics.Health;
            // A light cut at speed 4 on the upper arm; after 60 frames health is down by more than
            // the cut plus 4, the rest from burning.
            float cut = Strike(b, "1:2:ArmRightUpper:4");
            Play.Run(60);
            Assert.True(statistics.Health < health - cut - 4f);

            // With elemental weapons turned off in the settings the sword's fire goes out.
            Play.Run(2, "0:setting:ElementalWeaponsEnabled:false");
            Assert.False(heat.OnFire);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TheHighestKillStreakBuildsTheStormUntilItsKillerDies()
        {
            var (a, b) = JoinTwo();
            b.Statistics.SetLives(9);
            // -1 is never a valid rain value, so the later checks fail if the subscription never
            // fires.
            float rain = -1f;
            WeatherController.Instance.WhenRainValueSet.Subscribe(x => rain = x);
            var level = GameManager.Instance.MyLevelManager.Current;

            // Each kill of a streak is a sixth of the storm; the rain follows.
            Strike(b, "1:2:Torso:80");
            // One kill gives 1/6 and two give 2/6, compared to four decimals.
            Assert.Equal(1f / 6f, level.LevelProgress, 4);
            Play.Run(300);
            Strike(b, "1:2:Torso:80");
            Assert.Equal(2f / 6f, level.LevelProgress, 4);
            Assert.Equal(level.LevelProgress, rain, 4);

            // The killer's death ends that streak: the storm falls back to the new killer's one kill.
            Play.Run(300);
            // The reversed order means pad 2 now kills pad 1.
            Strike(a, "2:1:Torso:80");
            Assert.Equal(1f / 6f, level.LevelProgress, 4);
            Assert.Equal(level.LevelProgress, rain, 4);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ShieldHeldWhereItsHolderFacesTakesTheBlowInsteadOfTheBody()
        {
            var (a, b) = JoinTwo();
            var shield = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Shield, Vector3.zero);
            b.Character.GiveItem(shield);
            var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero);
            a.Character.GiveItem(sword);
            Play.Run(20);
            // With no stick the shield is drawn to where its holder faces.
            var holder = b.Character.MyTransform;
            var target = shield.MyGameObject.GetComponent<SpringJoint>().connectedBody.position - holder.position;
            // A dot product above 0.9 puts the flat target within about 26 degrees of where the
            // holder faces.
            Assert.True(Vector3.Dot(new Vector3(target.x, 0f, target.z).normalized, holder.forward) > 0.9f);

            float health = b.Character.Statistics.Health;
            bool blocked = false;
            // The flag proves the shield itself received the blow, while the unchanged health
            // shows the body took none.
            shield.WhenDamageReceived.Subscribe(x => blocked = true);
            Play.Run(2, "0:hit:1:2:Shield:20");
            Assert.True(blocked);
            Assert.Equal(health, b.Character.Statistics.Health);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WeaponStruckOnWoodPlaysTheWoodsParticleWhereItHit()
        {
            Play.Join(SwordyLevels.TestLevel);
            // The sword is given on frame 0 and strikes the wall at speed 20 on frame 1.
            Play.Run(2, "0:item:1:Sword", "1:hit:1:House:Wall:20");
            var particle = ResourceDumpMB.Instance.MaterialTools.WoodParticles;
            Assert.True(particle.isPlaying);
            Assert.Equal(GameObject.Find("Wall").transform.position, particle.transform.position);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void SwordsEdgeBitesIntoAWallWithNoBodyAndComesFree()
        {
            Play.Join(SwordyLevels.TestLevel);
            var wall = GameObject.Find("Wall");
            // Adds to the wall the receiver and trigger volume that a bite needs, with no body
            // inside.
            wall.AddComponent<CleaveReceiver>().Volume = wall.AddComponent<TriggerController>();
            Play.Run(20, "0:item:1:Sword", "0:press:1:RightBumper:10");
            var sword = Play.Player(0).Character.ItemRight;
            // An edge blow at speed 20 makes the sword bite, adding the joint.
            Play.Run(1, "0:hit:1:House:Wall:20:Edge");
            Assert.NotNull(sword.MyGameObject.GetComponent<ConfigurableJoint>());
            // With no body in the wall to follow, the cut ends.
            Play.Run(3);
            Assert.Null(sword.MyGameObject.GetComponent<ConfigurableJoint>());
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void AWeaponMadeAfterARestartFollowsElementalWeaponsOffAndTheDebugMarkers()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Play.Settings, "_devConsole", true);
            Placeholders.Set(Play.Settings, "_weaponDebugDamage", true);
            Placeholders.Set(Play.Settings, "_weaponDebugSlide", true);
            // Scheduled relative to the join: elemental weapons go off at 300, Start pauses at
            // 310, and Restart is clicked at 330.
            Play.JoinPads(1, events: new[] { "300:setting:ElementalWeaponsEnabled:false", "310:press:1:Start", "330:click:Restart" });
            Play.Run(300, "10:press:1:Action1");
            // The fist of the character made after the restart, heated and fuelled as a kill streak would.
            var fist = Play.Player(0).Character.ItemRight;
            // With both debug settings on, the restarted fist carries two debug marker children.
            Assert.Equal(2, fist.MyTransform.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith(ResourceDumpMB.Instance.DebugVisualPrefab.name)));
            // Adding the minimum fuel per kill and setting the maximum temperature would light it
            // if elements were on; two frames later it is still not burning.
            fist.MaterialState.AddFuel(Locator.Settings.FuelPerKillMin);
            fist.MaterialState.SetTemp(Locator.Settings.TempMax);
            Play.Run(2);
            Assert.False(fist.MaterialState.OnFire);
            Assert.Empty(Exceptions);
        }
    }
}
