/*
 * Shows a dolphin sprite, stretched to 5 by 2, that follows a position passed in each frame.
 * Activity copies the target's Y and Z and places the dolphin 5 units left of the target's X.
 * Destroy removes the sprite and the object from SpriteManager.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using FlatRedBall.Screens;
using Microsoft.Xna.Framework.Graphics;
namespace Reactions.Entities
{
	public class DolphinPointer : PositionedObject
    {
        string contentManagerName;

        Sprite dolphinTexture;
		#region Properties
 
		#endregion

		#region Methods

		public DolphinPointer(string ContentManagerName)
		{
            contentManagerName = ContentManagerName;
			SpriteManager.AddPositionedObject(this);

			dolphinTexture = SpriteManager.AddSprite("Content/Sprites/MenuSprites/dolphin", contentManagerName);
            dolphinTexture.ScaleX = 5;
            dolphinTexture.ScaleY = 2;
			dolphinTexture.AttachTo(this, false);

		}


        public void Destroy()
        {
            SpriteManager.RemoveSprite(dolphinTexture);
            
			SpriteManager.RemovePositionedObject(this);

        }

        public void Activity(Microsoft.Xna.Framework.Vector3 position)
        {
            X = position.X - 5;
            Y = position.Y;
            Z = position.Z;
        }

		#endregion



	}
}
