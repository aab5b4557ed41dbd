/*
 * Shows a splash image from a loaded scene under a fixed perspective camera, then hands off to
 * FrbSplashScreen. Initialize saves every camera property into the mOld fields and replaces them
 * with a known view, and Destroy writes the saved values back. Activity queues timed instructions
 * on the splash sprite on its first call: a fade-in, a fade-out and a call to ActivityIsOver. On a
 * key or button press, it pulls those instructions earlier and adds a quicker fade-out and exit.
 * ActivityIsOver is reached only through these instructions, which name it as a string.
 */
using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.IO;
using FlatRedBall.Performance.Measurement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Reactions.Screens.SplashScreens
{
	internal class CE_SplashScreen : Screen
	{
        #region Variables
        /// <summary>
        /// Each mOld vector stores the X, Y and Z components of one camera property, saved in
        /// Initialize and restored in ResetCameraToOriginal.
        /// </summary>
        Vector3 mOldCameraPosition; 
        Vector3 mOldCameraVelocity; 
        Vector3 mOldCameraRotation; 
        Vector3 mOldCameraAcceleration; 
        Vector3 mOldCameraRotVel; 
        Vector3 mOldCameraRelativePos; 
        Vector3 mOldCameraRelativeAccel; 
        Vector3 mOldCameraRelativeVel; 
        Vector3 mOldCameraRelativeRot; 
        Vector3 mOldCameraRelativeRotVel; 
        float mFieldOfView; 
        bool mOrthogonal; 
        /// <summary>
        /// This is the first sprite of the loaded scene, and it is the only one whose alpha and
        /// instructions are driven.
        /// </summary>
        Sprite mSplash;
        #endregion
        /// <summary>
        /// This static field hides the inherited NextScreen, so inside this class the bare name
        /// binds here and not to the base member.
        /// </summary>
        public static string NextScreen;
        public CE_SplashScreen() : base("CE_SplashScreen")
		{
		}

		public override void Initialize()
		{
  			// The code relies on this call filling mSprites, because mSplash is read from index 0
  			// below and the scene must hold at least one sprite.
  			LoadScene("Content\\SplashScreens\\CESplashScreen", null);


            #region Camera Goodies

            // The capture has to come before the overwrites that follow. Otherwise the restore in
            // Destroy would write back the splash view instead of the caller's camera.
            mFieldOfView = SpriteManager.Camera.FieldOfView; 
            mOrthogonal = SpriteManager.Camera.Orthogonal; 
 
            mOldCameraPosition.X = SpriteManager.Camera.X; 
            mOldCameraPosition.Y = SpriteManager.Camera.Y; 
            mOldCameraPosition.Z = SpriteManager.Camera.Z; 
 
            mOldCameraVelocity.X = SpriteManager.Camera.XVelocity; 
            mOldCameraVelocity.Y = SpriteManager.Camera.YVelocity; 
            mOldCameraVelocity.Z = SpriteManager.Camera.ZVelocity; 
 
            mOldCameraRotation.X = SpriteManager.Camera.RotationX; 
            mOldCameraRotation.Y = SpriteManager.Camera.RotationY; 
            mOldCameraRotation.Z = SpriteManager.Camera.RotationZ; 
 
            mOldCameraAcceleration.X = SpriteManager.Camera.XAcceleration; 
            mOldCameraAcceleration.Y = SpriteManager.Camera.YAcceleration; 
            mOldCameraAcceleration.Z = SpriteManager.Camera.ZAcceleration; 
 
            mOldCameraRotVel.X = SpriteManager.Camera.RotationXVelocity; 
            mOldCameraRotVel.Y = SpriteManager.Camera.RotationYVelocity; 
            mOldCameraRotVel.Z = SpriteManager.Camera.RotationZVelocity; 
 
            mOldCameraRelativePos.X = SpriteManager.Camera.RelativeX; 
            mOldCameraRelativePos.Y = SpriteManager.Camera.RelativeY; 
            mOldCameraRelativePos.Z = SpriteManager.Camera.RelativeZ; 
 
            mOldCameraRelativeAccel.X = SpriteManager.Camera.RelativeXAcceleration; 
            mOldCameraRelativeAccel.Y = SpriteManager.Camera.RelativeYAcceleration; 
            mOldCameraRelativeAccel.Z = SpriteManager.Camera.RelativeZAcceleration; 
 
            mOldCameraRelativeVel.X = SpriteManager.Camera.RelativeXVelocity; 
            mOldCameraRelativeVel.Y = SpriteManager.Camera.RelativeYVelocity; 
            mOldCameraRelativeVel.Z = SpriteManager.Camera.RelativeZVelocity; 
 
            mOldCameraRelativeRot.X = SpriteManager.Camera.RelativeRotationX; 
            mOldCameraRelativeRot.Y = SpriteManager.Camera.RelativeRotationY; 
            mOldCameraRelativeRot.Z = SpriteManager.Camera.RelativeRotationZ; 
 
            mOldCameraRelativeRotVel.X = SpriteManager.Camera.RelativeRotationXVelocity; 
            mOldCameraRelativeRotVel.Y = SpriteManager.Camera.RelativeRotationYVelocity; 
            mOldCameraRelativeRotVel.Z = SpriteManager.Camera.RelativeRotationZVelocity; 
 
        
            // The camera is placed at (0, 0, 40), and every velocity, acceleration and relative
            // value is zeroed, so the camera neither drifts nor inherits an offset during the
            // splash.
            SpriteManager.Camera.X = 0; 
            SpriteManager.Camera.Y = 0; 
            SpriteManager.Camera.Z = 40; 

            SpriteManager.Camera.XVelocity = 0; 
            SpriteManager.Camera.YVelocity = 0; 
            SpriteManager.Camera.ZVelocity = 0; 

            SpriteManager.Camera.RotationX = 0; 
            SpriteManager.Camera.RotationY = 0; 
            SpriteManager.Camera.RotationZ = 0; 

            SpriteManager.Camera.XAcceleration = 0; 
            SpriteManager.Camera.YAcceleration = 0; 
            SpriteManager.Camera.ZAcceleration = 0; 

            SpriteManager.Camera.RotationXVelocity = 0; 
            SpriteManager.Camera.RotationYVelocity = 0; 
            SpriteManager.Camera.RotationZVelocity = 0; 

            SpriteManager.Camera.RelativeX = 0; 
            SpriteManager.Camera.RelativeY = 0; 
            SpriteManager.Camera.RelativeZ = 0; 

            SpriteManager.Camera.RelativeXAcceleration = 0; 
            SpriteManager.Camera.RelativeYAcceleration = 0; 
            SpriteManager.Camera.RelativeZAcceleration = 0; 

            SpriteManager.Camera.RelativeXVelocity = 0; 
            SpriteManager.Camera.RelativeYVelocity = 0; 
            SpriteManager.Camera.RelativeZVelocity = 0; 

            SpriteManager.Camera.RelativeRotationX = 0; 
            SpriteManager.Camera.RelativeRotationY = 0; 
            SpriteManager.Camera.RelativeRotationZ = 0; 

            SpriteManager.Camera.RelativeRotationXVelocity = 0; 
            SpriteManager.Camera.RelativeRotationYVelocity = 0; 
            SpriteManager.Camera.RelativeRotationZVelocity = 0; 

            // π/4 radians is 45 degrees, and Orthogonal is false, so the splash is shown with a
            // perspective projection.
            SpriteManager.Camera.FieldOfView = MathHelper.PiOver4; 
            SpriteManager.Camera.Orthogonal = false; 
            #endregion 

            mSplash = mSprites[0];
            // Alpha starts at 0 so the first timed instruction can fade the sprite in from
            // invisible.
            mSplash.Alpha = 0;

            base.Initialize();
		}

        /// <summary>
        /// This method writes back exactly the properties captured in Initialize. A camera property
        /// added to one list must be added to the other, or it will keep its splash value
        /// afterwards.
        /// </summary>
        private void ResetCameraToOriginal() 
        { 
            SpriteManager.Camera.X = mOldCameraPosition.X; 
            SpriteManager.Camera.Y = mOldCameraPosition.Y; 
            SpriteManager.Camera.Z = mOldCameraPosition.Z; 
 
            SpriteManager.Camera.XVelocity = mOldCameraVelocity.X; 
            SpriteManager.Camera.YVelocity = mOldCameraVelocity.Y; 
            SpriteManager.Camera.ZVelocity = mOldCameraVelocity.Z; 
 
            SpriteManager.Camera.RotationX = mOldCameraRotation.X; 
            SpriteManager.Camera.RotationY = mOldCameraRotation.Y; 
            SpriteManager.Camera.RotationZ = mOldCameraRotation.Z; 
 
            SpriteManager.Camera.XAcceleration = mOldCameraAcceleration.X; 
            SpriteManager.Camera.YAcceleration = mOldCameraAcceleration.Y; 
            SpriteManager.Camera.ZAcceleration = mOldCameraAcceleration.Z; 
 
            SpriteManager.Camera.RotationXVelocity = mOldCameraRotVel.X; 
            SpriteManager.Camera.RotationYVelocity = mOldCameraRotVel.Y; 
            SpriteManager.Camera.RotationZVelocity = mOldCameraRotVel.Z; 
 
            SpriteManager.Camera.RelativeX = mOldCameraRelativePos.X; 
            SpriteManager.Camera.RelativeY = mOldCameraRelativePos.Y; 
            SpriteManager.Camera.RelativeZ = mOldCameraRelativePos.Z; 
 
            SpriteManager.Camera.RelativeXAcceleration = mOldCameraRelativeAccel.X; 
            SpriteManager.Camera.RelativeYAcceleration = mOldCameraRelativeAccel.Y; 
            SpriteManager.Camera.RelativeZAcceleration = mOldCameraRelativeAccel.Z; 
 
            SpriteManager.Camera.RelativeXVelocity = mOldCameraRelativeVel.X; 
            SpriteManager.Camera.RelativeYVelocity = mOldCameraRelativeVel.Y; 
            SpriteManager.Camera.RelativeZVelocity = mOldCameraRelativeVel.Z; 
 
            SpriteManager.Camera.RelativeRotationX = mOldCameraRelativeRot.X; 
            SpriteManager.Camera.RelativeRotationY = mOldCameraRelativeRot.Y; 
            SpriteManager.Camera.RelativeRotationZ = mOldCameraRelativeRot.Z; 
 
            SpriteManager.Camera.RelativeRotationXVelocity = mOldCameraRelativeRotVel.X; 
            SpriteManager.Camera.RelativeRotationYVelocity = mOldCameraRelativeRotVel.Y; 
            SpriteManager.Camera.RelativeRotationZVelocity = mOldCameraRelativeRotVel.Z; 

            SpriteManager.Camera.FieldOfView = mFieldOfView; 
            SpriteManager.Camera.Orthogonal = mOrthogonal; 
        } 


        /// <summary>
        /// Every connected pad array slot is checked for a push of A, B, X, Y or Start, and the
        /// method returns true at the first hit. An empty array yields false.
        /// </summary>
        private bool AnyXbox360ButtonsPushed()
        {
            for (int i = 0; i < InputManager.Xbox360GamePads.Length; i++)
            {
                if (InputManager.Xbox360GamePads[i].ButtonPushed(Xbox360GamePad.Button.A) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed(Xbox360GamePad.Button.B) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed(Xbox360GamePad.Button.X) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed(Xbox360GamePad.Button.Y) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed(Xbox360GamePad.Button.Start))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enter, Escape and Space are the only keys that skip the splash.
        /// </summary>
        private bool AnyKeysPushed() 
        { 
            if (InputManager.Keyboard.KeyPushed(Keys.Enter) || 
                InputManager.Keyboard.KeyPushed(Keys.Escape) || 
                InputManager.Keyboard.KeyPushed(Keys.Space)) 
            { 
                return true; 
            } 
 
            return false; 
        } 

        private void ActivityIsOver() 
        { 
            IsActivityFinished = true; 
            // base is written out because the bare NextScreen would bind to the static field
            // declared in this class, and the screen manager would never see the target.
            base.NextScreen = "Reactions.Screens.SplashScreens.FrbSplashScreen"; 
        } 

		/// <summary>
		/// Runs every frame; the three timed instructions are queued once, on the first call.
		/// </summary>
		public override void Activity(bool firstTimeCalled)
		{
            // Queued timeline: AlphaRate 0.5 at time 0 fades 0 to 1 in 2 seconds, AlphaRate -0.5
            // at time 4 fades back to 0 by time 6, and ActivityIsOver runs at time 6.
            base.Activity(firstTimeCalled);

            if (firstTimeCalled)
            {
                mSplash.Instructions.Add(new Instruction<Sprite, float>
                        (mSplash, "AlphaRate", 0.5f, TimeManager.CurrentTime + 0.0f));
                mSplash.Instructions.Add(new Instruction<Sprite, float>
                        (mSplash, "AlphaRate", -0.5f, TimeManager.CurrentTime + 4.0f));
                mSplash.Instructions.Add(new MethodInstruction<CE_SplashScreen>
                        (this, "ActivityIsOver", new object[] { }, TimeManager.CurrentTime + 6.0f));
            }

            // On a skip, ShiftTime(-3.0) moves every pending instruction 3 seconds earlier. Then a
            // fade-out starts now, Alpha is forced to 0 after 1 second, and the screen ends after
            // 1 second. For a press at time 1, the alpha is about 0.5 and reaches 0 at time 2, and
            // ActivityIsOver runs at time 2, ahead of the shifted one at time 3.
            if (AnyKeysPushed() || AnyXbox360ButtonsPushed())
            {
                mSplash.Instructions.ShiftTime(-3.0);
                mSplash.Instructions.Add(new Instruction<Sprite, float>
                    (mSplash, "AlphaRate", -0.5f, TimeManager.CurrentTime + 0.0f));
                mSplash.Instructions.Add(new Instruction<Sprite, float>
                    (mSplash, "Alpha", 0.0f, TimeManager.CurrentTime + 1.0f));
                mSplash.Instructions.Add(new MethodInstruction<CE_SplashScreen>
                        (this, "ActivityIsOver", new object[] { }, TimeManager.CurrentTime + 1.0f));
            }
          }


		public override void Destroy()
		{
            SpriteManager.RemoveSprite(mSplash);
            
            // Restoring the camera here hands the next screen the camera as it was before
            // Initialize changed it.
            ResetCameraToOriginal();
            
            base.Destroy();
		}
	}
}
