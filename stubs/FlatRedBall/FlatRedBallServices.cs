// Stand-in for the FlatRedBall engine (not the engine): its start, its frame, its clock and its
// content managers, which read the game's files from Content/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Input;
using FlatRedBall.Math.Geometry;

namespace FlatRedBall
{
    public static class FlatRedBallServices
    {
        public const string GlobalContentManager = "Global";

        static readonly Dictionary<Type, string> sExtensions = new Dictionary<Type, string>
        {
            { typeof(Texture2D), ".png" },
            { typeof(SoundEffect), ".wav" },
            { typeof(Scene), ".scnx" },
            { typeof(ShapeCollection), ".shcx" },
            { typeof(AnimationChainList), ".achx" },
        };

        internal static Dictionary<string, Dictionary<string, object>> sContentManagers = new Dictionary<string, Dictionary<string, object>>();

        public static Game Game { get; private set; }
        internal static GraphicsDevice GraphicsDevice { get; private set; }
        public static Random Random { get; private set; } = new Random();

        /// <summary>
        /// Starts the engine afresh: no objects, no content, the clock at 0, one camera.
        /// </summary>
        public static void InitializeFlatRedBall(Game game, GraphicsDeviceManager graphics)
        {
            Game = game;
            GraphicsDevice = graphics.GraphicsDevice;
            Managers.Objects.Clear();
            lock (sContentManagers)
                sContentManagers.Clear();
            TimeManager.CurrentTime = 0;
            SpriteManager.Camera = new Camera(GlobalContentManager);
            SpriteManager.Cameras = new List<Camera> { SpriteManager.Camera };
            InputManager.Initialize();
        }

        public static void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            TimeManager.CurrentTime += seconds;
            InputManager.Update();
            Managers.Update(seconds);
        }

        /// <summary>
        /// The stand-in is not a renderer: the window is only cleared.
        /// </summary>
        public static void Draw()
        {
            GraphicsDevice.Clear(Color.Black);
        }

        /// <summary>
        /// A name without an extension gets its type's; each content manager loads a file once.
        /// Safe to call from a worker thread. A missing file throws.
        /// </summary>
        public static T Load<T>(string name, string contentManagerName)
        {
            string fileName = name.Replace('\\', '/');
            // Here a name without an extension is read as a raw file with its type's extension;
            // FlatRedBall instead passes such a name to the XNA content pipeline, which loads a
            // compiled .xnb asset.
            if (!Path.HasExtension(fileName))
                fileName += sExtensions[typeof(T)];
            Dictionary<string, object> contentManager;
            object content;
            lock (sContentManagers)
            {
                contentManager = ContentManager(contentManagerName);
                if (contentManager.TryGetValue(fileName, out content))
                    return (T)content;
            }
            content = Read(typeof(T), Path.Combine(AppContext.BaseDirectory, fileName), contentManagerName);
            lock (sContentManagers)
            {
                object loadedMeanwhile;
                if (contentManager.TryGetValue(fileName, out loadedMeanwhile))
                    return (T)loadedMeanwhile;
                contentManager[fileName] = content;
            }
            return (T)content;
        }

        static object Read(Type type, string path, string contentManagerName)
        {
            if (type == typeof(Texture2D))
            {
                using (FileStream stream = File.OpenRead(path))
                    return Texture2D.FromStream(GraphicsDevice, stream);
            }
            if (type == typeof(SoundEffect))
                return SoundEffect.FromFile(path);
            if (type == typeof(Scene))
                return Scene.FromFile(path);
            if (type == typeof(ShapeCollection))
                return ShapeCollection.FromFile(path);
            return AnimationChainList.FromFile(path, contentManagerName);
        }

        public static void AddDisposable(string name, IDisposable disposable, string contentManagerName)
        {
            lock (sContentManagers)
                ContentManager(contentManagerName)[name] = disposable;
        }

        static Dictionary<string, object> ContentManager(string name)
        {
            Dictionary<string, object> contentManager;
            if (!sContentManagers.TryGetValue(name, out contentManager))
                sContentManagers[name] = contentManager = new Dictionary<string, object>();
            return contentManager;
        }

        /// <summary>
        /// Disposes what the content manager holds and forgets it.
        /// </summary>
        public static void Unload(string contentManagerName)
        {
            Dictionary<string, object> contentManager;
            lock (sContentManagers)
            {
                if (!sContentManagers.TryGetValue(contentManagerName, out contentManager))
                    return;
                sContentManagers.Remove(contentManagerName);
            }
            foreach (object content in contentManager.Values)
            {
                IDisposable disposable = content as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }
    }

    public static class TimeManager
    {
        /// <summary>
        /// Seconds of game time since the engine started.
        /// </summary>
        public static double CurrentTime { get; internal set; }
    }
}
