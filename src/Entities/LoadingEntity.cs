using FlatRedBall;
using FlatRedBall.Audio;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Math;
using FlatRedBall.Math.Collision;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Reactions.Screens;

using Keys = Microsoft.Xna.Framework.Input.Keys;
using Microsoft.Xna.Framework.Media;
using FlatRedBall.Screens;
using FlatRedBall.Math.Statistics;
#if FRB_MDX
using System.Timers;
#endif

namespace Reactions.Entities
{
	internal class LoadingEntity : PositionedObject
	{
        #region Fields
        Sprite flower;
        Sprite face;
        Sprite text;
        #endregion

        #region Constructor
        public LoadingEntity()
        {
            SpriteManager.AddPositionedObject(this);
            flower = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/petals");
            face = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/face");
            text = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/loading-text");
            flower.AttachTo(this, false);
            face.AttachTo(this, false);
            text.AttachTo(this, false);
            flower.RelativeRotationZVelocity = .2f;
            text.RelativeY = -2;
        }

        public LoadingEntity(float scale)
        {
            SpriteManager.AddPositionedObject(this);
            flower = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/petals", "Global");
            face = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/face", "Global");
            text = SpriteManager.AddSprite(@"Content/Animations/LoadingScreen/loading-text", "Global");
            flower.AttachTo(this, false);
            face.AttachTo(this, false);
            text.AttachTo(this, false);
            flower.RelativeRotationZVelocity = 1;
            text.RelativeY = -2;

            SetScale(scale);
        }
        #endregion

        #region Methods
        public void SetScale(float scale)
        {
            flower.ScaleX = scale;
            flower.ScaleY = scale;
            face.ScaleX = scale;
            face.ScaleY = scale;
            text.ScaleX = scale;
            text.ScaleY = scale;
        }

        public void Destroy()
        {
            SpriteManager.RemoveSprite(flower);
            SpriteManager.RemoveSprite(face);
            SpriteManager.RemoveSprite(text);
            SpriteManager.RemovePositionedObject(this);
        }
        #endregion
    }
}
