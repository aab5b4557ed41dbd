#region Using Statements

#if FRB_XNA || SILVERLIGHT
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endif

using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Utilities;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using Reactions.Entities;
using FlatRedBall.Graphics.Particle;

#endregion

namespace Reactions.Screens.SplashScreens
{
	class FrbSplashScreen : Screen
	{
        private Vector3 mOldCameraPosition;
        private Vector3 mOldCameraVelocity;
        private Vector3 mOldCameraRotation;
        private Vector3 mOldCameraAcceleration;
        private Vector3 mOldCameraRotVel;

        private Vector3 mOldCameraRelativePos;
        private Vector3 mOldCameraRelativeAccel;
        private Vector3 mOldCameraRelativeVel;
        private Vector3 mOldCameraRelativeRot;
        private Vector3 mOldCameraRelativeRotVel;

        private float mFieldOfView;
        private bool mOrthogonal;

        private Sprite mSplash;

		public static string NextScreen;

		public FrbSplashScreen()
			: base("FrbSplashScreen")
		{
		}

		public override void Initialize()
		{           
            LoadScene(@"Content\SplashScreens\FrbSplashScreen", null);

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

            // Move the camera to the game origin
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

            SpriteManager.Camera.FieldOfView = MathHelper.PiOver4;
            SpriteManager.Camera.Orthogonal = false;

            mSplash = mSprites[0];
            mSplash.Alpha = 0;

            base.Initialize();
		}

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

        private bool AnyXbox360ButtonsPushed()
        {
            for (int i = 0; i < InputManager.Xbox360GamePads.Length; i++)
            {
                if (InputManager.Xbox360GamePads[i].ButtonPushed(
                    Xbox360GamePad.Button.A ) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed (
                        Xbox360GamePad.Button.B) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed (
                    Xbox360GamePad.Button.X) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed (
                    Xbox360GamePad.Button.Y) ||
                    InputManager.Xbox360GamePads[i].ButtonPushed (
                    Xbox360GamePad.Button.Start))
                                 
                {

                    return true;

                }

            }

            return false;

        }

        private bool AnyKeysPushed()
        {
            if (InputManager.Keyboard.KeyPushed(Keys.Enter) ||
                InputManager.Keyboard.KeyPushed(Keys.Escape) ||
                InputManager.Keyboard.KeyPushed(Keys.Space) )
            {
                return true;
            }

            return false;

        }

        private void ActivityIsOver()
        {
            this.IsActivityFinished = true;
            base.NextScreen = "Reactions.Screens.Menus.StartScreen";

        }

		public override void Activity(bool firstTimeCalled)
		{
            base.Activity(firstTimeCalled);

            if (firstTimeCalled)
            {
                mSplash.Instructions.Add(new Instruction<Sprite, float>(mSplash, "AlphaRate", 0.5f, TimeManager.CurrentTime + 0));
                mSplash.Instructions.Add(new Instruction<Sprite, float>(mSplash, "AlphaRate", -0.5f, TimeManager.CurrentTime + 4));
                mSplash.Instructions.Add(new MethodInstruction<FrbSplashScreen>(this, "ActivityIsOver", new object[0], TimeManager.CurrentTime + 6));
            }

            if (AnyKeysPushed() || AnyXbox360ButtonsPushed())
            {
                mSplash.Instructions.ShiftTime(-3);

                mSplash.Instructions.Add(new Instruction<Sprite, float>(mSplash, "AlphaRate", -0.5f, TimeManager.CurrentTime + 0));
                mSplash.Instructions.Add(new Instruction<Sprite, float>(mSplash, "Alpha", 0.0f, TimeManager.CurrentTime + 1));
                mSplash.Instructions.Add(new MethodInstruction<FrbSplashScreen>(this, "ActivityIsOver", new object[0], TimeManager.CurrentTime + 1));
            }
		}

		public override void Destroy()
		{
            SpriteManager.RemoveSprite(mSplash);

            ResetCameraToOriginal();

            base.Destroy();
		}
	}
}
