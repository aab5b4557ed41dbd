/*
 * Drifts one cloud sprite across the view and recycles it after it leaves. Activity marks the
 * cloud dead once its sprite is out of camera view, waits a random delay, and then calls
 * CloudActivation, which respawns it at the left or right edge moving inward. When JustFloat is
 * set, FloatCloud also replaces the velocity with a slow random drift every few seconds. The
 * constructor registers the object and its attached sprite with SpriteManager, and Destroy removes
 * both.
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

    class Cloud : PositionedObject
    {
        string contentManagerName;

        Sprite cloudTexture;

        bool justFloat;
        double timeToComeBackAlive;
        double timeToFloat;

		#region Properties
        public Sprite CloudTexture
        {
            get { return cloudTexture; }
            set { cloudTexture = value; }
        }

        private bool isAlive = true;
        public bool IsAlive 
        {
            get { return isAlive; } 
        }
        public bool JustFloat
        { 
            get { return justFloat; }
            set { justFloat = value; }
        }
 
		#endregion

		#region Methods

		public Cloud(string texture, string ContentManagerName)
		{
            contentManagerName = ContentManagerName;
			SpriteManager.AddPositionedObject(this);

            cloudTexture = SpriteManager.AddSprite(texture, contentManagerName);
			cloudTexture.AttachTo(this, false);
		}


        public void Destroy()
        {

            SpriteManager.RemoveSprite(cloudTexture);

            
			SpriteManager.RemovePositionedObject(this);

        }

        public void Activity()
        {
            if (justFloat)
            {
                FloatCloud();
            }
            if (!SpriteManager.Camera.IsSpriteInView(cloudTexture) && isAlive)
            {
                isAlive = false;
                // Random.Next(5) gives 0 to 4 whole seconds, so a cloud that leaves view at time
                // 10 returns at some time from 10 to 14.
                timeToComeBackAlive = TimeManager.CurrentTime + FlatRedBallServices.Random.Next(5);
            }
            // This is only reached after isAlive is false, so a visible cloud is never respawned.
            // A delay of 0 respawns it on the first frame where the current time has passed the
            // stored time.
            if (!isAlive && timeToComeBackAlive < TimeManager.CurrentTime)
            {
                isAlive = true;
                CloudActivation();
                
            }
        }


        public void CloudActivation()
        {
            // Next(1, 3) yields 1 or 2, an even choice. 1 spawns at x = -30 moving right and 2
            // spawns at x = 30 moving left. Speed is a whole number from 1 to 3, and Y falls in
            // [-10, 20).
            int whichSide = FlatRedBallServices.Random.Next(1, 3);

            if (whichSide < 2)
            {
                Position = new Microsoft.Xna.Framework.Vector3(-30, (float)FlatRedBallServices.Random.NextDouble() * 30 - 10, 0);
                Velocity = new Microsoft.Xna.Framework.Vector3(FlatRedBallServices.Random.Next(1, 4), 0, 0);
            }

            else
            {
                Position = new Microsoft.Xna.Framework.Vector3(30, (float)FlatRedBallServices.Random.NextDouble() * 30 - 10, 0);
                Velocity = new Microsoft.Xna.Framework.Vector3(-FlatRedBallServices.Random.Next(1, 4), 0, 0);
            }
        }

        void FloatCloud()
        {
            if (TimeManager.CurrentTime > timeToFloat)
            {
                // Picks a random direction from components in [-1, 1) and scales it to length 0.1.
                // The next change comes 1 to 4 seconds later.
                Velocity = new Microsoft.Xna.Framework.Vector3((float)FlatRedBallServices.Random.NextDouble() * 2 - 1, (float)FlatRedBallServices.Random.NextDouble() * 2 - 1, 0);
                Velocity.Normalize();
                Velocity *= 0.1f;
                timeToFloat = TimeManager.CurrentTime + FlatRedBallServices.Random.Next(1, 5);
            }
        }
		#endregion



	}
}
