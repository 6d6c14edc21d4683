/*
 * Drives the pause menu, the system menu, the dev console, the stored settings, the HUD and the
 * legacy main menu, using pad presses, keys and clicks scripted by frame. Each test asserts on
 * game-state flags, Time.timeScale and whether named objects are showing, so menus are judged by
 * what is visible after the frames run. Shown tests visibility by name, and MixerValue reads the
 * audio mixer that the settings sliders write to. One test starts the host twice on the same prefs
 * file to check that settings written in the first run are read back in the second.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Unity's GameObject.Find returns only active objects, so this is true only while an
        /// object with that name is active in the hierarchy; when several share a name, any one of
        /// them being active is enough.
        /// </summary>
        static bool Shown(string name)
        {
            return GameObject.Find(name) != null;
        }

        [Fact]
        public void PauseMenuFreezesTimeAndResumesRestartsOrGoesToTheMap()
        {
            Play.Start(SwordyLevels.OctopusArena, 1, 300, first: 10);

            // Start opens the pause menu, which stops time entirely.
            Play.Run(10, "0:press:1:Start");
            Assert.True(Locator.GameState.MenuOpenPause);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("Resume"));

            // Action1 picks the selected entry, Resume, which brings time back.
            Play.Run(10, "0:press:1:Action1");
            Assert.False(Locator.GameState.MenuOpenPause);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("Resume"));

            var level = Object.FindObjectOfType<DeathmatchLevelViewRefMB>();
            // Start pauses and Restart is clicked 10 frames later; the restart has to set time
            // back to 1 even though it was chosen while time was stopped.
            Play.Run(150, "0:press:1:Start", "10:click:Restart");
            Assert.Equal(1f, Time.timeScale);
            // The old level view was destroyed, which Unity's == shows as null.
            Assert.True(level == null);
            Assert.Equal(SwordyLevels.OctopusArena, GameManager.Instance.MyLevelManager.Current.Name);

            // A restart resets the players: pad 1 joins again before pausing.
            Play.Run(300, "0:press:1:Action1", "200:press:1:Start", "210:click:Map");
            Assert.Equal(SwordyLevels.OverworldMap, GameManager.Instance.MyLevelManager.Current.Name);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void SystemMenuTabsPagesSlidersResolutionCountdownAndQuit()
        {
            Play.Start(SwordyLevels.OctopusArena, 1, 300, first: 10);
            var menu = SwordyCanvas.Instance.SystemMenuView;

            // Escape, not a pad button, opens the system menu, which also stops time.
            Play.Run(10, "0:key:Escape");
            Assert.True(Locator.GameState.MenuOpenSystem);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("_panelSettings"));

            // Bumpers step through the tabs; the stick pages how-to-play and scrolls the credits.
            Play.Run(20, "0:press:1:RightBumper", "10:stick:1:LeftStickRight:1");
            Assert.True(Shown("_panelHowToPlay") && Shown("Page2") && !Shown("Page1"));
            // Two more bumper presses reach the credits; the stick event's extra field follows its
            // value, and it scrolls the text.
            Play.Run(40, "0:press:1:RightBumper", "10:press:1:RightBumper", "20:stick:1:LeftStickUp:1:10");
            Assert.True(Shown("_panelCredits"));
            // In a ScrollRect, 0 is the bottom, so a value above 0 means the credits moved.
            Assert.True(menu.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition > 0f);
            Play.Run(20, "0:press:1:RightBumper", "10:press:1:Action1");
            // Confirming Quit only sets Engine.QuitRequested, so the test goes on in the same run.
            Assert.True(Shown("_panelQuit") && Engine.QuitRequested);

            // Settings: an audio slider sets the mixer; a resolution is applied, then reverted when
            // the keep-settings countdown runs out.
            Play.Run(20, "0:press:1:RightBumper", "10:click:AudioMusic:0.5");
            float music;
            Assert.True(MixerValue("MusicVolume", out music));
            // The expected -6.02 equals 20·log10(0.5) to two places, which is the precision this
            // check uses.
            Assert.Equal(-6.02f, music, 2);
            // Clicking Resolution and confirming applies the first entry of Screen.resolutions.
            Play.Run(20, "0:click:Resolution", "10:press:1:Action1");
            Assert.Equal(Screen.resolutions[0].width, Screen.width);
            Assert.True(Shown("_panelKeepSettingsController"));
            // 11 seconds of frames pass without confirming, so the keep-settings countdown runs
            // out and the earlier width of 1920 comes back.
            Play.Run(11 * 60);
            Assert.Equal(1920, Screen.width);
            Assert.True(Shown("_panelSettings"));

            // Back closes the system menu and sets time back to 1.
            Play.Run(10, "0:press:1:Back");
            Assert.False(Locator.GameState.MenuOpenSystem);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(menu.gameObject.activeSelf);
            Assert.Empty(Exceptions);
        }

        static bool MixerValue(string name, out float value)
        {
            // The mixer is a private field of the resource holder; GetFloat returns false when the
            // named parameter is not exposed.
            var mixer = Play.Field<UnityEngine.Audio.AudioMixer>(ResourceDumpMB.Instance.AudioMixer, "_mixer");
            return mixer.GetFloat(name, out value);
        }

        [Fact]
        public void DevConsoleToggleShowsDevicePanelsAndLogLines()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Play.Settings, "_devConsole", true);
            // A pad is connected at frame 10 and the console opened at frame 20; that single pad
            // is expected to give exactly one device panel.
            Play.Run(60, "10:pad", "20:key:BackQuote");
            var console = Object.FindObjectOfType<DevConsoleViewRefMB>();
            Assert.True(console.VisibilityObjects.All(x => x.activeSelf));
            Assert.Equal(1, console.PanelContainer.childCount);
            // The console's log lines include one that mentions MatchStart.
            Assert.Contains(console.DebugTextContainer.GetComponentsInChildren<Text>(), x => x.text.Contains("MatchStart"));

            Play.Run(10, "0:key:BackQuote");
            Assert.True(console.VisibilityObjects.All(x => !x.activeSelf));
        }

        [Fact]
        public void SettingsAreAppliedAndKeptAcrossRuns()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Play.Settings, "_devConsole", true);
            // Each setting is sent as a dev console setting event, one frame apart.
            Play.Run(30, "10:setting:QualityLow:true", "11:setting:RainParticleCount:0.25", "12:setting:WeaponDamageDebugEnabled:true",
                "13:setting:OverrideWeatherEnabled:true", "14:setting:SlowmoValue:0.25", "15:setting:SlowmoEnabled:true",
                "16:setting:TutorialBubbleEnabled:false", "17:setting:ElementalWeaponsEnabled:true");
            // QualityLow comes out as quality level 2.
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(500f, Locator.Settings.WeatherMaxRainParticles);
            Assert.True(Locator.Settings.ShowDamageDebug && Locator.Settings.WeatherOverride);
            // Slowmo is on at 0.25, so time runs at that rate.
            Assert.Equal(0.25f, Time.timeScale);

            // A new run reads the stored settings back.
            QualitySettings.SetQualityLevel(0, true);
            // The prefs file path stays the same, so the second start reads what the first run
            // wrote.
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
            HostGame.Start(SwordyLevels.OctopusArena);
            Play.Run(5);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(500f, Locator.Settings.WeatherMaxRainParticles);
            Assert.True(Locator.Settings.ShowDamageDebug);
            // Time is expected back at 1 on the new run, even though slowmo was stored as on.
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Exceptions);
        }
    
        [Fact]
        public void HudShowsTheJoinPromptFadesAndTheMapsModeTabsAndBotCount()
        {
            HostGame.Start(null);
            Play.Run(120);
            var canvas = SwordyCanvas.Instance;
            Assert.Equal(SwordyLevels.ForrestCamp, GameManager.Instance.MyLevelManager.Current.Name);
            // With no one joined yet, the join prompt is showing and the fade is not.
            Assert.True(canvas.JoinView.gameObject.activeSelf);
            Assert.False(canvas.FullScreenFade.gameObject.activeSelf);

            Play.JoinPads(1, 300, first: 0);
            Assert.False(canvas.JoinView.gameObject.activeSelf);

            // Pause, then Map: the full-screen fade shows while the level changes.
            Play.Run(30, "0:press:1:Start", "10:click:Map");
            Assert.True(canvas.FullScreenFade.gameObject.activeSelf);
            Play.Run(200);
            Assert.Equal(SwordyLevels.OverworldMap, GameManager.Instance.MyLevelManager.Current.Name);
            Assert.False(canvas.FullScreenFade.gameObject.activeSelf);
            // The mode tabs and the bot count show on the map only.
            Assert.True(canvas.GameModeView.gameObject.activeSelf && canvas.BotCountView.gameObject.activeSelf);
            var title = canvas.GameModeView.GetComponentInChildren<Text>();
            Assert.Equal("DEATHMATCH", title.text);

            Play.Run(20, "0:press:1:RightBumper");
            Assert.Equal("LAST MAN STANDING", title.text);
            // Action4 raises the bot count from none to one.
            Play.Run(20, "0:press:1:Action4");
            Assert.Equal("1", canvas.BotCountView.GetComponentInChildren<Text>().text);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// The legacy main menu, opened beside the game as its developer scene: its buttons raise
        /// their streams or switch the panel shown, Back returns to the main panel, and Resume
        /// leaves nothing selected with navigation off.
        /// </summary>
        [Fact]
        public void TheLegacyMainMenusButtonsRaiseTheirStreamsAndSwitchPanels()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // The legacy menu's own scene is loaded beside the running arena.
            TestScenes.Start("MenuView");
            Play.Run(100);
            var view = Object.FindObjectOfType<MenuView>();
            var raised = new List<string>();
            float music = 0f;
            view.WhenPlayPressed.Subscribe(x => raised.Add("Play"));
            view.WhenTwitterPressed.Subscribe(x => raised.Add("Twitter"));
            view.WhenExitPressed.Subscribe(x => raised.Add("Exit"));
            view.WhenSetVolumeMusic.Subscribe(x => music = x);
            view.Graphics.WhenShadowsEnabled.Subscribe(x => raised.Add("Shadows " + x));
            // The first selected button is MenuPlay.
            Assert.Equal("MenuPlay", view.MyEventSystem.currentSelectedGameObject.name);

            // Five clicks, one frame apart; MenuAudio swaps the main panel for the audio panel,
            // where the music slider is set to 0.5.
            Play.Run(10, "0:click:MenuPlay", "1:click:MenuTwitter", "2:click:MenuExit", "3:click:MenuAudio", "4:click:MenuVolumeMusic:0.5");
            Assert.True(view.AudioPanel.gameObject.activeSelf && !view.MainPanel.gameObject.activeSelf);
            Assert.Equal(0.5f, music);
            Play.Run(10, "0:click:MenuBack", "1:click:MenuGraphics", "2:click:MenuShadows", "3:click:MenuBack", "4:click:MenuResume");
            Assert.True(view.MainPanel.gameObject.activeSelf && !view.GraphicsPanel.gameObject.activeSelf);
            // Streams are raised in click order, and the shadows toggle reports being switched off
            // as "Shadows False".
            Assert.Equal(new[] { "Play", "Twitter", "Exit", "Shadows False" }, raised);
            Assert.Null(view.MyEventSystem.currentSelectedGameObject);
            Assert.False(view.MyEventSystem.sendNavigationEvents);
            Assert.Empty(Exceptions);
        }
    }
}
