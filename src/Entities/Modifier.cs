/*
 * Places a pusher on the field that changes the motion of FaceDot objects passed to it. The
 * constructor adds an animated sprite to the camera's first layer and creates a hidden collision
 * circle sized to that sprite. ChangeDirection applies the push selected by pType. Destroy removes
 * the sprite, the circle and the object from their managers.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using Microsoft.Xna.Framework;

namespace Reactions.Entities
{
	public class Modifier : PositionedObject
	{
		public enum PusherType
		{
            up,
            down,
            left,
            right,
            multi
		}
        const float AMOUNT = 20.0f;

         string contentManager;

        Sprite mVisibleRepresentation;

        Circle mCollision;

        AnimationChainList animChainList;
        AnimationChain animChain;

        public PusherType pType;
		#region Properties
        public Circle Collision
        {
            get { return mCollision; }
        }
		#endregion

		#region Methods

		public Modifier(string ContentManager, PusherType mType, Camera cameraToUse)
		{
			SpriteManager.AddPositionedObject(this);
            animChainList = FlatRedBallServices.Load<AnimationChainList>("Content/Animations/Modifier/Modifier", ContentManager);
            mVisibleRepresentation = SpriteManager.AddSprite(animChainList);
		    SpriteManager.AddToLayer(mVisibleRepresentation, cameraToUse.Layers[0]);

            mVisibleRepresentation.ScaleX = 2.0f;
            mVisibleRepresentation.ScaleY = 2.0f;

			mVisibleRepresentation.AttachTo(this, false);

            mCollision = new Circle();
            mCollision.Visible = false;
            if(mCollision.Visible)
			    ShapeManager.AddToLayer(mCollision, cameraToUse.Layers[0]);
            // A radius of 2 matches the sprite's ScaleX, so the circle covers the drawn sprite.
            mCollision.Radius = mVisibleRepresentation.ScaleX;
            mCollision.AttachTo(this, false);

            pType = mType;
		}

        public void ChangeDirection(FaceDot dot)
        {
            // Each call adds to the dot's existing acceleration, so calling this on successive
            // frames keeps increasing the push.
            switch (pType)
            {
                case PusherType.up:
                    dot.YAcceleration += AMOUNT;
                break;
                case PusherType.down:
                    dot.YAcceleration -= AMOUNT;
                break;
                case PusherType.left:
                    dot.XAcceleration -= AMOUNT;
                break;
                case PusherType.right:
                    dot.XAcceleration += AMOUNT;
                break;
                case PusherType.multi:
                    // Multi pushes away from the modifier with a strength of 10 divided by the
                    // squared gap between the two edges. For a dot 5 units away with ScaleX 0.5,
                    // against this sprite's ScaleX of 2, the gap is 2.5, giving 10 × 0.16 = 1.6. A
                    // gap of exactly 0 leaves Distance at 0, so no push is added. A negative gap
                    // still pushes away because it is squared.
                    float Distance = (dot.Position - this.Position).Length();
                    Distance -= dot.Sprite.ScaleX;
                    Distance -= mVisibleRepresentation.ScaleX;
                    if(Distance != 0) Distance = 1.0f / Distance;
                    Vector3 Direction = dot.Position - this.Position;
                    Direction.Normalize();
                    dot.Acceleration += Distance*Distance*Direction*10.0f;
                break;

            }
        }

        public virtual void Destroy()
        {
            SpriteManager.RemoveSprite(mVisibleRepresentation);

            ShapeManager.Remove(mCollision);

			SpriteManager.RemovePositionedObject(this);

        }
		#endregion



	}
}
