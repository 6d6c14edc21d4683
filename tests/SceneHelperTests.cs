/*
 * Each test loads a helper's scene next to a started test level with Open, waits for the helper
 * component to appear, and then drives it with keys, mouse state, GUI presses or a substituted
 * damage event. The results are read back from transforms, materials, the cursor or the screen.
 * Mouse button state is set on Input and is not reset between helpers within a test, so later
 * helpers begin with whatever the earlier ones left.
 */
using System.Linq;
using Host;
using NSubstitute;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The scene and art helpers, each started by its own Unity messages in a scene of its own
    /// (host/TestScenes.cs) loaded beside the running game, grouped by the kind of result they give.
    /// </summary>
    public class SceneHelperTests : GameTest
    {
        /// <summary>
        /// Starts the game, loads the scene beside it and runs until the helper has started.
        /// </summary>
        static T Open<T>(string scene) where T : Component
        {
            Play.StartScene(scene, 0);
            T helper = null;
            // Polls one frame at a time for up to 600 frames; if the helper never appears, null is
            // returned and the caller fails on first use.
            for (int frame = 0; frame < 600 && helper == null; frame++)
            {
                HostGame.Run(1);
                helper = Object.FindObjectOfType<T>();
            }
            // One more frame after the helper is found, before it is handed back.
            HostGame.Run(1);
            return helper;
        }

        [Fact]
        public void LogoScenesLoadBase()
        {
            Play.StartScene("LoadBase", 120);
            Assert.Equal("Base", Application.loadedLevelName);
            // Within 120 frames the scene has switched to Base and the LoadBase object is gone.
            Assert.Null(Object.FindObjectOfType<LoadBase>());

            var logo = Open<TimedLogoScene>("TimedLogoScene");
            // The timed logo starts on the test level, shows its loading object after 125 frames
            // and reaches Base 5 frames later.
            Assert.Equal(SwordyLevels.TestLevel.ToString(), Application.loadedLevelName);
            Assert.False(logo.LoadingObject.activeSelf);
            HostGame.Run(125);
            Assert.True(logo.LoadingObject.activeSelf);
            HostGame.Run(5);
            Assert.Equal("Base", Application.loadedLevelName);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CameraAndArtHelpersMoveTheirTransforms()
        {
            var selector = Open<IntroCameraSelector>("IntroCameraSelector");
            Assert.True(selector.cam1.gameObject.activeSelf && !selector.cam2.gameObject.activeSelf);
            // Alpha3 is held for one frame with no frames after, which must turn on cam3 and turn
            // off cam1 and cam4.
            Play.Key(KeyCode.Alpha3, 0);
            Assert.True(selector.cam3.gameObject.activeSelf && !selector.cam1.gameObject.activeSelf && !selector.cam4.gameObject.activeSelf);

            var rotate = Open<Rotate>("Rotate");
            HostGame.Run(60);
            // After 60 frames the y rotation lies between 80 and 100 degrees.
            Assert.InRange(rotate.transform.eulerAngles.y, 80f, 100f);

            var tilt = Open<TiltWindow>("TiltWindow");
            // The mouse is put on the screen's right edge at half height, and the window tilts to
            // between 4.5 and 5 degrees in y.
            Input.mousePosition = new Vector3(Screen.width, Screen.height * 0.5f, 0f);
            HostGame.Run(120);
            Assert.InRange(tilt.transform.localEulerAngles.y, 4.5f, 5f);

            var caustic = Open<CausticShadow>("CausticShadow");
            HostGame.Run(2);
            var sun = WeatherController.Instance.Sun.Transform;
            // The caustic helper takes the weather sun's transform as its light.
            Assert.Equal(sun, caustic.Light);
            var expected = caustic.ParentObject.position + caustic.ParentObject.up * caustic.DualCausticOffset;
            // The spotlight is placed so that the point Offset along its forward lands on the
            // parent's position plus DualCausticOffset along the parent's up, and it points the
            // same way as the sun.
            Assert.True((caustic.CausticSpotLight.position + caustic.CausticSpotLight.forward * caustic.Offset - expected).magnitude < 0.01f);
            Assert.True((caustic.CausticSpotLight.forward - sun.forward).magnitude < 0.01f);

            var lerp = Open<CameraTargetLerpAnimateController>("CameraTargetLerpAnimateController");
            // Holding the left button for 90 frames must bring the camera within 0.5 of
            // PositionEnd.
            Input.SetMouseButton(0, true);
            HostGame.Run(90);
            Assert.True((lerp.MyCamera.transform.position - lerp.PositionEnd.position).magnitude < 0.5f);

            var intro = Open<DevlogIntroAnimationController>("DevlogIntroAnimationController");
            // The button is released for one frame and pressed again, so the intro helper gets a
            // new press and not the one still held from the lerp helper.
            Input.SetMouseButton(0, false);
            HostGame.Run(1);
            Input.SetMouseButton(0, true);
            HostGame.Run(90);
            Assert.True((intro.MyCamera.transform.position - intro.cameraTarget2.position).magnitude < 0.5f);
            // The subtitle's temperature ends up between 2 and 10.
            Assert.InRange(intro.Subtitle.GetComponent<Renderer>().material.GetFloat("_Temperature"), 2f, 10f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void MeshHelpersRebindMeshesToTheRig()
        {
            var updater = Open<SkinnedMeshUpdater>("SkinnedMeshUpdater");
            var body = updater.GetComponentInChildren<SkinnedMeshRenderer>();
            // A Space tap makes the updater rebind the body to OriginalMesh with the bones Spine
            // then Hips, all found among the updater's own children.
            Play.Key(KeyCode.Space, 0);
            Assert.Equal("OriginalMesh", body.sharedMesh.name);
            Assert.Equal(new[] { "Spine", "Hips" }, body.bones.Select(b => b.name));
            Assert.Subset(updater.GetComponentsInChildren<Transform>().ToHashSet(), body.bones.ToHashSet());

            var items = Open<ItemsController>("ItemsController");
            var rig = items.GetComponentInChildren<SkinnedMeshRenderer>();
            // Presses the "Add Item" GUI button; the added Hat must share the rig's bone list and
            // root bone.
            GUI.Press("Add Item");
            HostGame.Run(1);
            var hat = items.GetComponentsInChildren<SkinnedMeshRenderer>().Single(r => r != rig);
            Assert.Equal("Hat", hat.name);
            Assert.Equal(rig.bones, hat.bones);
            Assert.Equal(rig.rootBone, hat.rootBone);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LogoHelpersBurnCoolAndSplatter()
        {
            var logo = Open<LogoContoller>("LogoContoller");
            HostGame.Run(2);
            // Two frames in, flames and temperature are still above half their start values, and
            // after 90 more they have reached their end values.
            Assert.True(logo.FlamesValue > logo.FlamesStart / 2f && logo.TemperatureValue > logo.TemperatureStart / 2f);
            HostGame.Run(90);
            Assert.Equal(logo.FlamesEnd, logo.FlamesValue);
            Assert.Equal(0f, logo.Light1.intensity);
            Assert.Equal(logo.BloomEnd, Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity);
            // A left click restarts the burn, so the flames are back above half their start value.
            Input.SetMouseButton(0, true);
            HostGame.Run(2);
            Assert.True(logo.FlamesValue > logo.FlamesStart / 2f);

            var cooldown = Open<logo_cooldownEATrailer>("logo_cooldownEATrailer");
            // The cooldown helper responds to the right button, and after 300 frames the logo
            // material's temperature reaches TemperatureEnd.
            Input.SetMouseButton(1, true);
            HostGame.Run(2);
            Assert.True(cooldown.TemperatureValue > cooldown.TemperatureStart / 2f);
            HostGame.Run(300);
            Assert.Equal(cooldown.TemperatureEnd, cooldown.SwordyLogo.GetComponent<Renderer>().material.GetFloat("_Temperature"));

            var blood = Open<LogoBloodController>("LogoBloodController");
            var hit = new GameObject("Hit").AddComponent<BoxCollider>();
            hit.transform.position = new Vector3(1f, 2f, 3f);
            // A substitute damage event carries a red character colour and a collision on a box
            // collider at (1, 2, 3).
            var damage = Substitute.For<ICharacterDamageAssociation>();
            damage.Character.VisualOption.Color.Returns(Color.red);
            damage.Damage.Collision.Returns(PhysicsScene.Collision(hit, Vector3.forward));
            blood.HandleDamageTaken(damage);
            HostGame.Run(30);
            var splat = blood.Splatter.GetComponent<Projector>().material;
            // The splatter takes the victim's colour, its cutoff drops below 0.1 and it sits on
            // the hit point.
            Assert.Equal(Color.red, splat.color);
            Assert.True(splat.GetFloat("_Cutoff") < 0.1f);
            Assert.True((blood.Splatter.transform.position - hit.transform.position).magnitude < 0.01f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void PlayerHelpersHideTheCursorQuitSetTheScreenAndPlayTheVideo()
        {
            var mouse = Open<MouseInputController>("MouseInputController");
            // The cursor starts hidden; enabling the mouse check shows it, and 2 frames without
            // mouse movement hide it again.
            Assert.False(Cursor.visible);
            mouse.SetMouseCheckEnabled(true, true);
            Assert.True(Cursor.visible);
            HostGame.Run(2);
            Assert.False(Cursor.visible);
            Input.mousePosition = new Vector3(10f, 10f, 0f);
            HostGame.Run(1);
            // Moving the mouse shows the cursor, and after 310 still frames it is hidden again.
            Assert.True(Cursor.visible);
            HostGame.Run(310);
            Assert.False(Cursor.visible);

            Open<ApplicationManager>("ApplicationManager").Quit();
            // Quit must raise the engine's quit request.
            Assert.True(Engine.QuitRequested);

            // Starts from a 1280 by 720 window; the helper must switch to 1920 wide and full
            // screen.
            Screen.SetResolution(1280, 720, false);
            Open<ResolutionAndroid>("ResolutionAndroid");
            Assert.Equal(1920, Screen.width);
            Assert.True(Screen.fullScreen);

            var video = Open<PlayVideo>("PlayVideo");
            Assert.True(((MovieTexture)video.GetComponent<Renderer>().material.mainTexture).isPlaying);
            Assert.True(video.GetComponent<AudioSource>().isPlaying);
            // Stop silences the audio source.
            video.Stop();
            Assert.False(video.GetComponent<AudioSource>().isPlaying);
            Assert.Empty(Exceptions);
        }
    }
}
