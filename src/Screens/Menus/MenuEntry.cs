using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;

namespace Reactions.Screens.Menus
{
    /// <summary>
    /// One label of a menu. MenuScreen resets its look every frame, then highlights the selected
    /// one, and fades the entries when it gives up or takes back control.
    /// </summary>
    public class MenuEntry : PositionedObject
    {
        Text mText;
        bool mIsEnabled = true;

        public bool IsEnabled
        {
            get { return mIsEnabled; }
            set { mIsEnabled = value; }
        }

        /// <summary>
        /// The select sound is MenuScreen's to play, through PlaySelectionSound.
        /// </summary>
        public MenuEntry(string text, string contentManagerName, SoundEffect selectSound)
        {
            SpriteManager.AddPositionedObject(this);
            mText = TextManager.AddText(text);
            mText.AttachTo(this, false);
        }

        public void SetSelectedEntry(float scale, Vector3 color)
        {
            ResetSelectedEntry(scale, color);
        }

        public void ResetSelectedEntry(float scale, Vector3 color)
        {
            mText.Scale = scale;
            mText.SetColor(color.X, color.Y, color.Z);
        }

        public void SetPixelPerfectScale(Camera camera)
        {
            mText.SetPixelPerfectScale(camera);
        }

        /// <summary>
        /// Moves the alpha to the given value over time seconds.
        /// </summary>
        public void FadeEntry(float time, float alpha)
        {
            mText.AlphaRate = (alpha - mText.Alpha) / time;
            Instructions.Add(new Instruction<Text, float>(mText, "AlphaRate", 0, TimeManager.CurrentTime + time));
        }

        public void FadeEntry(float alpha)
        {
            mText.Alpha = alpha;
        }

        public void Destroy()
        {
            TextManager.RemoveText(mText);
            SpriteManager.RemovePositionedObject(this);
        }
    }
}
