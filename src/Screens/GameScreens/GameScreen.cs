using FlatRedBall.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Reactions.Entities;
using Reactions.Screens.Menus;

namespace Reactions.Screens.GameScreens
{
    /// <summary>
    /// Plays the levels: the banner, the play area and its counts. A passed level saves the
    /// progress and builds the next, a failed one is built again; a lost pad pauses the game.
    /// </summary>
    public class GameScreen : Screen
    {
        InputObject gamePad;
        PlayArea playArea;
        LevelStartText levelStartText;
        bool bannerShowing;
        Text hudText;
        Text pausedText;
        int? lostPad;

        public GameScreen() : base("GameScreen") { }

        public override void Initialize()
        {
            // Past the last level of the table, play starts at level 1 again.
            if (StaticVariables.levelNumber > StaticVariables.gameLevels.Length)
            {
                StaticVariables.levelNumber = 1;
            }
            gamePad = new InputObject();
            playArea = new PlayArea(ContentManagerName, ref gamePad);
            levelStartText = new LevelStartText();
            ShowBanner();

            hudText = TextManager.AddText("");
            hudText.Position = new Microsoft.Xna.Framework.Vector3(-22, 12, 0);
            pausedText = TextManager.AddText("");
            pausedText.HorizontalAlignment = HorizontalAlignment.Center;
            base.Initialize();
        }

        public override void Activity(bool firstTimeCalled)
        {
            // A lost pad pauses the game until Start on any pad; a pad other than the lost one
            // gets its own input and the level from its start.
            if (lostPad == null && !gamePad.CheckConnectedControl())
            {
                lostPad = StaticVariables.playerIndex;
                pausedText.DisplayText = "Controller disconnected\nPress Start to resume";
            }
            if (lostPad != null)
            {
                if (!gamePad.DetectPlayerIndex())
                {
                    base.Activity(firstTimeCalled);
                    return;
                }
                pausedText.DisplayText = "";
                if (StaticVariables.playerIndex != lostPad)
                {
                    playArea.Destroy();
                    gamePad = new InputObject();
                    playArea = new PlayArea(ContentManagerName, ref gamePad);
                    ShowBanner();
                }
                lostPad = null;
            }

            if (bannerShowing)
            {
                bannerShowing = levelStartText.Activity();
            }

            if (playArea.Activity())
            {
                LevelOver();
            }

            hudText.DisplayText = "Dots: " + playArea.DotsReacted + " / " + playArea.DotsNeeded +
                "\nPushers: " + playArea.ModsAvailable +
                "\nDirection: " + playArea.ModifierDirectionString;
            gamePad.Activity();
            base.Activity(firstTimeCalled);
        }

        /// <summary>
        /// A passed level is saved and the next one follows: the upsell once a trial reaches
        /// level 8, the main menu after the last level. A failed level is played again.
        /// </summary>
        void LevelOver()
        {
            if (playArea.LevelPassedStatus())
            {
                PlayerClass.GetInstance().SetNewLevelCleared(StaticVariables.levelNumber);
                StaticVariables.levelNumber++;
            }
            if (Guide.IsTrialMode && StaticVariables.levelNumber >= 8)
            {
                IsActivityFinished = true;
                NextScreen = typeof(UpsellScreen).FullName;
            }
            else if (StaticVariables.levelNumber > StaticVariables.gameLevels.Length)
            {
                IsActivityFinished = true;
                NextScreen = typeof(MainMenuScreen).FullName;
            }
            else
            {
                playArea.ResetPlayArea();
                ShowBanner();
            }
            gamePad.StartVibration(0.5f);
        }

        void ShowBanner()
        {
            levelStartText.InitializeNewLevel(playArea.DotsNeeded, playArea.CurrentLevel.startingDots);
            bannerShowing = true;
        }

        public override void Destroy()
        {
            gamePad.StopVibration();
            playArea.Destroy();
            levelStartText.Destroy();
            TextManager.RemoveText(hudText);
            TextManager.RemoveText(pausedText);
            base.Destroy();
        }
    }
}
