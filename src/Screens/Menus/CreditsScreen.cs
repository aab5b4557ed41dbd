/*
 * Shows a credits panel over the main menu: a dimmed black backdrop, a title, tinted section
 * headers with names under them, a web line and a B-button Back hint. The constructor creates
 * every sprite and text once. Activity lays them out again each frame and, when B is pressed,
 * drops focus, shifts everything aside and hands control back through MainMenuScreen's static
 * focus index. Destroy removes all texts and sprites before the base cleanup.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Texture;
using FlatRedBall.Math;


namespace Reactions.Screens.Menus
{
	class CreditsScreen : MenuScreen
	{
        Text credits;
		Text bButtonText, pHeader, aHeader, cHeader, directorName, leadProgrammerName, programmerName, artistName, web;
		PositionedObjectList<Text> tList;
		BitmapFont cFont;
		Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;
		Sprite bButton, mBackground;

		public CreditsScreen() : base("Credits")
		{
			HasFocus = false;
			cFont = new BitmapFont("Content/Fonts/ActionJackson_32_0", "Content/Fonts/ActionJackson_32.fnt", "Global");
			// The backdrop is a 64×64 texture filled black in code, and registering it under the
			// screen's content manager name ties its disposal to that manager. Scaled 32 by 18 at
			// 0.7 alpha, it covers a 64 by 36 unit area as a dimmed panel.
			ImageData data = new ImageData(64, 64);
			data.Fill(Microsoft.Xna.Framework.Color.Black);
			backgroundTexture = data.ToTexture2D();
			backgroundTexture.Name = "MyDynamicTexture";
			FlatRedBallServices.AddDisposable(backgroundTexture.Name, backgroundTexture, ContentManagerName);
			mBackground = SpriteManager.AddSprite(backgroundTexture);
			mBackground.ScaleX = 32;
			mBackground.ScaleY = 18;
			mBackground.Alpha = .7f;
			bButton = SpriteManager.AddSprite("Content/Sprites/xboxControllerButtonB", ContentManagerName);
			bButton.Z = 1;

            credits = TextManager.AddText("Credits!!!!");
            credits.Font = cFont;
            credits.HorizontalAlignment = HorizontalAlignment.Center;
            credits.SetPixelPerfectScale(SpriteManager.Camera);
			bButtonText = TextManager.AddText("Back", cFont);
			bButtonText.SetPixelPerfectScale(SpriteManager.Camera);
			// The "Back" label is attached to the B-button sprite, so placing bButton also places
			// the label.
			bButtonText.AttachTo(bButton, true);
			bButton.RelativeX = 2f;

			pHeader = TextManager.AddText("Game Play and Programming");
			aHeader = TextManager.AddText("Art and Sound");
			cHeader = TextManager.AddText("Creative Director");
			pHeader.Red = .84f;
			pHeader.Green = .23f;
			pHeader.Blue = .45f;
			cHeader.Red = .84f;
			cHeader.Green = .23f;
			cHeader.Blue = .45f;
			aHeader.Red = .84f;
			aHeader.Green = .23f;
			aHeader.Blue = .45f;
			directorName = TextManager.AddText("Alex Morgan");
			leadProgrammerName = TextManager.AddText("Sam Parker");
			programmerName = TextManager.AddText("Jordan Reed");
			artistName = TextManager.AddText("Casey Walsh");
			web = TextManager.AddText("Visit us online at www.CyriNia.example\nor at Facebook.com/CyriNia");

			// tList groups the centred lines so font, scale and alignment are set once, and so
			// Shift and Destroy can walk them together.
			tList = new PositionedObjectList<Text>();
			tList.Add(cHeader);
			tList.Add(pHeader);
			tList.Add(aHeader);
			tList.Add(directorName);
			tList.Add(leadProgrammerName);
			tList.Add(programmerName);
			tList.Add(artistName);
			tList.Add(web);
			foreach (Text t in tList)
			{
				t.Font = cFont;
				t.SetPixelPerfectScale(SpriteManager.Camera);
				t.HorizontalAlignment = HorizontalAlignment.Center;
			}
		}
		public override void Initialize()
		{
			base.Initialize();
		}
		public override void Activity(bool firstTimeCalled)
		{
            // Positions are applied again every frame, which puts everything back at x = 0, even
            // after a Shift, for as long as this screen keeps being updated.
            credits.X = 0;
            credits.Y = 11;
			mBackground.X = 0;
            bButtonText.RelativeX = 2f;
			bButton.X = -15f;
			bButton.Y = 10f;
			foreach (Text t in tList)
			{
				t.X = 0;
			}
			cHeader.Y = 7;
			directorName.Y = 5;
			pHeader.Y = 2;
			leadProgrammerName.Y = 0;
			programmerName.Y = -2;
			aHeader.Y = -5;
			artistName.Y = -7;
			web.Y = -11;

			if (controller.IsKeyPressed(Xbox360GamePad.Button.B))
			{
				HasFocus = false;
				// Moving everything to x = 100 and setting the static focus index to 0 makes
				// MainMenuScreen update its item screen instead. This screen then stops getting
				// Activity calls and stays off to the side.
				Shift(100, 0, 0);
				MainMenuScreen.screenneedingfocus = 0;
			}

			base.Activity(firstTimeCalled);
		}
		public override void Destroy()
		{
            TextManager.RemoveText(credits);
			TextManager.RemoveText(bButtonText);
			for (int i = tList.Count - 1; i >= 0; i--)
			{
				TextManager.RemoveText(tList[i]);
			}
			SpriteManager.RemoveSprite(bButton);
			SpriteManager.RemoveSprite(mBackground);
			base.Destroy();
		}

		public override void Shift(float x, float y, float z)
		{
			credits.X = x;
			mBackground.X = x;
			bButton.X = x;
			bButtonText.X = x;
			foreach (Text t in tList)
			{
				t.X = x;
			}
			base.Shift(x, y, z);
		}

		private void ChangePixelData()
		{
			// Rebuilds the backdrop as a new black texture of the same size and puts it on the
			// sprite.
			ImageData temp = new ImageData(backgroundTexture.Width, backgroundTexture.Height);
			temp.Fill(Microsoft.Xna.Framework.Color.Black);
			backgroundTexture = temp.ToTexture2D();
			mBackground.Texture = backgroundTexture;
		}


	}
}
