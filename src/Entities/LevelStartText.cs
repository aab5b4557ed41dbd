/*
 * Shows the pre-level goal banner: four Text objects form one row with the needed count, "out of"
 * and the starting count, placed beside an intro line, and the whole group fades in, holds, then
 * fades out. InitializeNewLevel must be called first to fill the texts and start the fade. The
 * owner then calls Activity every frame until it returns false, and Destroy removes the texts
 * afterwards.
 */
using FlatRedBall;
using FlatRedBall.Graphics;

using Reactions.Screens.GameScreens;
using FlatRedBall.Math;


namespace Reactions.Entities
{
	class LevelStartText : PositionedObject
	{
        Text InitialText;
        Text dotsNeededText;
        Text dotsStartingText;
        Text etcText;
        State state;
        /// <summary>
        /// Alpha change per second. At 0.7, fading from 0 to 1 takes about 1.43 s, so the full
        /// banner lasts about 1.43 + 1.25 + 1.43 ≈ 4.1 s.
        /// </summary>
        float fadingRate = .7f;
        double waitingTime;

        BitmapFont font;
        public LevelStartText()
		{
            font = new BitmapFont("Content/Fonts/JIChubbyCaps_32_0", "Content/Fonts/JIChubbyCaps_32.fnt", FlatRedBallServices.GlobalContentManager);

            InitialText = TextManager.AddText("", font);
            InitialText.SetColor(0.94f, 0.33f, 0.45f);
            InitialText.Position = new Microsoft.Xna.Framework.Vector3(-10, 0, 0);

            dotsNeededText = TextManager.AddText("", font);
            dotsStartingText = TextManager.AddText("", font);
            etcText = TextManager.AddText("", font);
            etcText.SetColor(0.94f, 0.33f, 0.45f);




            InitialText.NewLineDistance = 2f;
            // Each text is attached to the one before it, so moving InitialText moves the whole
            // chain, and each RelativeX is an offset from its parent rather than from the screen.
            dotsNeededText.AttachTo(InitialText, false);
            dotsNeededText.RelativeX = 10f;
            dotsNeededText.RelativeY = 1f;
            etcText.AttachTo(dotsNeededText, false);
            etcText.RelativeX = 4f;

            dotsStartingText.AttachTo(etcText, false);
            dotsStartingText.RelativeX = 11;

            dotsNeededText.SetColor(1, 0, 0);
            dotsStartingText.SetColor(1, 0, 0);
		}


        public void InitializeNewLevel(int dotsNeeded, int dotsStarting)
        {
            dotsStartingText.DisplayText = dotsStarting.ToString();
            dotsNeededText.DisplayText = dotsNeeded.ToString();
            // These offsets replace the constructor's 4 for etcText and 11 for dotsStartingText,
            // so the values set here are the ones shown once a level starts.
            dotsNeededText.RelativeX = 10f;
            dotsNeededText.RelativeY = 1f;
            etcText.RelativeX = 2f;
            dotsStartingText.RelativeX = 9;
            etcText.DisplayText = "out of ";
            InitialText.DisplayText = "You need\nto complete the level";
            InitialText.Alpha = 0;
            dotsNeededText.Alpha = 0;
            dotsStartingText.Alpha = 0;
            etcText.Alpha = 0;
            SetFadingRate(fadingRate);
            InitialText.HorizontalAlignment = HorizontalAlignment.Left;
            state = State.fadingIn;

        }

        public bool Activity()
        {
            switch (state)
            {
                case State.fadingIn:
                    // Only InitialText's alpha decides the phase. All four texts start at 0 with
                    // one shared rate, so they reach each alpha together. The test needs Alpha to
                    // land exactly on 1.
                    if (InitialText.Alpha == 1)
                    {
                        state = State.waiting;
                        waitingTime = TimeManager.CurrentTime + 1.25;
                        InitialText.AlphaRate = 0;
                    }
                    break;
                case State.waiting:
                    if (TimeManager.CurrentTime > waitingTime)
                    {
                        state = State.fadingOut;
                        SetFadingRate(-fadingRate);
                    }
                    break;
                case State.fadingOut:
                    if (InitialText.Alpha <= 0)
                    {
                        InitialText.AlphaRate = 0;
                        // Returning false tells the caller the banner has finished. Every other
                        // frame returns true.
                        return false;
                    }
                    break;
            }
            return true;
        }
        
        private void SetFadingRate(float rate)
        {
            InitialText.AlphaRate = rate;
            dotsNeededText.AlphaRate = rate;
            dotsStartingText.AlphaRate = rate;
            etcText.AlphaRate = rate;
        }
        public void Destroy()
        {
            TextManager.RemoveText(InitialText);
            TextManager.RemoveText(dotsNeededText);
            TextManager.RemoveText(dotsStartingText);
            TextManager.RemoveText(etcText);
        }
        enum State
        {
            fadingIn,
            waiting,
            fadingOut
        }
	}
}
