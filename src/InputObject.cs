/*
 * Wraps the selected Xbox 360 controller: button and left-stick queries, timed vibration,
 * connection checks and a purchase-permission check. The controller is read from
 * StaticVariables.playerIndex once, in the constructor, so the right index must be stored before
 * an instance is created. Later changes to that index do not affect an existing instance.
 * StartVibration begins a vibration, and Activity must be called each frame for it to end on time.
 */
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using XA = Microsoft.Xna.Framework.Audio;
using FlatRedBall.Input;
using FlatRedBall.AI.Pathfinding;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using XI = Microsoft.Xna.Framework.Input;
using GamePad = Microsoft.Xna.Framework.Input.GamePad;

namespace Reactions
{

    public class InputObject
    {
        private const int MAX_CONTROLS = 4;         // Number of controllers that can play at the same time.

        #region Variables

        Xbox360GamePad gamePad;
        bool isVibrating;
        bool canVibrate;
        /// <summary>
        /// Holds the absolute TimeManager time at which the current vibration should stop.
        /// </summary>
        double timeToExecute;


        #endregion

        #region Properties

        public bool IsVibrating
        {
            get { return isVibrating; }
        }

        #endregion

        #region Contructors & Destructors
        public InputObject()
        {
            gamePad = InputManager.Xbox360GamePads[StaticVariables.playerIndex];
            
            // Turns the motors off and puts the vibration flags into their idle state.
            StopVibration();
            canVibrate = true;
        }
        #endregion

        #region Events
        #endregion

        #region Methods

        //Runs the vibration if needed
        public void Activity()
        {
            if (isVibrating)
                VibrateControl();
        }

        //Checks which control started the game and stores its player index.
        public bool DetectPlayerIndex()
        {
            // The first pass uses FlatRedBall's pads and looks for a fresh Start push. The
            // lowest-index pad that matches becomes the player's controller, and the method
            // returns true.
            for (int playerIndex = 0; playerIndex < MAX_CONTROLS; playerIndex++)
            {
                if (InputManager.Xbox360GamePads[playerIndex].ButtonPushed(Xbox360GamePad.Button.Start))
                {
                    StaticVariables.playerIndex = playerIndex;
                    StaticVariables.pIndex = (PlayerIndex)playerIndex;

                    StaticVariables.controlConnected = true;
                    return true;
                }
            }

            // This accounts for 360 controllers not connected (pulled out)
            // but are STILL CURRENTLY USED in the game. If the game is paused and not resuming,
            // another control needs to be selected to resume.
            for (PlayerIndex playerIndex = PlayerIndex.One;
                playerIndex <= PlayerIndex.Four;
                playerIndex++)
            {
                // The second pass reads raw XNA state, so Start being held counts, not only a new
                // push. Only pIndex changes here, and the result stays false.
                if (GamePad.GetState(playerIndex).Buttons.Start == XI.ButtonState.Pressed)
                {
                    StaticVariables.pIndex = playerIndex;
                    break;
                }
            }

            return false;
        }

        //Checks the control button pressed and returns it's state back to the calling object.
        public bool IsKeyPressed(Xbox360GamePad.Button button)
        { 
            bool buttonPressed = false;

            // A disconnected pad always answers false.
            if (gamePad.IsConnected)
                buttonPressed = gamePad.ButtonPushed(button);

            // The push is consumed even when the result is false or the pad is disconnected. Later
            // checks of the same button in this frame then do not see it again, so one press
            // cannot trigger two actions.
            gamePad.IgnoreButtonForOneFrame(button);
            return buttonPressed;
        }

        public bool IsThumbStickUp(Xbox360GamePad.DirectionalControlDevice thumbStick)
        {
            bool buttonPressed = false;

            // Only deflection past 0.5 counts, so small stick drift near the centre is not read as
            // input.
            if (gamePad.IsConnected)
                buttonPressed = gamePad.LeftStick.Position.Y > 0.5f;

            return buttonPressed;
        }

        public bool IsThumbStickDown(Xbox360GamePad.DirectionalControlDevice thumbstick)
        {
            bool buttonPressed = false;


            if (gamePad.IsConnected)
                buttonPressed = gamePad.LeftStick.Position.Y < -0.5f;

            return buttonPressed;
        }

        public bool IsThumbStickLeft(Xbox360GamePad.DirectionalControlDevice thumbStick)
        {
            bool buttonPressed = false;

            // The stick parameter is not read; the left stick is always used.
            if (gamePad.IsConnected)
                buttonPressed = gamePad.LeftStick.Position.X < -0.5f;

            return buttonPressed;
        }

        public bool IsThumbStickRight(Xbox360GamePad.DirectionalControlDevice thumbStick)
        {
            bool buttonPressed = false;

            if (gamePad.IsConnected)
                buttonPressed = gamePad.LeftStick.Position.X > 0.5f;

            return buttonPressed;
        }

        //Start the vibration and set the length.
        public void StartVibration(float timeToVibrate)
        {
            // While a vibration runs, canVibrate is false, so another call neither restarts nor
            // extends it, and the first call's length stands.
            if (canVibrate)
            {
                timeToExecute = TimeManager.CurrentTime + timeToVibrate;
                // Sets the first motor to 0 and the second to full strength 1.
                gamePad.SetVibration(0, 1f);
                isVibrating = true;
                canVibrate = false;
            }
        }

        //Run the vibration if it's time hasn't ended
        void VibrateControl()
        {
            if (TimeManager.CurrentTime >= timeToExecute)
                StopVibration();
        }

        //Stops the vibration immediatly.
        public void StopVibration()
        {
            gamePad.SetVibration(0, 0);
            isVibrating = false;
            canVibrate = true;
        }

        public bool CheckConnectedControl()
        {
            // This tests the pad at the stored playerIndex, not this instance's pad, and writes
            // the result to StaticVariables.controlConnected.
            if (!InputManager.Xbox360GamePads[StaticVariables.playerIndex].IsConnected)
                StaticVariables.controlConnected = false;
            else
                StaticVariables.controlConnected = true;

            return StaticVariables.controlConnected;
        }

        public bool CanBuyGame(PlayerIndex player)
        {
            // The entry is null when no gamer is signed in on that controller. Both that case and
            // a profile not signed in to Live return false.
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            if (gamer == null)
                return false;

            if (!gamer.IsSignedInToLive)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }

        #endregion

    }
}
