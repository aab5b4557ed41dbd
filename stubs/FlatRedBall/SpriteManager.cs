// Stand-in for the FlatRedBall engine (not the engine): the managers that keep the objects, run
// their instructions and move them each frame. Nothing is drawn.
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Instructions;

namespace FlatRedBall
{
    /// <summary>
    /// The one list of managed objects that SpriteManager, ShapeManager and TextManager share.
    /// </summary>
    internal static class Managers
    {
        internal static List<PositionedObject> Objects = new List<PositionedObject>();

        internal static void Add(PositionedObject positionedObject)
        {
            if (!positionedObject.IsManaged)
            {
                positionedObject.IsManaged = true;
                Objects.Add(positionedObject);
            }
        }

        /// <summary>
        /// Also takes the object out of every PositionedObjectList that holds it.
        /// </summary>
        internal static void Remove(PositionedObject positionedObject)
        {
            if (positionedObject == null)
                return;
            positionedObject.IsManaged = false;
            Objects.Remove(positionedObject);
            for (int i = positionedObject.ListsBelongingTo.Count - 1; i >= 0; i--)
                positionedObject.ListsBelongingTo[i].Forget(positionedObject);
        }

        internal static void Update(float seconds)
        {
            foreach (PositionedObject managed in Objects.ToArray())
            {
                if (!managed.IsManaged)
                    continue;
                ExecuteDueInstructions(managed.Instructions);
                managed.TimedActivity(seconds);
                Sprite sprite = managed as Sprite;
                if (sprite != null && sprite.RemoveAtAlpha0 && sprite.Alpha <= 0)
                    Remove(sprite);
            }
            foreach (PositionedObject managed in Objects)
            {
                if (managed.Parent == null)
                    managed.UpdateDependencies();
            }
        }

        /// <summary>
        /// Runs the due instructions earliest first, in the order they were added at equal times.
        /// </summary>
        static void ExecuteDueInstructions(InstructionList instructions)
        {
            while (true)
            {
                Instruction next = null;
                foreach (Instruction instruction in instructions)
                {
                    if (instruction.TimeToExecute <= TimeManager.CurrentTime &&
                        (next == null || instruction.TimeToExecute < next.TimeToExecute))
                        next = instruction;
                }
                if (next == null)
                    return;
                instructions.Remove(next);
                next.Execute();
            }
        }
    }

    public static class SpriteManager
    {
        public static Camera Camera { get; internal set; }
        public static List<Camera> Cameras { get; internal set; }

        public static void AddPositionedObject(PositionedObject positionedObject) { Managers.Add(positionedObject); }
        public static void RemovePositionedObject(PositionedObject positionedObject) { Managers.Remove(positionedObject); }
        public static void RemoveSprite(Sprite sprite) { Managers.Remove(sprite); }
        public static void RemoveEmitter(Emitter emitter) { Managers.Remove(emitter); }

        public static Sprite AddSprite(Sprite sprite)
        {
            Managers.Add(sprite);
            return sprite;
        }

        public static Sprite AddSprite(Texture2D texture)
        {
            return AddSprite(new Sprite { Texture = texture });
        }

        public static Sprite AddSprite(string texture)
        {
            return AddSprite(texture, FlatRedBallServices.GlobalContentManager);
        }

        public static Sprite AddSprite(string texture, string contentManagerName)
        {
            return AddSprite(FlatRedBallServices.Load<Texture2D>(texture, contentManagerName));
        }

        /// <summary>
        /// The sprite shows the first frame of the first chain.
        /// </summary>
        public static Sprite AddSprite(AnimationChainList animationChains)
        {
            return AddSprite(animationChains[0][0]);
        }

        public static void AddToLayer(Sprite sprite, Layer layer) { Managers.Add(sprite); }

        public static void RemoveLayer(Layer layer)
        {
            foreach (Camera camera in Cameras)
                camera.Layers.Remove(layer);
        }
    }

    /// <summary>
    /// A scene file: a Sprite element for each sprite.
    /// </summary>
    public class Scene
    {
        public SpriteList Sprites = new SpriteList();

        internal static Scene FromFile(string fileName)
        {
            Scene scene = new Scene();
            foreach (XElement element in XDocument.Load(fileName).Root.Elements("Sprite"))
                scene.Sprites.Add(new Sprite());
            return scene;
        }

        public void AddToManagers(Layer layer)
        {
            foreach (Sprite sprite in Sprites)
                SpriteManager.AddToLayer(sprite, layer);
        }

        /// <summary>
        /// Nothing to do here: the stand-in draws nothing, and a scene's sprites do not move.
        /// </summary>
        public void ConvertToManuallyUpdated() { }

        public void RemoveFromManagers()
        {
            for (int i = Sprites.Count - 1; i >= 0; i--)
                SpriteManager.RemoveSprite(Sprites[i]);
        }
    }
}
