/*
 * Each test uses the shared Play helpers to start a level and join pads the way the host does. It
 * then feeds scripted stick and button events, with frames counted from the current frame, and
 * checks the character's physics, the player manager or the pad motors. Every test ends by
 * asserting that the Exceptions list inherited from GameTest is empty.
 */
using Host;
using InControl;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayerTests : GameTest
    {
        [Fact]
        public void PadMovesDashesJumpsAndAimsItsCharacter()
        {
            // Join plugs pad 1 at frame 120, presses A at 130 for 5 frames and runs 400 frames, so
            // the character exists before its body and view are read.
            var character = Play.Join().Character;
            var body = character.MyRigidbody;
            var model = Play.View(character).Model;

            // The character stands on the floor it spawned on.
            Play.Run(10, "0:stick:1:LeftStickRight:1:10");
            Assert.True(body.velocity.x > 0f);
            Play.Run(3, "0:press:1:LeftStickButton:3");
            Assert.True(model.DashActive);
            // Captures the vertical speed first, so the jump must add more than 1 to it.
            float up = body.velocity.y;
            Play.Run(3, "0:press:1:RightStickButton:3");
            Assert.True(body.velocity.y > up + 1f);
            Play.Run(60, "0:stick:1:RightStickUp:1:60");
            // A dot product above 0.9 means the facing is within about 26 degrees of world
            // forward.
            Assert.True(Vector3.Dot(character.MyTransform.forward, Vector3.forward) > 0.9f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void UnpluggedPadRejoinsItsPlayer()
        {
            var player = Play.Join();
            // The pad is detached at frame 0 and attached again at frame 60.
            Play.Run(120, "0:detach:1", "60:attach:1");
            Play.Run(30, "0:stick:1:LeftStickLeft:1:30");

            // The same instance and a count of 1 show that the returning pad got its old player
            // back and no second player was added.
            Assert.Same(player, GameManager.Instance.MyPlayerManager.GetPlayer(0));
            Assert.Equal(1, GameManager.Instance.MyPlayerManager.Count);
            Assert.True(player.Character.MyRigidbody.velocity.x < 0f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void HoldingBackAndPressingALeavesTheGame()
        {
            var player = Play.Join();
            var body = player.Character.MyGameObject;
            // Back is held for frames 0 to 19, so the A press at frame 10 lands while Back is
            // still down.
            Play.Run(60, "0:press:1:Back:20", "10:press:1:Action1");

            Assert.Equal(0, GameManager.Instance.MyPlayerManager.Count);
            // Unity's overloaded == reports a destroyed GameObject as null even though the C#
            // reference is still held.
            Assert.True(body == null);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void DamageRumblesThePad()
        {
            Play.Start(SwordyLevels.OctopusArena, 2);
            Play.Run(5, "0:hit:2:1:Torso:8");

            Assert.True(HostGame.Pads[0].RightMotor > 0f);
            Assert.Empty(Exceptions);
        }
    }
}
