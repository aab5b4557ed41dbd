using FlatRedBall;
using FlatRedBall.Graphics;

namespace Reactions.Screens
{
    /// <summary>
    /// Base of every screen. ScreenManager calls Initialize once, then Activity each frame until
    /// IsActivityFinished, then Destroy, and moves on to the screen that NextScreen names.
    /// </summary>
    public class Screen
    {
        string mContentManagerName;

        /// <summary>
        /// The sprites of the scenes that LoadScene added.
        /// </summary>
        protected SpriteList mSprites = new SpriteList();

        public bool IsActivityFinished { get; set; }

        /// <summary>
        /// The full type name of the screen to go to once this one has finished.
        /// </summary>
        public string NextScreen { get; set; }

        public string ContentManagerName
        {
            get { return mContentManagerName; }
        }

        public Screen(string contentManagerName)
        {
            mContentManagerName = contentManagerName;
        }

        public virtual void Initialize() { }

        public virtual void Activity(bool firstTimeCalled) { }

        /// <summary>
        /// Takes the scenes' sprites off the managers and unloads this screen's content.
        /// </summary>
        public virtual void Destroy()
        {
            for (int i = mSprites.Count - 1; i >= 0; i--)
            {
                SpriteManager.RemoveSprite(mSprites[i]);
            }
            FlatRedBallServices.Unload(ContentManagerName);
        }

        public virtual void Shift(float x, float y, float z)
        {
            mSprites.Shift(x, y, z);
        }

        /// <summary>
        /// Loads the scene through this screen's content manager and adds its sprites to the
        /// managers and to mSprites.
        /// </summary>
        protected void LoadScene(string sceneFile, Layer layer)
        {
            Scene scene = FlatRedBallServices.Load<Scene>(sceneFile, ContentManagerName);
            scene.AddToManagers(layer);
            foreach (Sprite sprite in scene.Sprites)
            {
                mSprites.Add(sprite);
            }
        }
    }
}
