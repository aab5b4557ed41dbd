// Stand-in for the FlatRedBall engine (not the engine): the keyboard and the four pads, read
// from MonoGame once a frame. With no real pad there, pad 1 is driven by the keyboard so that a
// person can play: Enter is Start, the arrows the D-pad, the A, B, X and Y keys those buttons,
// and I, J, K, L the left stick.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FlatRedBall.Input
{
    public static class InputManager
    {
        public static Keyboard Keyboard { get; private set; }
        public static Xbox360GamePad[] Xbox360GamePads { get; private set; }

        internal static void Initialize()
        {
            Keyboard = new Keyboard();
            Xbox360GamePads = new Xbox360GamePad[4];
            for (int i = 0; i < 4; i++)
                Xbox360GamePads[i] = new Xbox360GamePad((PlayerIndex)i);
        }

        internal static void Update()
        {
            Keyboard.Update();
            foreach (Xbox360GamePad gamePad in Xbox360GamePads)
                gamePad.Update(Keyboard.State);
        }
    }

    public class Keyboard
    {
        KeyboardState mLastFrame;
        internal KeyboardState State;

        internal void Update()
        {
            mLastFrame = State;
            State = Microsoft.Xna.Framework.Input.Keyboard.GetState();
        }

        /// <summary>
        /// True in the frame the key goes down.
        /// </summary>
        public bool KeyPushed(Keys key)
        {
            return State.IsKeyDown(key) && !mLastFrame.IsKeyDown(key);
        }
    }

    public class AnalogStick
    {
        public Vector2 Position;
    }

    public class Xbox360GamePad
    {
        public enum Button { A, B, X, Y, Start, DPadUp, DPadDown, DPadLeft, DPadRight }

        public enum DirectionalControlDevice { LeftStick }

        static readonly Dictionary<Keys, Button> sKeyboardButtons = new Dictionary<Keys, Button>
        {
            { Keys.Enter, Button.Start }, { Keys.A, Button.A }, { Keys.B, Button.B }, { Keys.X, Button.X }, { Keys.Y, Button.Y },
            { Keys.Up, Button.DPadUp }, { Keys.Down, Button.DPadDown }, { Keys.Left, Button.DPadLeft }, { Keys.Right, Button.DPadRight },
        };

        PlayerIndex mPlayerIndex;
        HashSet<Button> mDown = new HashSet<Button>();
        HashSet<Button> mDownLastFrame = new HashSet<Button>();
        HashSet<Button> mIgnored = new HashSet<Button>();
        bool mSimulated;
        bool mSimulatedConnected;
        Vector2 mSimulatedStick;
        Button[] mSimulatedButtons;

        public bool IsConnected { get; private set; }
        public AnalogStick LeftStick { get; } = new AnalogStick();

        internal Xbox360GamePad(PlayerIndex playerIndex)
        {
            mPlayerIndex = playerIndex;
        }

        /// <summary>
        /// For tests alone: from the next frame on, this pad reads as connected or not, with the
        /// stick here and these buttons held, instead of the real pad or the keyboard.
        /// </summary>
        public void Simulate(bool isConnected, Vector2 leftStick, params Button[] buttonsHeld)
        {
            mSimulated = true;
            mSimulatedConnected = isConnected;
            mSimulatedStick = leftStick;
            mSimulatedButtons = buttonsHeld;
        }

        internal void Update(KeyboardState keyboard)
        {
            HashSet<Button> lastFrame = mDownLastFrame;
            mDownLastFrame = mDown;
            mDown = lastFrame;
            mDown.Clear();
            mIgnored.Clear();
            LeftStick.Position = Vector2.Zero;
            GamePadState state = GamePad.GetState(mPlayerIndex);
            if (mSimulated)
            {
                IsConnected = mSimulatedConnected;
                LeftStick.Position = mSimulatedStick;
                mDown.UnionWith(mSimulatedButtons);
            }
            else if (state.IsConnected)
            {
                IsConnected = true;
                LeftStick.Position = state.ThumbSticks.Left;
                foreach (Button button in sKeyboardButtons.Values)
                {
                    if (state.IsButtonDown((Buttons)System.Enum.Parse(typeof(Buttons), button.ToString())))
                        mDown.Add(button);
                }
            }
            else
            {
                IsConnected = mPlayerIndex == PlayerIndex.One;
                if (!IsConnected)
                    return;
                foreach (KeyValuePair<Keys, Button> key in sKeyboardButtons)
                {
                    if (keyboard.IsKeyDown(key.Key))
                        mDown.Add(key.Value);
                }
                LeftStick.Position = new Vector2(
                    (keyboard.IsKeyDown(Keys.L) ? 1 : 0) - (keyboard.IsKeyDown(Keys.J) ? 1 : 0),
                    (keyboard.IsKeyDown(Keys.I) ? 1 : 0) - (keyboard.IsKeyDown(Keys.K) ? 1 : 0));
            }
        }

        /// <summary>
        /// True in the frame the button goes down, unless it was ignored in this frame.
        /// </summary>
        public bool ButtonPushed(Button button)
        {
            return mDown.Contains(button) && !mDownLastFrame.Contains(button) && !mIgnored.Contains(button);
        }

        /// <summary>
        /// Hides the button from ButtonPushed for the rest of this frame.
        /// </summary>
        public void IgnoreButtonForOneFrame(Button button)
        {
            mIgnored.Add(button);
        }

        public void SetVibration(float leftMotor, float rightMotor)
        {
            GamePad.SetVibration(mPlayerIndex, leftMotor, rightMotor);
        }
    }
}
