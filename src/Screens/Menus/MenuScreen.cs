/*
 * Base screen for a menu. It keeps a list of MenuEntry items and the index of the selected one.
 * Each frame, Activity resets every entry to its unselected look, moves the selection from gamepad
 * D-pad and left-thumbstick input with wraparound, and then highlights the selected entry. When
 * the selected entry is disabled, it is drawn greyed out and a "Not available in trial mode" text
 * is placed beside it. The entry list starts empty and can only be filled through the protected
 * MenuEntries property. ReleaseControl and RegainControl fade the entries and clear or recreate
 * the controller, which pauses or resumes navigation.
 */
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Input;
using FlatRedBall;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

using FlatRedBall.Gui;
using FlatRedBall.Graphics.Model;

namespace Reactions.Screens.Menus
{
    public class MenuScreen : Screen
    {
        #region Fields

        /// <summary>
        /// Every frame walks this list in order, so list order is navigation order: index 0 is
        /// reached by wrapping down from the last entry.
        /// </summary>
        PositionedObjectList<MenuEntry> mMenuEntries = new PositionedObjectList<MenuEntry>();
        string menuTitle = null;
        string contentManagerName = null;

        /// <summary>
        /// When this is null, Activity skips all navigation but still draws the highlight, so a
        /// released menu stays visible but frozen.
        /// </summary>
        protected InputObject controller = null;

        /// <summary>
        /// Used for enabled entries that are not selected; disabled entries use greyedOutColor
        /// whether or not they are selected.
        /// </summary>
        private Vector3 originalColor = new Vector3(0.70f, 1.00f, 0.078f);
        private Vector3 highlightColor = new Vector3(0.930f, 0.220f, 0.000f);
        private Vector3 greyedOutColor = new Vector3(0.1f, 0.1f, 0.1f);

        private float unselectedScale = 1;
        /// <summary>
        /// Equal to unselectedScale by default, so until SetTextScale is called the selected entry
        /// differs only by color.
        /// </summary>
        private float highlightScale = 1f;

        /// <summary>
        /// Must stay between 0 and MenuEntries.Count - 1, because Activity indexes the list with it
        /// directly after navigation.
        /// </summary>
        protected int selectedEntry;

        private Text notEnabledText;
        private string message;

        private double fadingTime;
        /// <summary>
        /// Time after which the stick may move the selection again; back and forward moves each
        /// have their own timer.
        /// </summary>
        private double thumbStickUpTime;
        private double thumbStickDownTime;

        protected FlatRedBall.Graphics.BitmapFont bitmapFont;
        protected FlatRedBall.Graphics.BitmapFont bitmapFontSmall;

        public bool NeedsFocus;
        public bool HasFocus;

        public bool StartGame = false;

        private SoundEffect menuChangeSound;
        private SoundEffect menuSelectSound;

        private SoundEffectInstance menuChangeInstance;
        private SoundEffectInstance menuSelectInstance;

        #endregion

        #region Properties

        protected SoundEffect SelectSound
        {
            get { return menuSelectSound; }
        }

        protected PositionedObjectList<MenuEntry> MenuEntries
        {
            get { return mMenuEntries; }
            set
            { 
                // The replacement list is used from the next Activity call onward; selectedEntry
                // is not adjusted, so it must still be a valid index in the new list.
                mMenuEntries = value; 
            }
        }

        
        protected float UnselectedScale
        {
            get { return unselectedScale; }
        }

        protected float HighlightScale
        {
            get { return highlightScale; }
        }

        protected Vector3 HighlightColor
        {
            get { return highlightColor; }
            set
            {
                highlightColor = value;
            }
        }

        protected Vector3 OriginalColor
        {
            get { return originalColor; }
            set
            {
                originalColor = value;
            }
        }

        protected Vector3 GreyedOutColor
        {
            get { return greyedOutColor; }
            set
            {
                greyedOutColor = value;
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// The title is passed to the base screen and also stored as the content manager name.
        /// </summary>
        public MenuScreen(string MenuTitle)
            : base(MenuTitle)
        {
            menuTitle = MenuTitle;
            contentManagerName = MenuTitle;
            
            controller = new InputObject();

            // Both fonts load through the global content manager rather than a per-screen one.
            bitmapFont = new FlatRedBall.Graphics.BitmapFont("Content/Fonts/JIChubbyCaps_0", "Content/Fonts/JIChubbyCaps.fnt",
                                            FlatRedBallServices.GlobalContentManager);
	        bitmapFontSmall= new FlatRedBall.Graphics.BitmapFont("Content/Fonts/JIChubbyCaps_32_0", "Content/Fonts/JIChubbyCaps_32.fnt",
                                            FlatRedBallServices.GlobalContentManager);

            message = "Not available\nin\ntrial mode";
            // The text is created once, invisible (alpha 0), and only shown by Activity while a
            // disabled entry is selected; Destroy removes it.
            notEnabledText = TextManager.AddText(message, bitmapFont);
            notEnabledText.Alpha = 0;
            notEnabledText.Scale = 32f;

        }

        #endregion

        #region Methods

        #region Virtual Methods

        public override void Initialize()
        {
            base.Initialize();
           
        }

        public override void Activity(bool firstTimeCalled)
        {
            // With no entries, nothing runs, including base.Activity, so an empty menu gets no
            // base screen activity either.
            if (mMenuEntries.Count > 0)
            {

                // Every entry is first reset to its unselected scale and color; the selected one
                // is re-highlighted further down, so exactly one entry ends up highlighted each
                // frame.
                for (int i = 0; i < mMenuEntries.Count; i++)
                {
                    if (mMenuEntries[i].IsEnabled)
                    {
                        mMenuEntries[i].ResetSelectedEntry(unselectedScale, originalColor);
                    }
                    else
                    {
                        mMenuEntries[i].ResetSelectedEntry(unselectedScale, greyedOutColor);
                    }
                    mMenuEntries[i].SetPixelPerfectScale(SpriteManager.Camera);
                }

                if (controller != null)
                {
                    #region Gamepad navigation
                    // Down and Right move forward and Up and Left move back, each wrapping around:
                    // with 3 entries, forward from index 2 gives 0 and back from 0 gives 2.
                    if (controller.IsKeyPressed(Xbox360GamePad.Button.DPadDown))
                    {

                        // The change sound plays only if an instance has been assigned.
                        if (menuChangeInstance != null)
                            menuChangeInstance.Play();

                        if (selectedEntry < mMenuEntries.Count - 1)
                        {
                            selectedEntry += 1;
                        }
                        else
                        {
                            selectedEntry = 0;
                        }
                    }
                    if (controller.IsKeyPressed(Xbox360GamePad.Button.DPadUp))
                    {
                        if (menuChangeInstance != null)
                            menuChangeInstance.Play();

                        if (selectedEntry > 0)
                        {
                            selectedEntry -= 1;
                        }
                        else
                        {
                            selectedEntry = mMenuEntries.Count - 1;
                        }
                    }

                    if (controller.IsKeyPressed(Xbox360GamePad.Button.DPadRight))
                    {

                        if (menuChangeInstance != null)
                            menuChangeInstance.Play();

                        if (selectedEntry < mMenuEntries.Count - 1)
                        {
                            selectedEntry += 1;
                        }
                        else
                        {
                            selectedEntry = 0;
                        }
                    }
                    if (controller.IsKeyPressed(Xbox360GamePad.Button.DPadLeft))
                    {
                        if (menuChangeInstance != null)
                            menuChangeInstance.Play();

                        if (selectedEntry > 0)
                        {
                            selectedEntry -= 1;
                        }
                        else
                        {
                            selectedEntry = mMenuEntries.Count - 1;
                        }
                    }

                    // Stick moves are throttled, unlike the D-pad, which reacts only to presses,
                    // because a held stick reports its direction every frame.
                    if (TimeManager.CurrentTime > thumbStickUpTime)
                    {
                        // As with the D-pad, Up or Left moves back through the list.
                        if (controller.IsThumbStickUp(Xbox360GamePad.DirectionalControlDevice.LeftStick) || controller.IsThumbStickLeft(Xbox360GamePad.DirectionalControlDevice.LeftStick))
                        {

                            if (menuChangeInstance != null)
                                menuChangeInstance.Play();

                            // Example: a move at time 10.0 sets this to 10.25, so the stick is
                            // ignored in this direction until the current time passes 10.25,
                            // giving at most four moves per second while held.
                            thumbStickUpTime = TimeManager.CurrentTime + .25;

                            if (selectedEntry > 0)
                            {
                                selectedEntry -= 1;
                            }
                            else
                            {
                                selectedEntry = mMenuEntries.Count - 1;
                            }
                        }
                    }

                    if (TimeManager.CurrentTime > thumbStickDownTime)
                    {
                        if (controller.IsThumbStickDown(Xbox360GamePad.DirectionalControlDevice.LeftStick) || controller.IsThumbStickRight(Xbox360GamePad.DirectionalControlDevice.LeftStick))
                        {

                            if (menuChangeInstance != null)
                                menuChangeInstance.Play();

                            thumbStickDownTime = TimeManager.CurrentTime + 0.25;

                            if (selectedEntry < mMenuEntries.Count - 1)
                            {
                                selectedEntry += 1;
                            }
                            else
                            {
                                selectedEntry = 0;
                            }
                        }
                    }
                    #endregion
                }
                

                // Runs even without a controller, so the last selection stays highlighted.
                if (mMenuEntries[selectedEntry].IsEnabled)
                {
                    mMenuEntries[selectedEntry].SetSelectedEntry(highlightScale, highlightColor);
                    notEnabledText.Alpha = 0;
                }
                else
                {
                    // A disabled entry keeps the grey color while selected, and only its scale
                    // changes.
                    mMenuEntries[selectedEntry].SetSelectedEntry(highlightScale, greyedOutColor);
                    // The notice is placed 25 units below and 225 units to the right of the
                    // selected entry's position, and it is re-placed every frame, so it follows
                    // the entry if the menu shifts.
                    notEnabledText.Y = mMenuEntries[selectedEntry].Y - 25;
                    notEnabledText.X = mMenuEntries[selectedEntry].X + 225;
                    notEnabledText.Alpha = 1;
                    notEnabledText.Scale = 32;
                    notEnabledText.Spacing = 32f;
                    notEnabledText.SetPixelPerfectScale(SpriteManager.Camera);

                }
                base.Activity(firstTimeCalled);
            }
        }

        public override void Destroy()
        {
            // Destroys entries from last to first, then removes the notice text added in the
            // constructor.
            for (int i = mMenuEntries.Count - 1; i > -1; i--)
            {
                mMenuEntries[i].Destroy();
            }
            TextManager.RemoveText(notEnabledText);
            base.Destroy();
        }

        #endregion


        /// <summary>
        /// Hands the fade time and target alpha to FadeEntry on every entry; the overload below
        /// passes only the alpha.
        /// </summary>
        protected void FadeScreen(float FadeTime, float alpha)
        {
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].FadeEntry(FadeTime, alpha);
            }
        }

        protected void FadeScreen(float alpha)
        {
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].FadeEntry(alpha);
            }
        }

        /// <summary>
        /// Destroys the entries the same way Destroy does, but leaves the notice text and the base
        /// screen in place.
        /// </summary>
        public void CleanUp()
        {
            for (int i = mMenuEntries.Count - 1; i > -1; i--)
            {
                mMenuEntries[i].Destroy();
            }
        }

        /// <summary>
        /// Fades the entries, then drops the controller so that Activity stops reading input until
        /// RegainControl runs.
        /// </summary>
        public void ReleaseControl(float time, float alpha)
        {
            foreach (MenuEntry me in mMenuEntries)
                me.FadeEntry(time, alpha);

            controller = null;
        }

        public void ReleaseControl(float alpha)
        {
            foreach (MenuEntry me in mMenuEntries)
                me.FadeEntry(alpha);

            controller = null;
        }

        /// <summary>
        /// A new InputObject replaces the dropped one, so navigation resumes on the next Activity
        /// call with the current selectedEntry.
        /// </summary>
        public void RegainControl(float alpha)
        {
            foreach (MenuEntry me in mMenuEntries)
                me.FadeEntry(alpha);

            controller = new InputObject();
        }

        /// <summary>
        /// Plays only if a select sound instance has been assigned.
        /// </summary>
        protected void PlaySelectionSound()
        {
            if (menuSelectInstance != null)
                menuSelectInstance.Play();
        }

        /// <summary>
        /// The new scales take effect on the next Activity call, when every entry is reset and the
        /// selected one is re-highlighted.
        /// </summary>
        protected void SetTextScale(float unselected, float highlighted)
        {
            unselectedScale = unselected;
            highlightScale = highlighted;
        }

        /// <summary>
        /// The entries are shifted along with the screen so that their positions, and the notice
        /// text placed from them, move together.
        /// </summary>
        public override void Shift(float x, float y, float z)
        {
            mMenuEntries.Shift(x, y, z);
            base.Shift(x, y, z);
        }

        #endregion
    }
}
