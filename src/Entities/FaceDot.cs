/*
 * Models one pooled dot that floats around the field and, once triggered, grows, holds, shrinks to
 * nothing and reports itself dead. SetFloating or SetReacting put the dot into its starting state.
 * Activity, called each frame, then advances dotStatus from floating or startReaction through
 * inReaction and endingReaction to dead. StartReaction schedules timed instructions that drive the
 * sprite scale and the collision radius together, fires the particle explosion and plays the pop
 * sound. AddToManagers and RemoveFromManagers add and remove the object, sprite and circle, so one
 * instance can be reused.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using FlatRedBall.AI.Pathfinding;
namespace Reactions.Entities
{
	public class FaceDot : PositionedObject, IPoolable
	{
        public enum DotStatus
        {
            floating,
            startReaction,
            inReaction,
            endingReaction,
            dead
        };

        Sprite mSprite;
        Texture2D mTexture;
        /// <summary>
        /// This is public, so other code can read and set the state. Activity reads it every frame
        /// to choose what to do.
        /// </summary>
        public DotStatus dotStatus;

        Circle mCollision;

        /// <summary>
        /// These are explicit interface members, so they are reachable only through an IPoolable
        /// reference.
        /// </summary>
        int IPoolable.Index { get; set; }
        bool IPoolable.Used { get; set; }
		#region Properties

        Camera mCameraToUse;

        string mContentManager;

        ParticleExplosion explosion;

        SoundEffect popSound;
        SoundEffectInstance popSoundInstance;

        public Circle Collision
        {
            get { return mCollision; }
        }

        public Sprite Sprite
        {
            get { return mSprite; }
        }
		#endregion

		#region Methods

		public FaceDot(string contentManagerName, ref Camera CameraToUse)
		{
            mContentManager = contentManagerName;
            mSprite = new Sprite();

            mSprite.ColorOperation = ColorOperation.Add;

            mTexture = FlatRedBallServices.Load<Texture2D>("Content/Sprites/Particle01", mContentManager);
            explosion = new ParticleExplosion(mContentManager, ref CameraToUse);
            mCollision = new Circle();
            // At this point the sprite still has its default scale. SetFloating and SetReacting
            // later set both the scale and the radius to 0.5.
            mCollision.Radius = mSprite.ScaleX;

            mCameraToUse = CameraToUse;

            popSound = FlatRedBallServices.Load<SoundEffect>("Content/Sounds/bubble-pop-02", "Global");
            popSoundInstance = popSound.CreateInstance();
            popSoundInstance.Volume = 1;
            // Each dot has its own sound instance with a random pitch in [0, 1), so pops from
            // different dots differ in tone.
            popSoundInstance.Pitch = (float)FlatRedBallServices.Random.NextDouble();
		}

        public void AddToManagers()
        {
            SpriteManager.AddPositionedObject(this);
            SpriteManager.AddSprite(mSprite);
            // The sprite goes on the camera's second layer, so the camera must already have at
            // least two layers.
            SpriteManager.AddToLayer(mSprite, mCameraToUse.Layers[1]);
            
            mSprite.AttachTo(this, false);

            ShapeManager.AddCircle(mCollision);
            mCollision.Visible = false;
            mCollision.AttachTo(this, false);

            explosion.AttachTo(this, false);
        }

        public void RemoveFromManagers()
        {
            SpriteManager.RemovePositionedObject(this);
            SpriteManager.RemoveSprite(mSprite);

            ShapeManager.Remove(mCollision);
        }

        public void SetFloating()
        {
            dotStatus = DotStatus.floating;
            mSprite.Texture = mTexture;
            mSprite.ScaleX = .5f;
            mSprite.ScaleY = .5f;
            mCollision.Radius = mSprite.ScaleX;
            // Position lands in [-12.5, 12.5) on X and Y. The random velocity components are then
            // normalized and scaled, so every floating dot starts at speed 5.
            Position = new Microsoft.Xna.Framework.Vector3((float)FlatRedBallServices.Random.NextDouble() * 25 - 12.5f, (float)FlatRedBallServices.Random.NextDouble() * 25 - 12.5f, 0.0f);
            Velocity = new Microsoft.Xna.Framework.Vector3((float)FlatRedBallServices.Random.NextDouble()*10 - 5.0f, (float)FlatRedBallServices.Random.NextDouble() * 10 - 5.0f, 0.0f);
            Z = 0.0f;
            Velocity.Normalize();
            Velocity *= 5;
            RotationZ = (float)FlatRedBallServices.Random.NextDouble() * Microsoft.Xna.Framework.MathHelper.TwoPi;
            RotationZVelocity = .2f;
            SetColor();
        }

        public void SetReacting()
        {
            mSprite.Texture = mTexture;
            mSprite.ScaleX = .5f;
            mSprite.ScaleY = .5f;
            mCollision.Radius = mSprite.ScaleX;
            Velocity = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
            dotStatus = DotStatus.startReaction;
            SetColor();
        }

        void SetColor()
        {
            // Next(0, 4) returns 0 to 3, so each of the four tints is equally likely.
            int ColorNumber = FlatRedBallServices.Random.Next(0, 4);
            switch (ColorNumber)
            {
                case 0:
                    mSprite.Red = .06f;
                    mSprite.Green = .67f;
                    mSprite.Blue = .55f;
                break;
                case 1:
                    mSprite.Red = .65f;
                    mSprite.Green = .26f;
                    mSprite.Blue = .48f;
                break;
                case 2:
                    mSprite.Red = .00f;
                    mSprite.Green = .11f;
                    mSprite.Blue = .39f;
                break;
                case 3:
                    mSprite.Red = .84f;
                    mSprite.Green = .23f;
                    mSprite.Blue = .05f;
                break;
            }
        }

        public void Activity()
        {
            // Speed is capped at 10 in every state, because Modifier pushes keep adding to the
            // acceleration.
            if (Velocity.Length() > 10.0f)
            {
                Velocity.Normalize();
                Velocity *= 10;
            }

            switch (dotStatus)
            {
                case DotStatus.startReaction:
                    Velocity = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
                    Acceleration = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
                    RotationZVelocity = 0.0f;
                    RotationZ = 0.0f;
                    StartReaction();
                break;
                case DotStatus.inReaction:
                    // The -2 shrink step is the only scheduled instruction that makes
                    // ScaleXVelocity negative, so this branch fires once the hold phase ends.
                    if (mSprite.ScaleXVelocity <= -1)
                    {
                        dotStatus = DotStatus.endingReaction;
                        Velocity = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
                        Acceleration = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
                    }
                break;
                case DotStatus.endingReaction:
                    // Clearing the instructions drops any that are still pending, so the dead dot
                    // stays at its final size.
                    if (mSprite.ScaleX <= 0)
                    {
                        dotStatus = DotStatus.dead;
                        mSprite.ScaleXVelocity = 0;
                        mSprite.ScaleYVelocity = 0;
                        mCollision.RadiusVelocity = 0;
                        Instructions.Clear();
                    }
                break;
                case DotStatus.floating:
                    // Above speed 5, for example after a Modifier push, drag slows the dot. At or
                    // below 5 the speed is set back to exactly 5.
                    if (Velocity.Length() > 5f)
                    {
                        Drag = .5f;
                    }
                    else
                    {
                        Velocity.Normalize();
                        Velocity *= 5;
                    }
                break;
            }
        }

        void StartReaction()
        {
            // Timeline for a dot at scale 0.5: from now it grows at 2 per second and reaches 2.5
            // after one second. It holds from +1 to +2, then shrinks at 2 per second and reaches 0
            // about 1.25 seconds later, near +3.25. The circle radius uses the same rates, so it
            // tracks the sprite's ScaleX.
            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleXVelocity", 2, TimeManager.CurrentTime));
            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleYVelocity", 2, TimeManager.CurrentTime));
            Instructions.Add(new Instruction<Circle, float>(mCollision, "RadiusVelocity", 2, TimeManager.CurrentTime));

            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleXVelocity", 0, TimeManager.CurrentTime + 1));
            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleYVelocity", 0, TimeManager.CurrentTime + 1));
            Instructions.Add(new Instruction<Circle, float>(mCollision, "RadiusVelocity", 0, TimeManager.CurrentTime + 1));

            
            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleXVelocity", -2, TimeManager.CurrentTime + 2));
            Instructions.Add(new Instruction<Sprite, float>(mSprite, "ScaleYVelocity", -2, TimeManager.CurrentTime + 2));
            Instructions.Add(new Instruction<Circle, float>(mCollision, "RadiusVelocity", -2, TimeManager.CurrentTime + 2));

            explosion.StartEmit();

            // Setting the state here makes the next Activity call wait in inReaction instead of
            // scheduling the instructions again.
            dotStatus = DotStatus.inReaction;
            popSoundInstance.Play();
        }
		#endregion


	}
}
