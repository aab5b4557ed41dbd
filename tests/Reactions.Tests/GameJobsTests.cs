/*
 * Each fact plays the real game through TestGame with pad 1, from the splash screens through the
 * menus, trial sign-in and upsell, loading, passing and failing levels, pushers, lost pads and
 * saved profiles. Every test first calls TestGame.Start, which rebuilds the save folder, trial
 * mode, sign-ins and PlayerClass. It then reaches its screen through ToStartScreen, ToMainMenu or
 * ToGame and moves time with Press, Hold, Seconds or Until. Results are read from the current
 * screen, the managed objects, the HUD's text lines and the XML save file. A Guide box or sign-in
 * opened in one frame closes only in a later one, so tests leave frames running after opening it.
 */
using System.Linq;
using FlatRedBall;
using FlatRedBall.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Reactions.Entities;
using Reactions.Screens.GameScreens;
using Reactions.Screens.Menus;
using Reactions.Screens.SplashScreens;
using Xunit;
using Button = FlatRedBall.Input.Xbox360GamePad.Button;

namespace Reactions.Tests
{
    /// <summary>
    /// One test a job, played through the real game as a person would with pad 1.
    /// </summary>
    public class GameJobsTests
    {
        [Fact]
        public void SplashScreensFadeAndEndByThemselvesAndOnASkipPress()
        {
            // A null save means no save file, so the player starts as a new profile.
            TestGame game = TestGame.Start(null);
            game.Seconds(5);
            Assert.IsType<CE_SplashScreen>(game.Screen);
            Sprite splash = TestGame.Managed<Sprite>().Single();
            // Five seconds in, the single managed sprite is partway through its fade, with alpha
            // between 0.4 and 0.6.
            Assert.InRange(splash.Alpha, 0.4f, 0.6f);
            // The fade was queued once: only the end is still to come.
            Assert.Single(splash.Instructions);
            // At 6.1 s in all, the first splash has ended with no input.
            game.Seconds(1.1);
            Assert.IsType<FrbSplashScreen>(game.Screen);
            // On the second splash, B counts as the skip press, and the following 1.1 s reaches
            // the start screen.
            game.Press(Button.B);
            game.Seconds(1.1);
            Assert.IsType<StartScreen>(game.Screen);
        }

        [Fact]
        public void StartPicksThePlayerAndCreatesTheProfilesSaveFile()
        {
            // Setting pad 4 beforehand makes the later check of 0 show that Start on pad 1 chose
            // the player.
            StaticVariables.playerIndex = 3;
            TestGame game = TestGame.Start(null);
            game.ToStartScreen();
            game.Seconds(1);
            Assert.IsType<StartScreen>(game.Screen);
            // The game object is reused between tests, so save devices from earlier runs may
            // already be there; the count is taken relative to them.
            int saveDevices = game.Components.OfType<EasyStorage.PlayerSaveDevice>().Count();
            game.Press(Button.Start);
            game.Seconds(0.2);
            Assert.IsType<MainMenuScreen>(game.Screen);
            Assert.Equal(0, StaticVariables.playerIndex);
            // 0, not null, means the save file now exists, starting at no levels cleared.
            Assert.Equal(0, TestGame.SavedLastLevelCleared);
            // The sign-in that the box asks for sets up one save device.
            Assert.Equal(saveDevices + 1, game.Components.OfType<EasyStorage.PlayerSaveDevice>().Count());
        }

        [Fact]
        public void MenuHighlightWrapsBothWaysAndExitEndsTheGame()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            // The stick moves as the D-pad does: right to Instructions, left back to Start.
            game.Hold(new Vector2(1, 0), 1 / 60.0);
            game.Seconds(1 / 60.0);
            // Instructions is highlighted at y -8.
            Assert.Equal(new Vector3(1, -8, 0), TestGame.Managed<DolphinPointer>().Single().Position);
            game.Hold(new Vector2(-1, 0), 1 / 60.0);
            // Up from Start wraps to the last item, at y -10, which the A press below picks to end
            // the game.
            game.Press(Button.DPadUp);
            Assert.Equal(new Vector3(1, -10, 0), TestGame.Managed<DolphinPointer>().Single().Position);
            game.Press(Button.DPadDown);
            game.Press(Button.DPadUp);
            game.Press(Button.A);
            // The test steps frames itself instead of running MonoGame's loop, so the exit request
            // is read from Game's private flag.
            Assert.True((bool)typeof(Game).GetField("_shouldExit", System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).GetValue(game));
        }

        [Fact]
        public void MenuCloudsComeBackAfterLeavingTheView()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            // A crossing cloud, not one that only floats, is pushed to x 100, out of the view;
            // within 6 s it must be back within 30 of the centre.
            Cloud cloud = TestGame.Managed<Cloud>().First(crossing => !crossing.JustFloat);
            cloud.Position = new Vector3(100, 0, 0);
            game.Until(() => System.Math.Abs(cloud.X) <= 30, 6);
        }

        [Fact]
        public void InstructionsPageWithAAndXAndBReturns()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            // From Start, right highlights Instructions, just as the stick does.
            game.Press(Button.DPadRight);
            game.Press(Button.A);
            game.Seconds(0.1);
            Assert.True(TestGame.Shows("1 / 4"));
            // Four presses from page 1 would reach a fifth page, yet the counter stops at 4 / 4: A
            // does not go past the last page.
            for (int i = 0; i < 4; i++)
                game.Press(Button.A);
            Assert.True(TestGame.Shows("4 / 4"));
            // X steps back one page.
            game.Press(Button.X);
            Assert.True(TestGame.Shows("3 / 4"));
            game.Press(Button.B);
            // 0 is the value this test reads as focus being back on the main menu.
            Assert.Equal(0, MainMenuScreen.screenneedingfocus);
        }

        [Fact]
        public void CreditsShowAndBReturns()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            // Two steps down from Start reach Credits.
            game.Press(Button.DPadDown);
            game.Press(Button.DPadDown);
            game.Press(Button.A);
            game.Seconds(0.1);
            Assert.Equal(0, TestGame.Managed<FlatRedBall.Graphics.Text>().Single(text => text.DisplayText == "Credits!!!!").X);
            game.Press(Button.B);
            Assert.Equal(0, MainMenuScreen.screenneedingfocus);
        }

        [Fact]
        public void InTrialYOpensTheSignInToBuyBoxAndAStartAtLevelEightPlaysLevelOne()
        {
            // Seven levels cleared would make level eight the next one.
            TestGame game = TestGame.Start(7);
            game.ToMainMenu();
            // Y held for one frame opens the Guide's box.
            game.Hold(Vector2.Zero, 1 / 60.0, Button.Y);
            Assert.True(Guide.IsVisible);
            // 0.1 s lets the Guide box close with its focus button, so Start reaches the menu
            // again.
            game.Seconds(0.1);
            game.Press(Button.Start);
            // In trial the saved progress is ignored: level 1 is played, not 8.
            Assert.Equal(1, StaticVariables.levelNumber);
            Assert.IsType<LoadingScreen>(game.Screen);
        }

        [Fact]
        public void LoadingScreenPreloadsIntoGlobalAndHandsOnToTheGameScreen()
        {
            TestGame game = TestGame.Start(null);
            game.ToMainMenu();
            game.Press(Button.Start);
            Assert.IsType<LoadingScreen>(game.Screen);
            // Until sleeps 1 ms each frame, giving the loading worker time to finish within the 3
            // s.
            game.Until(() => game.Screen is GameScreen, 3);
            // The preloaded assets are keyed in the Global content manager.
            Assert.Contains("Content/Sprites/transparticle.png", FlatRedBallServices.sContentManagers["Global"].Keys);
            Assert.Contains("Content/Sounds/bubble-pop.wav", FlatRedBallServices.sContentManagers["Global"].Keys);
        }

        static FaceDot[] FloatingDots
        {
            // Queried afresh on each read, so it lists only dots still floating at that moment.
            get { return TestGame.Managed<FaceDot>().Where(dot => dot.dotStatus == FaceDot.DotStatus.floating).ToArray(); }
        }

        [Fact]
        public void APassedLevelIsSavedAndTheNextFollows()
        {
            TestGame game = TestGame.Start(null);
            game.ToGame();
            Assert.Equal("Dots: 0 / 2", TestGame.Hud[0]);
            // Every floating dot is moved to the origin before the A press; the HUD then counts
            // ten reacted against the two needed.
            foreach (FaceDot dot in FloatingDots)
                dot.Position = Vector3.Zero;
            game.Press(Button.A);
            Assert.Equal("Dots: 10 / 2", TestGame.Hud[0]);
            game.Until(() => StaticVariables.levelNumber == 2, 5);
            game.Seconds(0.1);
            // Level 2 needs 3 dots out of the 15 floating.
            Assert.Equal("Dots: 0 / 3", TestGame.Hud[0]);
            Assert.Equal(15, FloatingDots.Length);
            // The passed level 1 is now in the save file.
            Assert.Equal(1, TestGame.SavedLastLevelCleared);
        }

        [Fact]
        public void AFailedLevelIsPlayedAgain()
        {
            TestGame game = TestGame.Start(null);
            game.ToGame();
            // Level 1 has one pusher; placing it leaves none.
            game.Press(Button.X);
            Assert.Equal("Pushers: 0", TestGame.Hud[1]);
            foreach (FaceDot dot in FloatingDots)
            {
                // Dots moved to x 20 and moving right at 5 are away from where A is pressed, so
                // the level is lost.
                dot.Position = new Vector3(20, 0, 0);
                dot.Velocity = new Vector3(5, 0, 0);
            }
            game.Press(Button.A);
            // A restart gives the pusher back, within 5 s.
            game.Until(() => TestGame.Hud[1] == "Pushers: 1", 5);
            Assert.Equal(1, StaticVariables.levelNumber);
            Assert.Equal(0, TestGame.SavedLastLevelCleared);
        }

        [Fact]
        public void PushersArePlacedInsideThePlayAreaWhileAnyAreLeftAndSteerDots()
        {
            TestGame game = TestGame.Start(null);
            game.ToGame();
            game.Press(Button.DPadRight);
            // The D-pad picks the direction that new pushers will push.
            Assert.Equal("Direction: Right", TestGame.Hud[2]);
            // A second of stick up takes the cursor out of the play area, where X places nothing.
            game.Hold(new Vector2(0, 1), 1);
            game.Press(Button.X);
            Assert.Equal("Pushers: 1", TestGame.Hud[1]);
            Assert.Empty(TestGame.Managed<Modifier>());

            // 0.75 s down brings the cursor back inside; the first X places the only pusher and
            // the second finds none left.
            game.Hold(new Vector2(0, -1), 0.75);
            game.Press(Button.X);
            game.Press(Button.X);
            Assert.Equal("Pushers: 0", TestGame.Hud[1]);
            Modifier pusher = TestGame.Managed<Modifier>().Single();
            Assert.Equal(Modifier.PusherType.right, pusher.pType);

            FaceDot dot = FloatingDots[0];
            dot.Position = pusher.Position;
            game.Seconds(1 / 60.0);
            // One frame on the right pusher gives the dot an x acceleration of 20, the push that
            // RulesTests checks.
            Assert.Equal(20, dot.XAcceleration);
        }

        [Fact]
        public void PassingLevelSevenInTrialShowsTheUpsellWhoseYAndBWork()
        {
            // Six levels cleared, so the game starts at level 7.
            TestGame game = TestGame.Start(6);
            PassLevel(game, 7);
            game.Until(() => game.Screen is UpsellScreen, 1);
            game.Hold(Vector2.Zero, 1 / 60.0, Button.Y);
            Assert.True(Guide.IsVisible);
            game.Seconds(0.1);
            game.Press(Button.B);
            game.Seconds(0.1);
            Assert.IsType<MainMenuScreen>(game.Screen);
        }

        [Fact]
        public void PassingLevelSevenInTheFullGamePlaysLevelEight()
        {
            TestGame game = TestGame.Start(6);
            // Set after Start, which turns trial mode back on for every test.
            Guide.SimulateTrialMode = false;
            PassLevel(game, 7);
            game.Seconds(0.1);
            Assert.IsType<GameScreen>(game.Screen);
            // Level 8 needs 12 dots.
            Assert.Equal("Dots: 0 / 12", TestGame.Hud[0]);
        }

        static void PassLevel(TestGame game, int level)
        {
            // The caller's save makes the game start at the given level, which is checked next.
            game.ToGame();
            Assert.Equal(level, StaticVariables.levelNumber);
            // Clear of the level's block in the middle.
            game.Hold(new Vector2(0, 1), 0.25);
            foreach (FaceDot dot in FloatingDots)
                dot.Position = TestGame.Managed<Cursor>().Single().Position;
            game.Press(Button.A);
            game.Until(() => StaticVariables.levelNumber == level + 1, 5);
        }

        /// <summary>
        /// Must match the pause text exactly, as Shows compares whole strings.
        /// </summary>
        const string Paused = "Controller disconnected\nPress Start to resume";

        [Fact]
        public void ALostPadPausesTheGameAndStartResumesIt()
        {
            TestGame game = TestGame.Start(null);
            game.ToGame();
            // The pad is lost for 0.1 s, then comes back; the game stays paused.
            TestGame.Pad.Simulate(false, Vector2.Zero);
            game.Seconds(0.1);
            TestGame.Pad.Simulate(true, Vector2.Zero);
            // X while paused places no pusher, so the count stays at 1.
            game.Press(Button.X);
            Assert.True(TestGame.Shows(Paused));
            Assert.Equal("Pushers: 1", TestGame.Hud[1]);
            game.Press(Button.Start);
            Assert.False(TestGame.Shows(Paused));
            // After resuming, X works again and places the pusher.
            game.Press(Button.X);
            Assert.Equal("Pushers: 0", TestGame.Hud[1]);
        }

        [Fact]
        public void StartOnAnotherPadTakesOverFromALostOne()
        {
            TestGame game = TestGame.Start(null);
            game.ToGame();
            TestGame.Pad.Simulate(false, Vector2.Zero);
            game.Seconds(0.1);
            Xbox360GamePad secondPad = InputManager.Xbox360GamePads[1];
            // Start on pad 2 while pad 1 is lost makes pad 2 the player.
            secondPad.Simulate(true, Vector2.Zero, Button.Start);
            game.Seconds(1 / 60.0);
            // X on pad 2 now places the pusher, and the pause text is gone.
            secondPad.Simulate(true, Vector2.Zero, Button.X);
            game.Seconds(1 / 60.0);
            Assert.False(TestGame.Shows(Paused));
            Assert.Equal(1, StaticVariables.playerIndex);
            Assert.Equal("Pushers: 0", TestGame.Hud[1]);
        }

        [Fact]
        public void ASavedProfileIsReadBackAndStartPlaysTheLevelAfterItsLast()
        {
            TestGame game = TestGame.Start(4);
            game.ToGame();
            // Four levels cleared means Start plays level 5, which needs 7 dots.
            Assert.Equal(5, StaticVariables.levelNumber);
            Assert.Equal(4, PlayerClass.GetInstance().PlayerData.LastLevelCleared);
            Assert.Equal("Dots: 0 / 7", TestGame.Hud[0]);

            // Another profile signing in on the same pad plays with its own progress.
            SignedInGamer another = new SignedInGamer { Gamertag = "Another" };
            // A profile with no save file; Saved only writes one named after the user.
            SignedInGamer.SignedInGamers.Gamers[PlayerIndex.One] = another;
            SignedInGamer.RaiseSignedIn(another);
            // The sign-in event reloads PlayerClass, giving 0 for the new profile.
            Assert.Equal(0, PlayerClass.GetInstance().PlayerData.LastLevelCleared);
        }
    }
}
