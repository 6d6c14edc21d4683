/*
 * Each test starts a real level through HostGame and drives it frame by frame, then reads private
 * fields with Play.Field to check tutorial hints, weather values, camera placement, music events,
 * GIF frames, downloads and stat counters. Tests that touch the network or the disk start a local
 * server and delete the folders they create in a finally block. Shared recorders such as
 * EventManager.Posted and Analytics.SentEvents are cleared first, so later checks see only this
 * test's events.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Assets.Components.System.Menu;
using Fabric;
using Host;
using ImageHost;
using Steamworks;
using UniRx;
using UnityEngine;
using UpdateServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tutorials, weather, camera modes, music, GIF recording and upload, the update check, Steam stats
    /// and analytics, run from the start as the host runs them.
    /// </summary>
    public class PresentationTests : GameTest
    {
        [Fact]
        public void EachPlayerGetsAStickHintAfterIdlingThatTheStickHides()
        {
            // With first set to 10, the pads are plugged at frames 10 and 30 and press A at 20 and
            // 40; the 240 extra frames are idle time for the hints to appear.
            Play.Start(SwordyLevels.OctopusArena, 2, first: 10);
            HostGame.Run(240);

            var bubbles = UnityEngine.Object.FindObjectsOfType<MenuBubbleVisual3DMB>();
            Assert.Equal(2, bubbles.Length);
            // One bubble per player, each showing the left-stick icon with its outer shape scaled
            // above 1.
            Assert.All(bubbles, b => Assert.True(b.LeftStick.activeSelf && b.OuterIcosa.transform.localScale.x > 1f));
            // The bubbles hang under the main camera's CameraView.
            Assert.Equal(CameraView(), bubbles[0].transform.parent.GetComponentInParent<CameraView>());

            // Only pad 1 moves its stick, so only player 0's hint should hide.
            Play.Run(60, "0:stick:1:LeftStickRight:0.8:30");
            // Walks the private chain from the player's Tutorial to its _view and then to _visual
            // to find player 0's own bubble among the two.
            var hint = Play.Field<ICharacterTutorialView>(Play.Field<IPlayerTutorial>(Play.Player(0), "Tutorial"), "_view");
            var own = (MenuBubbleVisual3DMB)Play.Field<IMenuBubbleVisual>(hint, "_visual");
            Assert.False(own.LeftStick.activeSelf);
            // The other player's hint stays visible, so hiding is per player.
            Assert.True(bubbles.Single(b => b != own).LeftStick.activeSelf);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void UnderTouchPickupMashingButtonsShowsTheBumperHintOnlyWhileHolding()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // The pickup scheme is set after the level starts and before any pad joins.
            Placeholders.Set(Play.Settings, "_pickupScheme", PickupScheme.TouchPickup);
            Play.JoinPads(1, first: 10);
            var tutorial = Play.Field<IPlayerTutorial>(Play.Player(0), "Tutorial");
            // The same two-event script, DPadLeft and then DPadRight on the next frame, is run
            // once before and once after the weapon is handed over.
            var mash = new Script();
            mash.Add("0:press:1:DPadLeft:1");
            mash.Add("1:press:1:DPadRight:1");

            mash.Run(10);
            // Without a held item, mashing does not raise the bumper hint.
            Assert.False(Play.Field<bool>(tutorial, "_bumperShowing"));

            // What the character's WhenItemSet hands on when it takes a weapon.
            tutorial.HandleItemSet(Locator.WeaponFactory.GetWeapon(ItemType.Sword, Vector3.zero));
            mash.Run(10);
            Assert.True(Play.Field<bool>(tutorial, "_bumperShowing"));
            // After 130 idle frames the hint has gone again, which is the "only while holding"
            // part.
            HostGame.Run(130);
            Assert.False(Play.Field<bool>(tutorial, "_bumperShowing"));
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// The CameraView on ResourceDumpMB's main camera.
        /// </summary>
        static CameraView CameraView()
        {
            return ResourceDumpMB.Instance.MainCamera.GetComponent<CameraView>();
        }

        [Fact]
        public void WeatherFollowsTheMatchThenTheOverrideOntoTheLevelsScenery()
        {
            Play.Start(SwordyLevels.OctopusArena, 2, first: 10);
            var weather = WeatherController.Instance;
            var view = UnityEngine.Object.FindObjectOfType<BaseLevelViewRefMB>();
            var windZone = Play.Field<WindZone>(weather.Wind, "_wind1");

            // Pad 2's character falls into the death zone, and 360 frames let the match progress
            // move above 0.
            Play.Run(360, "0:fall:2");

            var progress = GameManager.Instance.MyLevelManager.Current.LevelProgress;
            Assert.True(progress > 0f);
            // Wind strength is Lerp(0.1, 1, progress); for example, a progress of 0.5 gives 0.55.
            Assert.Equal(Mathf.Lerp(0.1f, 1f, progress), windZone.windMain, 3);
            Assert.True(Vector3.Distance(view.WindRef.Direction, windZone.transform.forward) < 0.001f);
            // Grass speed is half the wind strength, and ocean normal strength is windMain times
            // 0.7 plus 0.3; for example, 0.55 gives 0.685.
            Assert.Equal(windZone.windMain * 0.5f, view.GrassRef.Renderers[0].material.GetFloat("_WindSpeed"), 3);
            Assert.Equal(windZone.windMain * 0.7f + 0.3f, view.OceanRef.Renderers[0].material.GetFloat("_NormalStrength"), 3);
            Assert.True(Vector3.Distance(windZone.windMain * view.WindRef.Direction, view.ClothRef.Cloth[0].externalAcceleration) < 0.001f);
            Assert.Equal(progress, EventManager.Instance.ParameterValues["Weather/Rain/RainIntensity"], 2);
            // Rain emission runs at 2000 per unit of progress, and rain intensity equals the
            // progress.
            Assert.Equal(progress, view.RainRef.RainParticles.emissionRate / 2000f, 2);
            // Fog density goes from 0.01 at zero progress to 0.05 at full progress; for example,
            // 0.5 gives 0.03.
            Assert.Equal(0.01f + progress * 0.04f, RenderSettings.fogDensity, 3);
            Assert.True(weather.Sun.Light.intensity < 1f);

            // The settings view model is private to GameManager.
            var settings = Play.Field<GameSettingsViewModel>(GameManager.Instance, "_settingsVm");
            settings.OverrideWeatherValue = 1f;
            // Setting the value alone changes nothing; it only takes effect once
            // OverrideWeatherEnabled is set.
            Assert.Equal(Mathf.Lerp(0.1f, 1f, progress), windZone.windMain, 3);
            settings.OverrideWeatherEnabled = true;
            HostGame.Run(400);
            Assert.Equal(1f, windZone.windMain, 3);
            // An override of 1 gives full wind and fog at 0.05, the top of the 0.01 plus 0.04
            // range.
            Assert.Equal(0.05f, RenderSettings.fogDensity, 4);
            Assert.Contains(EventManager.Instance.Posted, e => e.EventName == "Weather/Thunder");
            // The wind sound is posted on the main camera's object.
            Assert.Contains(EventManager.Instance.Posted, e => e.EventName == "Weather/Wind" && e.Source == ResourceDumpMB.Instance.MainCamera.gameObject);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WindBlowsAlongTheLevelsDirectionWhereverItsZoneStands()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            var windZone = Play.Field<WindZone>(WeatherController.Instance.Wind, "_wind1");
            // Moving the zone 5 units along x must leave the direction equal to the zone's
            // forward, so direction follows rotation and not position.
            windZone.transform.position = new Vector3(5f, 0f, 0f);
            HostGame.Run(100);
            var view = UnityEngine.Object.FindObjectOfType<BaseLevelViewRefMB>();
            Assert.True(Vector3.Distance(view.WindRef.Direction, windZone.transform.forward) < 0.001f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CameraGoesFromOverviewToFramingThePlayersToTheMenuAndBack()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            HostGame.Run(100);
            var camera = ResourceDumpMB.Instance.MainCamera;
            var overview = UnityEngine.Object.FindObjectOfType<BaseLevelViewRefMB>().OverviewCameraLocation;
            // With no pads joined, after 100 frames the camera sits exactly on the level's
            // overview spot and the full-screen fade is off.
            Assert.Equal(overview.position, camera.transform.position);
            Assert.False(SwordyCanvas.Instance.FullScreenFade.gameObject.activeSelf);

            Play.JoinPads(2, 600, first: 10);
            // The midpoint of the two characters, which the framing camera should centre on in x.
            var center = (Play.Player(0).Character.MyTransform.position + Play.Player(1).Character.MyTransform.position) / 2f;
            Assert.Equal(50f, camera.fieldOfView, 1);
            // Centred within 1 unit in x, behind the players in z and more than 5 units up.
            Assert.True(Mathf.Abs(camera.transform.position.x - center.x) < 1f && camera.transform.position.z < center.z && camera.transform.position.y > 5f);
            Assert.Equal(65f, camera.transform.rotation.eulerAngles.x, 1);

            var cameras = GameManager.Instance.MyCameraModeManager;
            var menuSpot = new GameObject("MenuSpot").transform;
            menuSpot.position = new Vector3(3f, 20f, -4f);
            // Menu takes a transform, and after 120 frames the camera must sit exactly on it with
            // a field of view of 33 and no blur.
            cameras.Menu(menuSpot);
            HostGame.Run(120);
            Assert.Equal(menuSpot.position, camera.transform.position);
            Assert.Equal(33f, camera.fieldOfView, 1);
            Assert.Equal(0f, camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur, 2);

            // GoToPreviousMode returns to player framing, which is checked by the field of view of
            // 50, blur of 0.5 and x centring.
            cameras.GoToPreviousMode();
            HostGame.Run(240);
            Assert.Equal(50f, camera.fieldOfView, 1);
            Assert.Equal(0.5f, camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur, 1);
            Assert.True(Mathf.Abs(camera.transform.position.x - center.x) < 1f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void MusicBeginsStartsFollowsProgressCompletesAndStops()
        {
            var posted = EventManager.Instance.Posted;
            // Posted records every event the game posts, so it is cleared before the level starts;
            // otherwise the sequence check would see earlier events.
            posted.Clear();
            Play.Start(SwordyLevels.OctopusArena, 2, first: 10);
            // Exactly these two music events, in this order, during start and join.
            Assert.Equal(new[] { "Music/Level", "Music/MatchStart" }, posted.Where(e => e.EventName.StartsWith("Music/")).Select(e => e.EventName));

            // Pad 2 falls up to 3 times, 400 frames apart, and this stops early once player 1 (the
            // second player) has no character.
            Play.KillOut(2, 400, () => Play.Player(1).Character == null, 3);
            Assert.True(EventManager.Instance.ParameterValues["Music/Level/Progress"] > 0f);
            Assert.Contains(posted, e => e.EventName == "Music/MatchComplete");

            GameManager.Instance.ResetToLevel(SwordyLevels.OctopusArena);
            HostGame.Run(10);
            // Resetting to the level must post a StopSound for the level music.
            Assert.Contains(posted, e => e.EventName == "Music/Level" && e.Action == EventAction.StopSound);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ShadowRecordingPlaysInThePauseMenuAndAFrameUploadsToTheImageHost()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // Shadow recording is switched on before the pad joins.
            Placeholders.Set(Play.Settings, "_gifShadowRecord", true);
            // One pad joins and presses Start at frame 400, 30 frames before the 430-frame run
            // ends, which leaves the pause menu open.
            Play.JoinPads(1, 430, first: 10, events: "400:press:1:Start");

            var display = Play.Field<Renderer>(UnityEngine.Object.FindObjectOfType<PauseMenuView>(), "_gifTestDisplay");
            var first = display.material.mainTexture;
            HostGame.Run(7);
            Assert.NotNull(first);
            // Within 7 frames the display shows a different texture, so the recording is playing;
            // its first frame is 320 pixels wide.
            Assert.NotSame(first, display.material.mainTexture);
            Assert.Equal(320, ((Texture2D)first).width);

            var gifs = Path.Combine(Application.persistentDataPath, "Gifs");
            // Lists the existing folders first, so the new save is found by difference; Single
            // fails if the save made no folder or more than one.
            var before = Directory.Exists(gifs) ? Directory.GetDirectories(gifs) : new string[0];
            GifRecordingManager.Instance.DoShadowGifSaveNow();
            var folder = Directory.GetDirectories(gifs).Except(before).Single();
            try
            {
                var frames = Directory.GetFiles(folder, "*.png");
                // A shadow save writes 50 PNG frames.
                Assert.Equal(50, frames.Length);

                using (var host = new ImageHostServer())
                {
                    ((ImgurUpload)Locator.Imgur).UploadUrl = host.UploadUrl;
                    string reply = null;
                    // The uploader's result is taken from the log line that starts with its
                    // prefix.
                    Application.logMessageReceived += (text, stack, type) => { if (text.StartsWith("ImgurUpload: ")) reply = text; };
                    Locator.Imgur.Upload(frames[0]);
                    // Polls for up to 300 frames, sleeping 5 ms before each, which is at least 1.5
                    // seconds.
                    for (int i = 0; i < 300 && reply == null; i++)
                    {
                        System.Threading.Thread.Sleep(5);
                        HostGame.Run(1);
                    }
                    var link = reply.Substring(reply.IndexOf("http://"), reply.IndexOf(".png") + 4 - reply.IndexOf("http://"));
                    using (var client = new HttpClient())
                    {
                        // The downloaded bytes must match the file exactly.
                        Assert.Equal(File.ReadAllBytes(frames[0]), client.GetByteArrayAsync(link).GetAwaiter().GetResult());
                    }
                }
            }
            finally
            {
                // Removes the saved GIF folder even when an assertion fails.
                Directory.Delete(folder, true);
            }
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void UpdateCheckDownloadsTheVersionTextOrReportsFailure()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // A new Guid keeps each run's folder separate from the others.
            var folder = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "latest.txt"), "1.4.2");
            try
            {
                using (var server = new UpdateFileServer(folder))
                {
                    var download = new DownloadString();
                    string latest = null;
                    int failures = 0;
                    download.WhenComplete.Subscribe(x => latest = x);
                    download.WhenFail.Subscribe(x => failures++);
                    // Both downloads run on one DownloadString: the existing file should complete
                    // and the missing one should fail.
                    download.StartDownload(server.BaseUrl + "latest.txt");
                    download.StartDownload(server.BaseUrl + "missing.txt");
                    // Stops once both outcomes are seen, or after 300 frames.
                    for (int i = 0; i < 300 && (latest == null || failures == 0); i++)
                    {
                        System.Threading.Thread.Sleep(5);
                        HostGame.Run(1);
                    }
                    Assert.Equal("1.4.2", latest);
                    // Exactly one failure, the missing file's.
                    Assert.Equal(1, failures);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SpawnsAndDeathsReachSteamStatsAndAnalytics()
        {
            SteamUserStats.ResetAllStats(true);
            var sent = UnityEngine.Analytics.Analytics.SentEvents;
            sent.Clear();
            // Steam counts as initialized only while the level starts and the pad falls; finally
            // restores false even if a step throws.
            SteamManager.Initialized = true;
            try
            {
                Play.Start(SwordyLevels.OctopusArena, 2, first: 10);
                Play.Run(10, "0:fall:2");
            }
            finally
            {
                SteamManager.Initialized = false;
            }

            // Two spawns, one per pad, and one death from the fall.
            Assert.Equal(2f, SteamUserStats.Stats["CHARACTER_SPAWN"]);
            Assert.Equal(1f, SteamUserStats.Stats["CHARACTER_DEATH"]);
            Assert.Equal(1f, SteamUserStats.Stats["TEST_STAT"]);
            Assert.Contains("TEST", SteamUserStats.Achievements);
            // Analytics must record the two spawns and then the death, so sent[2] is the death
            // event.
            Assert.Equal(new[] { "CharacterSpawn", "CharacterSpawn", "CharacterDeath" }, sent.Select(e => e.Key));
            Assert.Equal("Player", sent[2].Value["CharacterDeath"]);
            Assert.Empty(Exceptions);
        }
    }
}
