using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Particle;
using Reactions.Entities;
using Reactions.Screens.GameScreens;
using Microsoft.Xna.Framework.GamerServices;

namespace Reactions.Screens.Menus
{
	/// <summary>
	/// Hosts popups in fixed slots: 0 is the main items, 1 level select, 2 credits. The static
	/// screenneedingfocus picks which slot runs each frame.
	/// </summary>
	public class MainMenuScreen : Screen
	{
		MainMenuBackground menuBackground;
		
		public int ScreenThatHasFocus = 0;
		/// <summary>
		/// Static so a popup such as the credits can move focus without a reference to this screen.
		/// </summary>
		public static int screenneedingfocus;
		List<MenuScreen> mPopupScreens = new List<MenuScreen>();
		MainMenuItemsScreen mainScreen;
		PlayerClass p;

		public MainMenuScreen() : base("MainMenu")
		{
			menuBackground = new MainMenuBackground(ContentManagerName);
			mainScreen = new MainMenuItemsScreen();
			mPopupScreens.Add(mainScreen);
			// Placeholders keep slot indices 1 and 2 valid until those popups are built.
			mPopupScreens.Add(null);
			mPopupScreens.Add(null);
			Initialize();
			p = PlayerClass.GetInstance();
			screenneedingfocus = 0;
		}
		public override void Initialize()
		{
			StaticVariables.ResetVariables();
			base.Initialize();
		}
		public override void Activity(bool firstTimeCalled)
		{

			menuBackground.Activity();

			// No popups are created until they are needed. This saves a bit of memory, and
			// also allows a new popup to be completely re-generated each time, rather than updating
			// an old popup which may not behave like a new popup.
			if (mPopupScreens[screenneedingfocus] == null)
			{
				switch (screenneedingfocus)
				{
					case 1:
						mPopupScreens[screenneedingfocus] = new LevelSelectScreen();
						break;
					case 2:
						mPopupScreens[screenneedingfocus] = new CreditsScreen();
						break;
				}
			}

			// Only the focused popup gets Activity. The others stay frozen where they are.
			mPopupScreens[screenneedingfocus].Activity(firstTimeCalled);

			// Check to see if any screens were popped.
			for (int i = 0; i < mPopupScreens.Count - 1; i++)
			{
				if (mPopupScreens[i] != null)
				{
					// A pop-up menu indicated that we should exit this screen.
					if (mPopupScreens[i].StartGame)
					{
						if (Guide.IsTrialMode)
						{
							// In trial mode, level 8 or higher restarts at level 1. Every branch
							// goes on to the game screen.
							if (StaticVariables.levelNumber >= 8)
							{
								IsActivityFinished = true;
								//reset levelNumber so they can still play trial.
								StaticVariables.levelNumber = 1;
								NextScreen = typeof(LoadingScreen).FullName;
							}
							else
							{
								IsActivityFinished = true;
								NextScreen = typeof(LoadingScreen).FullName;
							}
						}
						else
						{
							IsActivityFinished = true;
							NextScreen = typeof(LoadingScreen).FullName;
						}   
					}
				}
			}
			base.Activity(firstTimeCalled);
		}

		public override void Destroy()
		{
			menuBackground.Destroy();
			for (int i = mPopupScreens.Count - 1; i >= 0; i--)
			{
				// Slots never opened are still null and are skipped.
				if (mPopupScreens[i] != null)
				{
					mPopupScreens[i].Destroy();
				}
			}
			base.Destroy();
		}
	}
}
