/*
 * Sets a 1280x720 back buffer, starts FlatRedBall and then the first screen, and each frame
 * updates the engine before the player and the current screen, leaving all drawing to the engine.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using FlatRedBall;
using Reactions.Screens;
using Reactions.Screens.SplashScreens;

namespace Reactions
{
    /// <summary>
    /// The game: a 1280x720 window that runs the engine, the player and the screens each frame,
    /// starting at the splash screen.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // GameScreen reads Guide.IsTrialMode, which needs this component running.
            Components.Add(new GamerServicesComponent(this));
        }

        protected override void Initialize()
        {
            // The engine must be up before Start, which creates and initializes the first screen
            // at once.
            FlatRedBallServices.InitializeFlatRedBall(this, graphics);
            ScreenManager.Start(typeof(CE_SplashScreen).FullName);
            base.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            FlatRedBallServices.Update(gameTime);
            PlayerClass.GetInstance().Activity();
            ScreenManager.Activity();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            FlatRedBallServices.Draw();
            base.Draw(gameTime);
        }
    }
}
