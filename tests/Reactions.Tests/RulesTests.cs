/*
 * Checks single rules with their objects built by hand inside a started TestGame: PlayerClass
 * keeping the highest level cleared, LevelStartText's fade timing, each Modifier's push,
 * InputObject's reading of presses and the stick, and a FaceDot's reaction. Objects are moved by
 * calling their Activity and stepping frames with Seconds, and results are read from their fields,
 * managed Text and the save file.
 */
using System.Linq;
using FlatRedBall;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using Reactions.Entities;
using Xunit;
using Button = FlatRedBall.Input.Xbox360GamePad.Button;
using Stick = FlatRedBall.Input.Xbox360GamePad.DirectionalControlDevice;

namespace Reactions.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, inside a running game.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void SetNewLevelClearedOnlyMovesForward()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            PlayerClass.GetInstance().SetNewLevelCleared(3);
            // A lower level after 3 changes neither the profile nor the save file.
            PlayerClass.GetInstance().SetNewLevelCleared(2);
            Assert.Equal(3, PlayerClass.GetInstance().PlayerData.LastLevelCleared);
            Assert.Equal(3, TestGame.SavedLastLevelCleared);
        }

        [Fact]
        public void LevelStartTextFadesInHoldsAndFadesOut()
        {
            TestGame game = TestGame.Start(null);
            LevelStartText banner = new LevelStartText();
            banner.InitializeNewLevel(2, 10);
            Text text = TestGame.Managed<Text>().Single(shown => shown.DisplayText == "You need\nto complete the level");
            int frames = 0;
            float alphaAtOneSecond = 0, alphaAtTwoSeconds = 0;
            // Activity stays true while the banner runs, and each pass adds one frame.
            while (banner.Activity())
            {
                game.Seconds(1 / 60.0);
                frames++;
                if (frames == 60)
                    alphaAtOneSecond = text.Alpha;
                if (frames == 120)
                    alphaAtTwoSeconds = text.Alpha;
                // 600 frames, ten seconds, stops a banner that never ends.
                Assert.True(frames < 600);
            }
            Assert.InRange(alphaAtOneSecond, 0.6f, 0.8f);
            Assert.Equal(1, alphaAtTwoSeconds);
            // It ends between 4 and 4.3 s, faded out to 0.
            Assert.InRange(frames / 60.0, 4.0, 4.3);
            Assert.Equal(0, text.Alpha);
        }

        [Fact]
        public void EachPusherTypePushesItsWay()
        {
            TestGame.Start(null);
            Camera camera = SpriteManager.Camera;
            FaceDot dot = new FaceDot("Global", ref camera);
            foreach ((Modifier.PusherType type, Vector3 push) in new[] {
                (Modifier.PusherType.up, new Vector3(0, 20, 0)), (Modifier.PusherType.down, new Vector3(0, -20, 0)),
                (Modifier.PusherType.left, new Vector3(-20, 0, 0)), (Modifier.PusherType.right, new Vector3(20, 0, 0)) })
            {
                // The same dot is reused, so its acceleration is reset for each check to see only
                // that pusher's push.
                dot.Acceleration = Vector3.Zero;
                new Modifier("Global", type, camera).ChangeDirection(dot);
                Assert.Equal(push, dot.Acceleration);
            }
            // Edges 0.5 apart: the inverse gap, 2, squared and times 10, away from the pusher.
            dot.Acceleration = Vector3.Zero;
            dot.Position = new Vector3(3.5f, 0, 0);
            new Modifier("Global", Modifier.PusherType.multi, camera).ChangeDirection(dot);
            Assert.Equal(new Vector3(40, 0, 0), dot.Acceleration);
        }

        [Fact]
        public void APressIsSeenOnceByIsKeyPressed()
        {
            TestGame game = TestGame.Start(null);
            StaticVariables.playerIndex = 0;
            InputObject first = new InputObject();
            InputObject second = new InputObject();
            TestGame.Pad.Simulate(true, Vector2.Zero, Button.A);
            game.Seconds(1 / 60.0);
            // One press is reported to the first InputObject that asks, not to the second in the
            // same frame.
            Assert.True(first.IsKeyPressed(Button.A));
            Assert.False(second.IsKeyPressed(Button.A));
            game.Seconds(1 / 60.0);
            // A is still held in the next frame, yet no new press is reported.
            Assert.False(first.IsKeyPressed(Button.A));
        }

        [Fact]
        public void TheStickIsReportedTheWayItIsPushed()
        {
            TestGame game = TestGame.Start(null);
            StaticVariables.playerIndex = 0;
            InputObject input = new InputObject();
            game.Hold(new Vector2(1, 0), 1 / 60.0);
            Assert.True(input.IsThumbStickRight(Stick.LeftStick));
            Assert.False(input.IsThumbStickLeft(Stick.LeftStick));
        }

        [Fact]
        public void AReactingDotGrowsHoldsShrinksAndDies()
        {
            TestGame game = TestGame.Start(null);
            Camera camera = new Camera("Global");
            camera.AddLayer();
            FaceDot dot = new FaceDot("Global", ref camera);
            dot.AddToManagers();
            dot.SetReacting();
            int frame = 0;
            float ScaleAt(double seconds)
            {
                // Each call carries on from the frame where the last one stopped, until it reaches
                // the given time, running the dot's Activity before each frame.
                for (; frame < seconds * 60; frame++)
                {
                    dot.Activity();
                    game.Seconds(1 / 60.0);
                }
                return (float)System.Math.Round(dot.Sprite.ScaleX, 1);
            }
            // The scale goes from 1.5 at 0.5 s to 2.5 at 1.5 s, then shrinks back to 1.5 at 2.5 s,
            // where the dot is ending its reaction.
            Assert.Equal(1.5f, ScaleAt(0.5));
            Assert.Equal(2.5f, ScaleAt(1.5));
            Assert.Equal(1.5f, ScaleAt(2.5));
            Assert.Equal(FaceDot.DotStatus.endingReaction, dot.dotStatus);
            ScaleAt(3.5);
            // By 3.5 s the dot is dead and its scale no longer changes.
            Assert.Equal(FaceDot.DotStatus.dead, dot.dotStatus);
            Assert.Equal(0, dot.Sprite.ScaleXVelocity);
        }
    }
}
