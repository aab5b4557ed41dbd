using FlatRedBall.Graphics;

namespace Reactions.Screens.Menus
{
    /// <summary>
    /// "Press Start": the pad that presses it becomes the player's, who is then signed in, and
    /// the main menu follows.
    /// </summary>
    public class StartScreen : Screen
    {
        Text pressStart;
        InputObject gamePad;

        public StartScreen() : base("StartScreen") { }

        public override void Initialize()
        {
            pressStart = TextManager.AddText("Press Start");
            pressStart.HorizontalAlignment = HorizontalAlignment.Center;
            gamePad = new InputObject();
            base.Initialize();
        }

        public override void Activity(bool firstTimeCalled)
        {
            if (gamePad.DetectPlayerIndex())
            {
                PlayerClass.GetInstance().InitializePlayer();
                IsActivityFinished = true;
                NextScreen = typeof(MainMenuScreen).FullName;
            }
            base.Activity(firstTimeCalled);
        }

        public override void Destroy()
        {
            TextManager.RemoveText(pressStart);
            base.Destroy();
        }
    }
}
