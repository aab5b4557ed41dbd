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
using Debug = System.Diagnostics.Debug;
using Reactions.Entities;
using System.Threading;

namespace Reactions.Screens.Menus
{
	/// <summary>
	/// Preloads shared content on a worker thread, then moves on to the game screen once that
	/// thread finishes.
	/// </summary>
	internal class LoadingScreen : Screen
	{
        #region Variables
        private string preloadContentManagerName;
        private Thread thread;
        private LoadingEntity loader;
        /// <summary>
        /// threadAlive is written by the worker and read by the game thread each frame.
        /// </summary>
        private bool threadAlive, loadDone;
        #endregion
        public LoadingScreen() : base("LoadingScreen")
        {

        }
        public override void Initialize()
		{
            // Everything loads into the "Global" content manager so the game screen can reuse it
            // without loading it again.
            preloadContentManagerName = "Global";
            loader = new LoadingEntity(5f);
            base.Initialize();
		}

        public override void Activity(bool firstTimeCalled)
		{
            // The worker is started only once, on the first Activity call.
            if(firstTimeCalled)
            {
                StartThread();
            }
            // Ends the screen once LoadContent has cleared threadAlive after its last load.
            if (!threadAlive)
            {
                IsActivityFinished = true;
                NextScreen = "Reactions.Screens.GameScreens.GameScreen";
            }

            base.Activity(firstTimeCalled);
		}

        public override void Destroy()
		{
            // Destroy assumes Activity ran at least once; otherwise thread is null here. The worker
            // has finished by then, so this does not wait.
            thread.Join();
            loader.Destroy();
			base.Destroy();
		}
        #region Custom Code

        private void StartThread()
        {
            thread = new Thread(LoadContent);
            // Set before the worker starts, so a worker that finishes at once still clears it.
            threadAlive = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread; the order of the loads does not matter, only that all finish
        /// before threadAlive is cleared.
        /// </summary>
        private void LoadContent()
        {
#if XBOX
            int[] core5 = new[] { 5 };
            // Xbox 360 only: pins the worker to hardware thread 5.
            thread.SetProcessorAffinity(core5);
#endif

            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/transparticle", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/MenuSprites/gravi-dot-sphere", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Animations/Modifier/modifier-128px", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/ParticleSprites/star-01", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/ParticleSprites/star-02", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/ParticleSprites/star-04", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/ParticleSprites/star-08", preloadContentManagerName);
            FlatRedBallServices.Load<Texture2D>(@"Content/Sprites/ParticleSprites/star-11", preloadContentManagerName);
            FlatRedBallServices.Load<AnimationChainList>(@"Content/Animations/Modifier/Modifier", preloadContentManagerName);
            FlatRedBallServices.Load<SoundEffect>(@"Content/Sounds/bubble-pop", preloadContentManagerName);
            threadAlive = false;

        }

        private void AddLogoSprite(Sprite spriteToAdd)
        {
            SpriteManager.AddSprite(spriteToAdd);
        }

        private void StartLoad()
        {
            ScreenManager.LoadScreen("Reactions.Screens.GameScreens.GameScreen", false);
        }
        #endregion
    }
}
