using System;

namespace Reactions.Screens
{
    /// <summary>
    /// Runs the current screen each frame and, once it has finished, replaces it with the
    /// screen that its NextScreen names.
    /// </summary>
    public static class ScreenManager
    {
        static Screen mCurrentScreen;
        static bool mFirstTimeCalled;

        public static Screen CurrentScreen
        {
            get { return mCurrentScreen; }
        }

        public static void Start(string screenName)
        {
            mCurrentScreen = null;
            LoadScreen(screenName, false);
        }

        public static void Activity()
        {
            if (mCurrentScreen.IsActivityFinished)
            {
                LoadScreen(mCurrentScreen.NextScreen, false);
            }
            mCurrentScreen.Activity(mFirstTimeCalled);
            mFirstTimeCalled = false;
        }

        /// <summary>
        /// Creates the screen by its full type name and initializes it; the current screen is
        /// destroyed unless keepCurrentScreen.
        /// </summary>
        public static void LoadScreen(string screenName, bool keepCurrentScreen)
        {
            if (mCurrentScreen != null && !keepCurrentScreen)
            {
                mCurrentScreen.Destroy();
            }
            mCurrentScreen = (Screen)Activator.CreateInstance(Type.GetType(screenName));
            mCurrentScreen.Initialize();
            mFirstTimeCalled = true;
        }
    }
}
