using UnityEngine;

namespace Host
{
    /// <summary>
    /// The level-specific scene objects the level classes find in their scenes, as blank placeholders:
    /// the overworld map's flags and mode changer, the sportsball goals, ball and team triggers, the
    /// keep's flag, bases and torches, the test level's lever and hazards, and the video scenes'
    /// way back.
    /// </summary>
    public static class LevelParts
    {
        public static void Build(GameObject root, BaseLevelViewRefMB view)
        {
            foreach (var platform in root.GetComponentsInChildren<SpawnPlatformView>(true))
            {
                PlatformLights(platform.Lights);
            }
            if (view is MapLevelViewRefMB)
            {
                Map(root, view);
            }
            if (view is SportsballLevelViewRefMB)
            {
                Sportsball(root, (SportsballLevelViewRefMB)view);
            }
            if (view is CaptureTheFlagLevelViewRefMB)
            {
                Keep(root, (CaptureTheFlagLevelViewRefMB)view);
            }
            if (view is TestLevelViewRefMB)
            {
                Test(root, view);
            }
        }

        /// <summary>
        /// The test level: its lever (an item that sets itself up), and one of each hazard and
        /// prop no level's code names: a fire place, a breakable, the padlock gate (two hinged
        /// doors held shut by the padlock's springs; doors and padlock take hits) and a house whose
        /// roof hides while a character is under it and whose wooden wall (Wall) a weapon can strike.
        /// </summary>
        static void Test(GameObject root, BaseLevelViewRefMB view)
        {
            var lever = Placeholders.Child(root.transform, "Lever");
            Prefabs.Item(lever, ItemType.Lever, typeof(InputProducerViewRefMB));
            Placeholders.Set(view, "_leverViewRef", lever.GetComponent<UsableItemViewRefMB>());

            Trigger(root, "FirePlace", new Vector3(-20f, 0f, 0f)).gameObject.AddComponent<FirePlace>();
            var breakable = Breakable(root.transform, "Breakable");
            breakable.transform.position = new Vector3(20f, 0f, 0f);
            breakable.AddComponent<BreakableController>();

            var gate = Placeholders.Child(root.transform, "PadlockGate");
            gate.transform.position = new Vector3(20f, 0f, 10f);
            gate.SetActive(false);
            var left = Breakable(gate.transform, "DoorLeft");
            var right = Breakable(gate.transform, "DoorRight");
            var padlock = Breakable(gate.transform, "Padlock");
            padlock.AddComponent<SpringJoint>().connectedBody = left.GetComponent<Rigidbody>();
            padlock.AddComponent<SpringJoint>().connectedBody = right.GetComponent<Rigidbody>();
            var gateView = gate.AddComponent<PadlockGateViewMB>();
            Placeholders.Set(gateView, "_doorHingeLeft", left.AddComponent<HingeJoint>());
            Placeholders.Set(gateView, "_doorHingeRight", right.AddComponent<HingeJoint>());
            Placeholders.Set(gateView, "_rigidbodyDoorLeft", left.GetComponent<Rigidbody>());
            Placeholders.Set(gateView, "_rigidbodyDoorRight", right.GetComponent<Rigidbody>());
            Placeholders.Set(gateView, "_damageReceiverDoorLeft", left.GetComponent<DamageReceiver>());
            Placeholders.Set(gateView, "_damageReceiverDoorRight", right.GetComponent<DamageReceiver>());
            Placeholders.Set(gateView, "_damageReceiverPadlock", padlock.GetComponent<DamageReceiver>());
            gate.SetActive(true);

            var house = Placeholders.Child(root.transform, "House");
            house.SetActive(false);
            var roof = Trigger(house, "Roof", new Vector3(0f, 0f, 20f));
            var hide = house.AddComponent<HideRoofCharacterTrigger>();
            Placeholders.Set(hide, "_trigger", roof);
            Placeholders.Set(hide, "_roof", Placeholders.Child(roof.transform, "RoofTiles", typeof(MeshRenderer)));
            var wall = Placeholders.Child(house.transform, "Wall", typeof(BoxCollider));
            wall.layer = LayerMask.NameToLayer("Environment");
            wall.GetComponent<BoxCollider>().material = new PhysicMaterial { name = "Wood" };
            wall.transform.position = new Vector3(5f, 1f, 20f);
            house.SetActive(true);
        }

        /// <summary>
        /// A body on the Breakable layer that takes hits.
        /// </summary>
        static GameObject Breakable(Transform parent, string name)
        {
            var go = Placeholders.Child(parent, name, typeof(Rigidbody), typeof(BoxCollider), typeof(DamageReceiver));
            go.layer = GameConfig.BreakableLayer;
            return go;
        }

        /// <summary>
        /// The keep: the flag (a stick with its cloth, shaft meshes and the trigger volume the bases
        /// see, tagged "Flag") on its spawn base, the delivery base across the keep, the two central
        /// torches, and a progress banner with its rope and torch for each side. The attackers score
        /// in 20 s of holding the delivery base, the defenders in 90 s of keeping the flag from it.
        /// </summary>
        static void Keep(GameObject root, CaptureTheFlagLevelViewRefMB view)
        {
            view.FlagSpawnRef = FlagBase(root, "FlagSpawn", new Vector3(0f, 0f, -15f));
            view.FlagSpawnRef.FlagSpawnPoint = true;
            view.FlagDeliveryRef = FlagBase(root, "FlagDelivery", new Vector3(0f, 0f, 15f));
            view.FlagDeliveryRef.FlagDeliveryPoint = true;

            var flagGo = Placeholders.Child(root.transform, "Flag");
            flagGo.transform.position = view.FlagSpawnRef.FlagHolderRef.position;
            flagGo.AddComponent<Rigidbody>();
            view.FlagWeaponRef = Placeholders.Add<WeaponViewRefMB>(flagGo);
            Placeholders.Set(view.FlagWeaponRef, "_itemType", ItemType.Stick);
            CombatPrefabs.Weapon(flagGo, ItemType.Stick);
            var flag = flagGo.AddComponent<FlagController>();
            flag.Cloth = Placeholders.Child(flagGo.transform, "Cloth");
            flag.Cloth.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null) };
            flag.Upper = Placeholders.Child(flagGo.transform, "Upper", typeof(Rigidbody)).transform;
            flag.UpperLocator = Placeholders.Child(flagGo.transform, "UpperLocator").transform;
            flag.BaseLocator = Placeholders.Child(flagGo.transform, "BaseLocator").transform;
            flag.ShaftRenderer = Placeholders.Child(flagGo.transform, "Shaft").AddComponent<MeshRenderer>();
            flag.ShaftBaseRenderer = Placeholders.Child(flagGo.transform, "ShaftBase").AddComponent<MeshRenderer>();
            flag.ShaftUpperRenderer = Placeholders.Child(flagGo.transform, "ShaftUpper").AddComponent<MeshRenderer>();
            var io = Placeholders.Child(flagGo.transform, "IO");
            io.tag = GameConfig.FlagTag;
            io.AddComponent<BoxCollider>().isTrigger = true;
            flag.IO = io.AddComponent<FlagIO>();
            Placeholders.Fill(flag);
            view.FlagRef = flag;

            view.CentralColorTorchesRef = new[] { Torch(root, "TorchCentralLeft"), Torch(root, "TorchCentralRight") };
            view.ProgressAttackingRef = Banner(root, "ProgressAttacking", new Vector3(-5f, 0f, 0f));
            view.ProgressDefendingRef = Banner(root, "ProgressDefending", new Vector3(5f, 0f, 0f));
            view.WinTimeAttackingRef = 20f;
            view.WinTimeDefendingRef = 90f;
        }

        static FlagBaseControllerMB FlagBase(GameObject root, string name, Vector3 position)
        {
            var trigger = Trigger(root, name, position);
            var flagBase = trigger.gameObject.AddComponent<FlagBaseControllerMB>();
            flagBase.TriggerRef = trigger;
            flagBase.FlagHolderRef = Placeholders.Child(trigger.transform, "FlagHolder").transform;
            flagBase.FlagHolderRef.localPosition = Vector3.up;
            return flagBase;
        }

        /// <summary>
        /// A torch: its flame, its light, and embers whose material it recolours.
        /// </summary>
        static TorchColour Torch(GameObject root, string name)
        {
            var go = Placeholders.Child(root.transform, name);
            var torch = go.AddComponent<TorchColour>();
            torch.FlameParticle = Placeholders.Child(go.transform, "Flame", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            torch.Light = Placeholders.Child(go.transform, "Light").AddComponent<Light>();
            torch.Embers = Placeholders.Child(go.transform, "Embers").AddComponent<MeshRenderer>();
            torch.Embers.sharedMaterial = new Material((Shader)null);
            return torch;
        }

        /// <summary>
        /// A progress banner that climbs its rope from Start to End, lighting its torch as it rises.
        /// </summary>
        static ProgressBannerMB Banner(GameObject root, string name, Vector3 position)
        {
            var go = Placeholders.Child(root.transform, name);
            go.transform.position = position;
            var banner = go.AddComponent<ProgressBannerMB>();
            banner.Start = Placeholders.Child(go.transform, "Start").transform;
            banner.End = Placeholders.Child(go.transform, "End").transform;
            banner.End.localPosition = Vector3.up * 5f;
            banner.ProgressObject = Placeholders.Child(go.transform, "Banner").transform;
            banner.RopeRenderers = new Renderer[] { Placeholders.Child(go.transform, "Rope").AddComponent<MeshRenderer>() };
            banner.Torch = Torch(go, "Torch");
            return banner;
        }

        /// <summary>
        /// The sportsball pitch: a goal at each end (its trigger beside it, the goal line along its
        /// local X), the ball tagged "Ball", hidden until the match starts, and a team trigger on each
        /// half.
        /// </summary>
        static void Sportsball(GameObject root, SportsballLevelViewRefMB view)
        {
            view.GoalLeftRef = Goal(root, "GoalLeft", new Vector3(-15f, 0f, 0f));
            view.GoalRightRef = Goal(root, "GoalRight", new Vector3(15f, 0f, 0f));

            var ball = Placeholders.Child(root.transform, "Ball");
            ball.tag = GameConfig.BallTag;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<BoxCollider>();
            ball.SetActive(false);
            view.BallRef = ball.transform;

            view.TeamTriggerLeftRef = Trigger(root, "TeamTriggerLeft", new Vector3(-8f, 0f, 0f));
            view.TeamTriggerRightRef = Trigger(root, "TeamTriggerRight", new Vector3(8f, 0f, 0f));
        }

        /// <summary>
        /// A goal: its trigger volume lies in the goal, past the goal line.
        /// </summary>
        static SportsballGoalControllerMB Goal(GameObject root, string name, Vector3 position)
        {
            var go = Trigger(root, name, position).gameObject;
            go.GetComponent<BoxCollider>().center = new Vector3(Mathf.Sign(position.x) * 2f, 0f, 0f);
            return go.AddComponent<SportsballGoalControllerMB>();
        }

        static TriggerController Trigger(GameObject root, string name, Vector3 position)
        {
            var go = Placeholders.Child(root.transform, name);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().isTrigger = true;
            return go.AddComponent<TriggerController>();
        }

        /// <summary>
        /// A spawn platform's three rings of lights (lives on the inner ring, kills on the outer two),
        /// twelve lights each, round the platform.
        /// </summary>
        static void PlatformLights(SpawnPlatformPointLights lights)
        {
            lights.LightsInner = Ring(lights.transform, "Inner", 1f);
            lights.LightsMiddle = Ring(lights.transform, "Middle", 1.5f);
            lights.LightsOuter = Ring(lights.transform, "Outer", 2f);
        }

        static EmissionColorAnimator[] Ring(Transform parent, string name, float radius)
        {
            var ring = new EmissionColorAnimator[12];
            for (int i = 0; i < ring.Length; i++)
            {
                var light = Placeholders.Child(parent, name + i);
                light.transform.localPosition = Quaternion.Euler(0f, i * 30f, 0f) * Vector3.forward * radius;
                ring[i] = Placeholders.Add<EmissionColorAnimator>(light);
            }
            return ring;
        }

        /// <summary>
        /// A video scene: any key or button goes back to the game (OnInputGoToScene).
        /// </summary>
        public static void Video(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<OnInputGoToScene>().SceneName = BaseScenes.Base.ToString();
        }

        /// <summary>
        /// The map's flags, linked by compass direction as on the painted map: the camp to the west of
        /// the octopus arena, White Peak to its north-east, Desert Ruin east of White Peak and the
        /// Ludus training ground to the south.
        /// </summary>
        static void Map(GameObject root, BaseLevelViewRefMB view)
        {
            var mapView = Placeholders.Child(root.transform, "MapView").AddComponent<MapView>();
            Placeholders.Set(mapView, "_dofTarget", new GameObject("DofTarget").transform);

            var camp = Flag(mapView, SwordyLevels.ForrestCamp, new Vector3(-10f, 0f, 0f));
            var octopus = Flag(mapView, SwordyLevels.OctopusArena, Vector3.zero);
            var whitePeak = Flag(mapView, SwordyLevels.WhitePeakArena, new Vector3(10f, 0f, 10f));
            var desertRuin = Flag(mapView, SwordyLevels.DesertRuinArena, new Vector3(20f, 0f, 10f));
            var ludusHorde = Flag(mapView, SwordyLevels.LudusHorde, new Vector3(0f, 0f, -10f));
            Link(camp, "_selectOnEast", octopus, "_selectOnWest");
            Link(octopus, "_selectOnNorthEast", whitePeak, "_selectOnSouthWest");
            Link(whitePeak, "_selectOnEast", desertRuin, "_selectOnWest");
            Link(octopus, "_selectOnSouth", ludusHorde, "_selectOnNorth");

            Placeholders.Set(mapView, "_locationForrestCamp", camp);
            Placeholders.Set(mapView, "_locationOctopusArena", octopus);
            Placeholders.Set(mapView, "_locationWhitePeakArena", whitePeak);
            Placeholders.Set(mapView, "_locationDesertRuin", desertRuin);
            Placeholders.Set(mapView, "_locationLudusHorde", ludusHorde);
            Placeholders.Set(mapView, "_locationGuardiansArena", Flag(mapView, SwordyLevels.GuardiansArena, new Vector3(-10f, 0f, 10f)));
            Placeholders.Set(mapView, "_locationKeepArena", Flag(mapView, SwordyLevels.KeepArena, new Vector3(-20f, 0f, 10f)));
            Placeholders.Set(mapView, "_locationForrestSportsBall", Flag(mapView, SwordyLevels.ForrestSportsball, new Vector3(-10f, 0f, -10f)));
            Placeholders.Fill(mapView);

            var modeChanger = Placeholders.Child(root.transform, "GameModeChanger").AddComponent<GameModeChanger>();
            Placeholders.Set(modeChanger, "_mapView", mapView);
            Placeholders.Set(view, "_mapView", mapView);
            Placeholders.Set(view, "_gameModeChanger", modeChanger);
        }

        static MapLocation Flag(MapView mapView, SwordyLevels level, Vector3 position)
        {
            var go = Placeholders.Child(mapView.transform, "Flag" + level);
            go.transform.position = position;
            var flag = go.AddComponent<MapLocation>();
            Placeholders.Set(flag, "_mapView", mapView);
            Placeholders.Set(flag, "_myLevel", level);
            Placeholders.Set(flag, "_selectionVisual", Placeholders.Child(go.transform, "Selection").AddComponent<MeshRenderer>());
            Placeholders.Set(flag, "_poleVisual", Placeholders.Child(go.transform, "Pole").AddComponent<MeshRenderer>());
            return flag;
        }

        static void Link(MapLocation a, string aToB, MapLocation b, string bToA)
        {
            Placeholders.Set(a, aToB, b);
            Placeholders.Set(b, bToA, a);
        }
    }
}
