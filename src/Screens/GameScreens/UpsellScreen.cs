/*
 * Shows a full-screen sell image and polls one InputObject each frame until it leaves for the main
 * menu. It leaves on a B press, or on any frame where the game is no longer in trial mode. A Y
 * press during trial mode either opens the marketplace for StaticVariables.pIndex or shows a
 * sign-in message box. Initialize creates the font, background and input object, Activity does the
 * polling, and Destroy removes the background sprite.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.IO;
using FlatRedBall.Performance.Measurement;
using FlatRedBall.Localization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Debug = System.Diagnostics.Debug;

namespace Reactions.Screens.GameScreens
{
    public class UpsellScreen : Screen
    {
        #region Fields
        Sprite mBackground;
        BitmapFont font;
        InputObject gamePad;
        #endregion
        public UpsellScreen():base("Upsell"){}
        public override void Initialize()
        {
            font = new BitmapFont(@"Content/Fonts/ActionJackson_64_0", @"Content/Fonts/ActionJackson_64.fnt", "Global");
          
            mBackground = SpriteManager.AddSprite(@"Content/Sprites/MenuSprites/sell-screen", ContentManagerName);
            // FlatRedBall scales are half-extents, so the background spans 60 by 34 world units, a
            // ratio of about 1.76.
            mBackground.ScaleX = 30;
            mBackground.ScaleY = 17;
            gamePad = new InputObject();
            base.Initialize();
        }

        public override void Activity(bool firstTimeCalled)
        {
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.B))
            {
                IsActivityFinished = true;
                NextScreen = "Reactions.Screens.Menus.MainMenuScreen";
            }
            // Y only acts while Guide.IsTrialMode is true, so a full-mode game never reaches the
            // purchase or sign-in paths.
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.Y) && Guide.IsTrialMode)
            {
                // Which branch runs depends only on CanBuyGame for the stored player index: true
                // opens the marketplace, false explains that a suitable account is needed.
                if (gamePad.CanBuyGame(StaticVariables.pIndex))
                {
                    try
                    {
                        Guide.ShowMarketplace(StaticVariables.pIndex);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // BeginShowMessageBox returns at once, and the callback calls
                        // EndShowMessageBox to complete the asynchronous call once the player
                        // dismisses the box.
                        Guide.BeginShowMessageBox("Account", "In order to purchase our lovely game, you first need to sign in to an " +
                            "account with the proper credentials", new string[] { "Ok" }, 0, MessageBoxIcon.Error, result =>
                            {
                                Guide.EndShowMessageBox(result);
                            }, null);
                    }
                    catch
                    {
                    }
                }
            }
            // This check runs every frame, so the screen exits as soon as the game leaves trial
            // mode, for example after a purchase. If the game is never in trial mode, it exits on
            // the first frame.
            if (!Guide.IsTrialMode)
            {
                IsActivityFinished = true;
                NextScreen = "Reactions.Screens.Menus.MainMenuScreen";
            }

            base.Activity(firstTimeCalled);

        }

        /// <summary>
        /// Only the background sprite is removed here, and base.Destroy runs afterwards.
        /// </summary>
        public override void Destroy()
        {
            SpriteManager.RemoveSprite(mBackground);
            base.Destroy();
        }
    }
}
