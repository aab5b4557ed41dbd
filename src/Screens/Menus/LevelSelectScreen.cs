/*
 * Shows four instruction pages one at a time over a dimmed backdrop. The A and X buttons page
 * forward and back, and B closes the screen. Every page starts parked at X = 100, and Activity
 * brings only the page at screenToShow to the origin while sending the page it leaves back to 100.
 * Closing drops focus, shifts the visible pieces to X = 100 and sets
 * MainMenuScreen.screenneedingfocus to 0. Destroy removes every sprite and text this screen added
 * before the base cleanup runs.
 */
using FlatRedBall;
using FlatRedBall.Input;

using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Texture;

using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;
using Microsoft.Xna.Framework.Graphics;


namespace Reactions.Screens.Menus
{
    public class LevelSelectScreen : MenuScreen
    {
        Sprite mBackground;

        Sprite screenOne;
        Sprite screenTwo;
        Sprite screenThree;
        Sprite screenFour;

        SpriteList screenList;

        /// <summary>
        /// Index into screenList of the page on view. The checks in Activity keep it between 0 and
        /// screenList.Count - 1.
        /// </summary>
        int screenToShow;

        Sprite aButton;
        Sprite bButton;
        Sprite xButton;

        Text aButtonText;
        Text bButtonText;
        Text xButtonText;

        Text screenShowing;

        Texture2D backgroundTexture;
        BitmapFont cFont;

        public LevelSelectScreen()
            : base("LevelSelectScreen")
        {
            Initialize();
        }

        public override void Initialize()
        {
            cFont = new BitmapFont("Content/Fonts/ActionJackson_64_0", "Content/Fonts/ActionJackson_64.fnt", "Global");

            // Builds a 64 by 64 solid black texture in code and registers it as a disposable under
            // this screen's content manager, so it is released with that content.
            var image = new ImageData(64, 64);

            image.Fill(Microsoft.Xna.Framework.Color.Black);

            backgroundTexture = image.ToTexture2D();
            backgroundTexture.Name = "MyDynamicTexture";

            FlatRedBallServices.AddDisposable(backgroundTexture.Name, backgroundTexture, ContentManagerName);
            
            mBackground = SpriteManager.AddSprite(backgroundTexture);
           
            // Scales of 32 by 18 span 64 by 36 world units. At 0.7 alpha the backdrop darkens
            // whatever is behind it.
            mBackground.ScaleX = 32;
            mBackground.ScaleY = 18;
            mBackground.Alpha = .7f;

            screenList = new SpriteList();

            screenToShow = 0;

            screenList.Add(SpriteManager.AddSprite("Content/Sprites/MenuSprites/Instructions_01", ContentManagerName));
            screenList.Add(SpriteManager.AddSprite("Content/Sprites/MenuSprites/Instructions_02", ContentManagerName));
            screenList.Add(SpriteManager.AddSprite("Content/Sprites/MenuSprites/Instructions_03", ContentManagerName));
            screenList.Add(SpriteManager.AddSprite("Content/Sprites/MenuSprites/Instructions_04", ContentManagerName));

            foreach (Sprite s in screenList)
            {
                s.ScaleX = 32;
                s.ScaleY = 18;
                // X = 100 keeps every page out of view until Activity brings the current one to
                // the origin.
                s.X = 100;
            }

        
            aButton = SpriteManager.AddSprite("Content/Sprites/xboxControllerButtonA", ContentManagerName);
            bButton = SpriteManager.AddSprite("Content/Sprites/xboxControllerButtonB", ContentManagerName);
            xButton = SpriteManager.AddSprite("Content/Sprites/xboxControllerButtonX", ContentManagerName);

            aButtonText = TextManager.AddText("Next Page", bitmapFontSmall);
            bButtonText = TextManager.AddText("Main Menu", bitmapFontSmall);
            xButtonText = TextManager.AddText("Prev. Page", bitmapFontSmall);

            aButtonText.AttachTo(aButton, false);
            aButtonText.RelativeX = 1.0f;
            
            bButtonText.AttachTo(bButton, false);
            bButtonText.RelativeX = 1.0f;

            xButtonText.AttachTo(xButton, false);
            xButtonText.RelativeX = 1.0f;

            // Activity resets these buttons to slightly different X values on every call, so these
            // values hold only until the first call.
            aButton.Position = new Microsoft.Xna.Framework.Vector3(10, -13, 0);
            bButton.Position = new Microsoft.Xna.Framework.Vector3(-10, -13, 0);
            xButton.Position = new Microsoft.Xna.Framework.Vector3(-15, -13, 0);

            // The label is one-based, showing the current page over the total: index 0 of four
            // pages shows 1 / 4.
            screenShowing = TextManager.AddText((screenToShow + 1).ToString() + " / " + screenList.Count.ToString());
            screenShowing.Font = cFont;
            screenShowing.HorizontalAlignment = FlatRedBall.Graphics.HorizontalAlignment.Center;
            screenShowing.SetPixelPerfectScale(SpriteManager.Camera);
            SetTextScale(1f, 2.0f);

            // Don't delete this call!!!
            base.Initialize();
        }

        public override void Activity (bool firstTimeCalled)
        {
            
        
            if (controller.IsKeyPressed(Xbox360GamePad.Button.A))
            {
                // For example, on index 1, pressing A moves to index 2 and sends page 1 back to X
                // = 100. On the last page, index 3, A does nothing.
                if (screenToShow < screenList.Count - 1)
                {
                    screenToShow++;
                    screenList[screenToShow - 1].X = 100;
                }
            }

            if (controller.IsKeyPressed(Xbox360GamePad.Button.X))
            {
                if (screenToShow > 0)
                {

                    screenToShow--;
                    screenList[screenToShow + 1].X = 100;
                }
            }

            screenShowing.DisplayText = (screenToShow + 1).ToString() + " / " + screenList.Count.ToString();

            // These positions are reapplied on every call, so anything moved elsewhere returns
            // here on the next call.
            screenShowing.Position = new Microsoft.Xna.Framework.Vector3 (0,-11,0);
            screenList[screenToShow].Position = new Microsoft.Xna.Framework.Vector3 (0,0,0);
            mBackground.Position = new Microsoft.Xna.Framework.Vector3(0, 0, 0);

            aButton.Position = new Microsoft.Xna.Framework.Vector3(10, -13, 0);
            bButton.Position = new Microsoft.Xna.Framework.Vector3(-5, -13, 0);
            xButton.Position = new Microsoft.Xna.Framework.Vector3(-20, -13, 0);

            if (controller.IsKeyPressed(Xbox360GamePad.Button.B))
            {
                HasFocus = false;
                // Shift(100, 0, 0) parks the background, current page, buttons and label at X =
                // 100.
                Shift(100, 0, 0);
                MainMenuScreen.screenneedingfocus = 0;
            }
			base.Activity(firstTimeCalled);

            
        }

		public override void Destroy()
		{
			SpriteManager.RemoveSprite(mBackground);


            SpriteManager.RemoveSprite(bButton);
            SpriteManager.RemoveSprite(aButton);
            SpriteManager.RemoveSprite(xButton);

            // The loop counts down, so it still works if removing a sprite also takes it out of
            // screenList.
            for (int i = screenList.Count - 1; i > -1; i--)
            {
                SpriteManager.RemoveSprite(screenList[i]);
            }

            TextManager.RemoveText(bButtonText);
            TextManager.RemoveText(aButtonText);
            TextManager.RemoveText(xButtonText);

            TextManager.RemoveText(screenShowing);
			base.Destroy();
		}

        public override void Shift(float x, float y, float z)
        {
            mBackground.X = x;
            // Only the current page is moved, because the others already sit at X = 100. Only X is
            // set here; y and z are passed on to the base class.
            screenList[screenToShow].X = x;

            aButton.X = x;
            bButton.X = x;
            xButton.X = x;

            screenShowing.X = x;
            base.Shift(x, y, z);
        }


    }
}
