/*
 * Builds the player's cursor as a positioned object on the SpriteManager with a sprite attached to
 * it, so moving the cursor moves the sprite; Destroy takes both off the managers again.
 */
using FlatRedBall;
using FlatRedBall.Graphics;

namespace Reactions.Entities
{
    /// <summary>
    /// The player's cursor in the play area, drawn on the given layer.
    /// </summary>
    public class Cursor : PositionedObject
    {
        Sprite mVisibleRepresentation;

        public Sprite VisibleRepresentation
        {
            get { return mVisibleRepresentation; }
        }

        public Cursor(string contentManagerName, Layer layer)
        {
            SpriteManager.AddPositionedObject(this);
            mVisibleRepresentation = SpriteManager.AddSprite("Content/Sprites/transparticle", contentManagerName);
            SpriteManager.AddToLayer(mVisibleRepresentation, layer);
            // With changeRelative false the sprite keeps a zero offset and so sits exactly on the
            // cursor.
            mVisibleRepresentation.AttachTo(this, false);
        }

        public void Destroy()
        {
            SpriteManager.RemoveSprite(mVisibleRepresentation);
            SpriteManager.RemovePositionedObject(this);
        }
    }
}
