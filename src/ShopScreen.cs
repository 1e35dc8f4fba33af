using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace GameStateManagement
{
	/// <summary>
	/// Store screen for the three items named by Global.item1InStore to item3InStore. Gamepad A, X
	/// and Y try to buy items 1, 2 and 3, and B leaves.
	/// </summary>
	class ShopScreen : GameScreen
	{
		#region Field

		SoundEffectInstance[] soundEffectInstances;
		SoundEffect[] soundEffects;

		SpriteBatch spriteBatch;
		ContentManager content;
		Texture2D background;
		SpriteFont gameFont;

		Texture2D item1;
		Texture2D item2;
		Texture2D item3;

		float pauseAlpha;
		#endregion

		#region Initialization


		/// <summary>
		/// Constructor.
		/// </summary>
		public ShopScreen()
		{

			TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

		public override void LoadContent()
		{
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

			gameFont = content.Load<SpriteFont>("gamefont");

			// Each item key names a texture under ShopItems and also a Global.attributes entry
			// read in Draw and SetModifier, so it must exist in both.
			item1 = content.Load<Texture2D>("ShopItems/" + Global.item1InStore);
			item2 = content.Load<Texture2D>("ShopItems/" + Global.item2InStore);
			item3 = content.Load<Texture2D>("ShopItems/" + Global.item3InStore);
			soundEffectInstances = new SoundEffectInstance[2];
			soundEffects = new SoundEffect[2];
			soundEffects[0] = content.Load<SoundEffect>("Sounds/purchase");
			soundEffects[1] = content.Load<SoundEffect>("Sounds/decline");
			// Instances are kept so SetModifier can check whether the purchase sound is still
			// playing.
			soundEffectInstances[0] = soundEffects[0].CreateInstance();
			soundEffectInstances[0].Volume = 0.5f;
			soundEffectInstances[1] = soundEffects[1].CreateInstance();
			soundEffectInstances[1].Volume = 0.5f;
			spriteBatch = ScreenManager.SpriteBatch;
			background = content.Load<Texture2D>("Backgrounds/theShop");
			Thread.Sleep(500);
		}

		#endregion Initialization

		public override void UnloadContent()
		{
			content.Unload();
		}
		#region Update and Draw

		/// <summary>
		/// Updates the shop screen. This overload forces the
		/// coveredByOtherScreen parameter to false in order to stop the base
		/// Update method wanting to transition off, and fades the screen
		/// while it is covered.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
													   bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, false);

			// The fade moves 1/32 per update, so a full fade in or out takes 32 updates, about
			// half a second at 60 updates per second.
			if (coveredByOtherScreen)
				pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
			else
				pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
		}



		public override void HandleInput(InputState input)
		{
			if (input == null)
				throw new ArgumentNullException("input");

			//look for any gameplayers before pause for input
			int playerIndex = (int)ControllingPlayer.Value;
			// ControllingPlayer must be set before input arrives, because .Value throws when it is
			// null.
			KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
			GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

			// The game pauses either if the user presses the pause button, or if
			// they unplug the active gamepad. This requires us to keep track of
			// whether a gamepad was ever plugged in, because we don't want to pause
			// on PC if they are playing with a keyboard and have no gamepad at all!
			bool gamePadDisconnected = !gamePadState.IsConnected &&
									   input.GamePadWasConnected[playerIndex];
			// When pausing, the shop buttons are ignored for that update.
			if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
			{
				ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
			}

			else
			{
				// exit
				if (gamePadState.IsButtonDown(Buttons.B))
				{
					ExitScreen();
				}

				// IsButtonDown reports held state, not a fresh press, so a held button calls
				// SetModifier on every update. Pressing B does not skip these checks.
				if (gamePadState.IsButtonDown(Buttons.A))
				{
					SetModifier("A");
				}

				if (gamePadState.IsButtonDown(Buttons.X))
				{
					SetModifier("X");
				}


				if (gamePadState.IsButtonDown(Buttons.Y))
				{
					SetModifier("Y");
				}
			}
		}


		/// <summary>
		/// "A", "X" and "Y" map to items 1, 2 and 3, and any other string does nothing. A buy needs
		/// status DONTHAVE and enough money: with 50 money, a cost of 50 buys the item and leaves 0.
		/// </summary>
		public void SetModifier(String buttonPressed)
		{
			itemAttributes temp;
			if ("A" == buttonPressed)
			{
				if (Global.attributes[Global.item1InStore].status == SHOPITEMSTATUS.DONTHAVE && Global.amountOfMoney >= Global.attributes[Global.item1InStore].cost)
				{
					Global.amountOfMoney -= Global.attributes[Global.item1InStore].cost;
					// Play effect
					soundEffectInstances[0].Play();
					temp = Global.attributes[Global.item1InStore];
					temp.status = SHOPITEMSTATUS.HAVE;
					// The changed copy is written back under the same key, so the item stays HAVE
					// from then on.
					Global.attributes.Remove(Global.item1InStore);
					Global.attributes.Add(Global.item1InStore, temp);
				}
				else
				{
					// After a buy the item is HAVE, so a held button lands here on the next
					// update. The decline sound waits until the purchase sound stops.
					if (soundEffectInstances[0].State != SoundState.Playing)
					{
						soundEffectInstances[1].Play();
					}
				}
			}

			else if ("X" == buttonPressed)
			{
				if (Global.attributes[Global.item2InStore].status == SHOPITEMSTATUS.DONTHAVE && Global.amountOfMoney >= Global.attributes[Global.item2InStore].cost)
				{
					Global.amountOfMoney -= Global.attributes[Global.item2InStore].cost;
					// Play effect
					soundEffectInstances[0].Play();
					temp = Global.attributes[Global.item2InStore];
					temp.status = SHOPITEMSTATUS.HAVE;
					Global.attributes.Remove(Global.item2InStore);
					Global.attributes.Add(Global.item2InStore, temp);
				}
				else
				{
					if (soundEffectInstances[0].State != SoundState.Playing)
					{
						soundEffectInstances[1].Play();
					}
				}
			}

			else if ("Y" == buttonPressed)
			{
				if (Global.attributes[Global.item3InStore].status == SHOPITEMSTATUS.DONTHAVE && Global.amountOfMoney >= Global.attributes[Global.item3InStore].cost)
				{
					// Play effect
					soundEffectInstances[0].Play();
					Global.amountOfMoney -= Global.attributes[Global.item3InStore].cost;
					temp = Global.attributes[Global.item3InStore];
					temp.status = SHOPITEMSTATUS.HAVE;
					Global.attributes.Remove(Global.item3InStore);
					Global.attributes.Add(Global.item3InStore, temp);
				}
				else
				{
					if (soundEffectInstances[0].State != SoundState.Playing)
					{
						soundEffectInstances[1].Play();
					}
				}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			spriteBatch.Begin();
			spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), Color.White);
			// The origin (100,100) is in texture pixels. For a 200x200 texture it is the centre,
			// so item 1 spans x 260 to 460.
			spriteBatch.Draw(item1, new Rectangle(360, 325, 200, 200), null, Color.White, 0.0f, new Vector2(100, 100), SpriteEffects.None, 0f);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item1InStore].cost.ToString(), new Vector2(325, 400), Color.Black, 0, new Vector2(0, 0), .8f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item1InStore].description, new Vector2(225, 500), Color.Black, 0, new Vector2(0, 0), .5f, SpriteEffects.None, 0);
			spriteBatch.Draw(item2, new Rectangle(675, 325, 200, 200), null, Color.White, 0.0f, new Vector2(100, 100), SpriteEffects.None, 0f);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item2InStore].cost.ToString(), new Vector2(640, 400), Color.Black, 0, new Vector2(0, 0), .8f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item2InStore].description, new Vector2(540, 500), Color.Black, 0, new Vector2(0, 0), .5f, SpriteEffects.None, 0);
			spriteBatch.Draw(item3, new Rectangle(985, 325, 200, 200), null, Color.White, 0.0f, new Vector2(100, 100), SpriteEffects.None, 0f);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item3InStore].cost.ToString(), new Vector2(950, 400), Color.Black, 0, new Vector2(0, 0), .8f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, Global.attributes[Global.item3InStore].description, new Vector2(850, 500), Color.Black, 0, new Vector2(0, 0), .5f, SpriteEffects.None, 0);

			spriteBatch.DrawString(gameFont, Global.amountOfMoney.ToString(), new Vector2(1000, 100), Color.Black);

			spriteBatch.End();

			// If the game is transitioning between screens, fade it out
			if (TransitionPosition > 0 || pauseAlpha > 0)
			{
				// With TransitionAlpha and pauseAlpha both at 1, this gives Lerp(0, 1, 0.5) = 0.5,
				// so a covered shop is dimmed by half.
				float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);
				ScreenManager.FadeBackBufferToBlack(alpha);
			}
		}
		#endregion
	}
}
