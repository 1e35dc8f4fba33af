using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace GameStateManagement
{
    /// <summary>
    /// Offers the player the chance to buy the full game
    /// through the marketplace.
    /// </summary>
    class PurchaseScreen : GameScreen
    {
        SpriteBatch spriteBatch;
        ContentManager content;
        /// <summary>
        /// While set, A is ignored until released, so a press carried over from the previous screen
        /// does not open the marketplace.
        /// </summary>
        bool aButtonDown = false;
        Texture2D background;
        float pauseAlpha;

        public PurchaseScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            aButtonDown = false;
            

            spriteBatch = ScreenManager.SpriteBatch;
            background = content.Load<Texture2D>("Backgrounds/purchaseBG");


            // Set after loading so the carried-over press must be released first.
            aButtonDown = true;
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Updates the purchase screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            // Fade in or out depending on whether another screen covers this one

            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
        }


        /// <summary>
        /// Handles input for the purchase screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");


            int playerIndex = (int)ControllingPlayer.Value;



            // Next we determine if the user wants to quit out of the screen
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pausing brings up the pause menu; the B button leaves the screen
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(),
                                                    ControllingPlayer);
            }
            else
            {
                if (gamePadState.IsButtonDown(Buttons.B))
                {

                    // Clears the pending-transition flag and records the visit before the screen
                    // leaves.
                    Global.transitioningToPurchaseScreen = false;
                    Global.purchaseScreenVisited = true;
                    ExitScreen();
                }

                // Acts on the press edge; the else branch below rearms once A is released.
                if (gamePadState.IsButtonDown(Buttons.A) && !aButtonDown)
                {
                    // Look up any gamer signed in on intended player's controller.
                    SignedInGamer gamer = Gamer.SignedInGamers[ControllingPlayer.Value];

                    // Found a signed in gamer?
                    if (gamer != null)
                    {
                        // Check if gamer has privileges to purchase content...
                        if (gamer.Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(ControllingPlayer.Value);
                        }
                    }
                    else
                    {
                        // No gamer signed in on intended player's controller, 
                        // tell the player they cannot purchase.
                        if (!Guide.IsVisible)
                        {
                            // Failures opening the message box are swallowed so the screen keeps
                            // running.
                            try
                            {
                                List<string> items = new List<string>();
                                items.Add("OK");
                                Guide.BeginShowMessageBox(
                                    "Privledges",
                                    "You are either not logged in or don't have the proper privileges to purchase this game.",
                                    items, 0,
                                    MessageBoxIcon.Warning, null, null);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // maker sure that purchases are still possible outside of the trial environment
                            if (!Guide.IsTrialMode)
                            {
                                Global.gamePurchased = true;
                            }
                        }

                    }

                }
                else if (!gamePadState.IsButtonDown(Buttons.A) && aButtonDown)
                {
                    aButtonDown = false;
                }
            }
        }


        /// <summary>
        /// Draws the purchase screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), Color.White);
            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


    }
}
