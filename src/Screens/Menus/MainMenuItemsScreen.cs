using System;
using FlatRedBall;
using FlatRedBall.Audio;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Math;
using FlatRedBall.Math.Collision;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Reactions.Entities;
using Reactions.Screens;
using System.Collections.Generic;

using Keys = Microsoft.Xna.Framework.Input.Keys;
using FlatRedBall.Math.Statistics;
using Microsoft.Xna.Framework.GamerServices;
#if FRB_MDX
using System.Timers;
#endif

namespace Reactions.Screens.Menus
{
	internal class MainMenuItemsScreen : MenuScreen
	{
	    private MenuEntry start;
		private MenuEntry instructions;
	    private MenuEntry credits;
	    private MenuEntry exit;
		public int ScreenToShow;
        private Sprite xButton;
        private Text purchaseText;
        BitmapFont cFont;

        DolphinPointer dolphinPointer;

        PlayerClass p;


        public MainMenuItemsScreen()
            : base("MainMenuScreen")
        {
            cFont = new BitmapFont(@"Content/Fonts/ActionJackson_32_0", @"Content/Fonts/ActionJackson_32.fnt", "Global");


            dolphinPointer = new DolphinPointer(ContentManagerName);

            HighlightColor = new Vector3(0.84f, 0.23f, 0.45f);
            OriginalColor = new Vector3(1f, 0.89f, 0.61f);

            #region Set up items

            
			start = new MenuEntry("Start", ContentManagerName, SelectSound);
	         
            instructions = new MenuEntry("Instructions", ContentManagerName, SelectSound);


			credits = new MenuEntry("Credits", ContentManagerName, SelectSound);

			exit = new MenuEntry("Exit", ContentManagerName, SelectSound);


			start.Position = new Vector3(-17,-1f*8,0);
			 
			instructions.Position = new Vector3(6,-1f*8,0);


			credits.Position = new Vector3(-17,-1f*10,0);

			exit.Position = new Vector3(6,-1f*10,0);

            MenuEntries.Add(start);
			MenuEntries.Add(instructions);
            MenuEntries.Add(credits);
            MenuEntries.Add(exit);

            SetTextScale(1, 1);
            #endregion

            if (Guide.IsTrialMode == true)
            {
                purchaseText = TextManager.AddText("To Purchase\npress 'Y'", cFont);
                purchaseText.Position = new Vector3(-5f, -1f * 6.5f, 0);
                purchaseText.SetColor(0.06f, 0.67f, 0.55f);
                purchaseText.SetPixelPerfectScale(SpriteManager.Camera);
                xButton = SpriteManager.AddSprite(@"Content/Sprites/xboxControllerButtonY", ContentManagerName);
                xButton.Position = new Vector3(-6f, -1f * 6.5f, 0);
            }

            p = PlayerClass.GetInstance();
        }


        #region Initialize
        public override void Initialize()
        {
            base.Initialize();
        }
        #endregion

        #region Activity
        public override void Activity(bool firstTimeCalled)
		{

            dolphinPointer.Activity(MenuEntries[selectedEntry].Position);
                
            start.Position = new Vector3(-17, -1f * 8, 0);

            instructions.Position = new Vector3(6, -1f * 8, 0);


            credits.Position = new Vector3(-17, -1f * 10, 0);

            exit.Position = new Vector3(6, -1f * 10, 0);

            if (Guide.IsTrialMode == true)
            {
                purchaseText.Position = new Vector3(-5f, -1f * 6.5f, 0);
                xButton.Position = new Vector3(-6f, -1f * 6.5f, 0);
            }

            #region Input
			if (controller != null)
			{
				if (controller.IsKeyPressed(Xbox360GamePad.Button.A) || 
					controller.IsKeyPressed(Xbox360GamePad.Button.Start))
				{
					switch (selectedEntry)
					{
                        case (0):
                            {
                                StartGame = true;

                                if (p.PlayerData != null)
                                {
                                    StaticVariables.levelNumber = p.PlayerData.LastLevelCleared + 1;
                                }

                                else
                                {
                                    StaticVariables.levelNumber = 1;
                                }


                                break;
                            }

                        case (1):
                            {
                                //Instructions Screen
                                MainMenuScreen.screenneedingfocus = 1;
                                this.Shift(30, 0, 0);
                                break;
                            }

                        case (2):
                            {
                                //Credit Screen
                                MainMenuScreen.screenneedingfocus = 2;
                                this.Shift(30, 0, 0);
                                break;
                            }
                        case (3):
							//Quit
							FlatRedBallServices.Game.Exit();
							break;
					}
				}

                if (controller.IsKeyPressed(Xbox360GamePad.Button.Y))
                {
                    if (Guide.IsTrialMode == true)
                    {
                        if (controller.CanBuyGame(StaticVariables.pIndex))
                        {

                            try
                            {
                                //Trying to buy the game
                                Guide.ShowMarketplace(StaticVariables.pIndex);
                            }

                            catch { }
                        }

                        else
                        {


                            try
                            {
                                String text = "In order to purchase our lovely game, you first need to sign in to an account with the proper credentials";
                                String caption = "Account";
                                string[] str = new string[] { "Ok" };

                                Guide.BeginShowMessageBox(caption, text, str, 0, MessageBoxIcon.Error,
                                    delegate(IAsyncResult result)
                                    {
                                        Guide.EndShowMessageBox(result);
                                    }, null);
                            }

                            catch { }
                        }
                    }
                }
            }
            #endregion

            if (Guide.IsTrialMode == false && xButton != null)
            {
                //Purchase the game
                TextManager.RemoveText(purchaseText);
                SpriteManager.RemoveSprite(xButton);
            }
             

                        

			base.Activity(firstTimeCalled);
		}
        #endregion

        #region Destroy
        public override void Destroy()
        {
            dolphinPointer.Destroy();
            SpriteManager.RemoveSprite(xButton);
            TextManager.RemoveText(purchaseText);


            base.Destroy();
        }
        #endregion
        public override void Shift(float x, float y, float z)
        {
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].X = x;
            }
            dolphinPointer.X = x * 2;

            if (Guide.IsTrialMode == true)
            {
                purchaseText.X = x;
                xButton.X = x * 2;
            }

            base.Shift(x, y, z);
        }
    
    }
}

namespace Reactions.Screens.Menus
{
    using FlatRedBall.Graphics;
    using Reactions.Entities;
    using System.Collections.Generic;

    internal class MainMenuBackground
    {
        #region Fields
        private string contentManagerName;
        //Background stuff
        Sprite backgroundTexture;
        Sprite happyFunTime;
        Sprite graviDot;
        Sprite graviDotBacking;

        //Clouds
        Cloud smileyCloudLeft;
        Cloud smileyCloudRight;
        Cloud cloudOne;
        Cloud cloudTwo;
        Cloud cloudThree;
        Cloud cloudFour;
        List<Cloud> cloudList;
        #endregion

        #region Constructor
        public MainMenuBackground(string ContentManagerName)
        {
            contentManagerName = ContentManagerName;
            cloudList = new List<Cloud>();
            BackgroundSetup();
            CloudSetup();
            FunTimeSetup();
        }
        #endregion

        #region Methods
        void BackgroundSetup()
        {
            backgroundTexture = SpriteManager.AddSprite(@"Content/Sprites/MenuSprites/menu-bg-03", contentManagerName);
            backgroundTexture.ScaleX = 30.0f;
            backgroundTexture.ScaleY = 17.0f;
            backgroundTexture.Y = 0;
        }

        void CloudSetup()
        {
            cloudOne = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-left", contentManagerName);
            cloudTwo = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-right", contentManagerName);

            int cloudRandomizer = FlatRedBallServices.Random.Next(1, 3);

            if (cloudRandomizer < 2)
            {
                cloudThree = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-left", contentManagerName);
                cloudFour = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-right", contentManagerName);
            }

            else
            {
                cloudThree = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-right", contentManagerName);
                cloudFour = new Cloud(@"Content/Sprites/MenuSprites/cloud-top-left", contentManagerName);
            }

            smileyCloudLeft = new Cloud(@"Content/Sprites/MenuSprites/cloud-bottom-left", contentManagerName);
            smileyCloudRight = new Cloud(@"Content/Sprites/MenuSprites/cloud-bottom-right", contentManagerName);
            smileyCloudLeft.CloudTexture.ScaleX = 4;
            smileyCloudLeft.CloudTexture.ScaleY = 3;
            smileyCloudLeft.X = -14;
            smileyCloudLeft.Y = -4;
            smileyCloudRight.CloudTexture.ScaleX = 4;
            smileyCloudRight.CloudTexture.ScaleY = 3;
            smileyCloudRight.X = 14;
            smileyCloudRight.Y = -4;

            cloudList.Add(cloudOne);
            cloudList.Add(cloudTwo);
            cloudList.Add(cloudThree);
            cloudList.Add(cloudFour);

            foreach (Cloud cloud in cloudList)
            {
                cloud.CloudActivation();
                cloud.CloudTexture.ScaleX = 4;
                cloud.CloudTexture.ScaleY = 3;
            }

            smileyCloudLeft.JustFloat = true;
            smileyCloudRight.JustFloat = true;

            cloudList.Add(smileyCloudLeft);
            cloudList.Add(smileyCloudRight);
        }

        void FunTimeSetup()
        {
            happyFunTime = SpriteManager.AddSprite(@"Content/Sprites/MenuSprites/menu-super-happy-fun-time", contentManagerName);
            happyFunTime.Y = 6;
            happyFunTime.ScaleX = 16;
            happyFunTime.ScaleY = 9;
            happyFunTime.Alpha = 0;

            happyFunTime.Instructions.Add(new Instruction<Sprite, float>(happyFunTime, "AlphaRate", 1, TimeManager.CurrentTime + 3));

            graviDotBacking = SpriteManager.AddSprite(@"Content/Sprites/MenuSprites/gravi-dot-sphere", contentManagerName);
            graviDotBacking.ScaleX = 8;
            graviDotBacking.ScaleY = 8;
            graviDotBacking.Alpha = .5f;

            graviDot = SpriteManager.AddSprite(@"Content/Sprites/MenuSprites/spherical-gravi-dot-type", contentManagerName);
            graviDot.Alpha = .8f;
            graviDot.ScaleX = 8;
            graviDot.ScaleY = 8;
        }

        public void Activity()
        {
            foreach (Cloud cloud in cloudList)
            {
                cloud.Activity();
            }
        }

        public void Destroy()
        {
            for (int i = cloudList.Count - 1; i > -1; i--)
            {
                cloudList[i].Destroy();
            }
            smileyCloudLeft.Destroy();
            smileyCloudRight.Destroy();
            SpriteManager.RemoveSprite(happyFunTime);
            SpriteManager.RemoveSprite(graviDotBacking);
            SpriteManager.RemoveSprite(graviDot);
            SpriteManager.RemoveSprite(backgroundTexture);
        }

        #endregion
    }
}
