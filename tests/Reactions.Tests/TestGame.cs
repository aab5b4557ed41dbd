using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Reactions.Screens;
using Reactions.Screens.Menus;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reactions.Tests
{
    /// <summary>
    /// The real game, run a frame at a time (1/60 s of game time, without waiting), with pad 1
    /// held through the pad stand-in and saves in a temporary folder. One game serves every
    /// test, started afresh for each: MonoGame's sound does not come back after a game is
    /// disposed.
    /// </summary>
    class TestGame : Game1
    {
        static TestGame sGame;

        static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "reactions-tests-" + Environment.ProcessId);
        static readonly TimeSpan FrameTime = TimeSpan.FromSeconds(1 / 60.0);
        // What MonoGame's own loop does each frame: run the graphics work that other threads
        // (LoadingScreen's worker) queued for this one.
        static readonly System.Reflection.MethodInfo RunQueuedGraphicsWork = typeof(Game).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        TimeSpan mTotal;

        TestGame()
        {
            Environment.SetEnvironmentVariable("REACTIONS_SAVE_FOLDER", SaveFolder);
            RunOneFrame();
        }

        /// <summary>
        /// The game from its start, at the splash screen, in trial mode, signed out, with the
        /// profile's save file as given (none for null).
        /// </summary>
        public static TestGame Start(int? lastLevelCleared)
        {
            Saved(lastLevelCleared);
            Guide.SimulateTrialMode = true;
            // As in a new process: nobody signed in, nothing listening to sign-ins, a new PlayerClass.
            const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            SignedInGamer.SignedInGamers.Gamers.Clear();
            typeof(SignedInGamer).GetField("SignedIn", Hidden).SetValue(null, null);
            typeof(SignedInGamer).GetField("SignedOut", Hidden).SetValue(null, null);
            typeof(PlayerClass).GetField("instance", Hidden).SetValue(null, Activator.CreateInstance(typeof(PlayerClass), true));
            if (sGame == null)
                sGame = new TestGame();
            else
                sGame.Initialize();
            return sGame;
        }

        public static Xbox360GamePad Pad
        {
            get { return InputManager.Xbox360GamePads[0]; }
        }

        public Screen Screen
        {
            get { return ScreenManager.CurrentScreen; }
        }

        public void Seconds(double seconds)
        {
            for (int i = 0; i < (int)System.Math.Round(seconds * 60); i++)
            {
                mTotal += FrameTime;
                Update(new GameTime(mTotal, FrameTime));
                RunQueuedGraphicsWork.Invoke(null, null);
            }
        }

        /// <summary>
        /// Frames until the condition holds; each frame also gives a worker thread a moment.
        /// </summary>
        public void Until(Func<bool> condition, double seconds)
        {
            for (int i = 0; i < seconds * 60 && !condition(); i++)
            {
                Seconds(1 / 60.0);
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(condition(), "not reached in " + seconds + " s");
        }

        /// <summary>
        /// Pushes the buttons for a frame, then lets go for a frame.
        /// </summary>
        public void Press(params Xbox360GamePad.Button[] buttons)
        {
            Hold(Vector2.Zero, 1 / 60.0, buttons);
            Hold(Vector2.Zero, 1 / 60.0);
        }

        public void Hold(Vector2 leftStick, double seconds, params Xbox360GamePad.Button[] buttons)
        {
            Pad.Simulate(true, leftStick, buttons);
            Seconds(seconds);
            Pad.Simulate(true, Vector2.Zero);
        }

        public static IEnumerable<T> Managed<T>()
        {
            return Managers.Objects.OfType<T>();
        }

        public static bool Shows(string text)
        {
            return Managed<Text>().Any(shown => shown.DisplayText == text);
        }

        /// <summary>
        /// The play HUD's lines, as "Dots: 0 / 2", "Pushers: 1" and "Direction: Up".
        /// </summary>
        public static string[] Hud
        {
            get { return Managed<Text>().Single(text => text.DisplayText != null && text.DisplayText.StartsWith("Dots")).DisplayText.Split('\n'); }
        }

        public static string SaveFile
        {
            get
            {
                Directory.CreateDirectory(SaveFolder);
                return Directory.GetFiles(SaveFolder, "*.xml", SearchOption.AllDirectories).SingleOrDefault();
            }
        }

        public static int? SavedLastLevelCleared
        {
            get { return SaveFile == null ? null : int.Parse(System.Xml.Linq.XDocument.Load(SaveFile).Root.Element("LastLevelCleared").Value); }
        }

        static void Saved(int? lastLevelCleared)
        {
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
            if (lastLevelCleared == null)
                return;
            string container = Path.Combine(SaveFolder, (string)typeof(PlayerClass).GetField("GAME_CONTAINER",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
            Directory.CreateDirectory(container);
            File.WriteAllText(Path.Combine(container, Environment.UserName + ".xml"),
                "<PlayerSaveData><GamerTag>" + Environment.UserName + "</GamerTag><LastLevelCleared>" + lastLevelCleared + "</LastLevelCleared><HighScore>0</HighScore></PlayerSaveData>");
        }

        public void ToStartScreen()
        {
            Press(Xbox360GamePad.Button.A);
            Until(() => Screen.GetType().Name == "FrbSplashScreen", 2);
            Press(Xbox360GamePad.Button.A);
            Until(() => Screen is StartScreen, 2);
        }

        /// <summary>
        /// Start on the start screen, then the frames that the sign-in and the save device take.
        /// </summary>
        public void ToMainMenu()
        {
            ToStartScreen();
            Press(Xbox360GamePad.Button.Start);
            Seconds(0.2);
            Assert.IsType<MainMenuScreen>(Screen);
        }

        public void ToGame()
        {
            ToMainMenu();
            Press(Xbox360GamePad.Button.Start);
            Until(() => Screen is Reactions.Screens.GameScreens.GameScreen, 3);
        }
    }
}
