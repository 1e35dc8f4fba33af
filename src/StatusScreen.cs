/*
 * Draws a progress summary over a fixed background: a portrait for each enemy whose flag is set, a
 * miniature for each level up to Global.currentLevel, and an icon for each listed shop item whose
 * status is APPLIED. LoadContent fills miniTextures once by index. Draw reads the Global flags
 * every frame, so the summary follows the shared state as it stands. Input either leaves with B or
 * opens the pause menu, and Update only handles dimming while covered.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Shows the enemies met, the levels reached
    /// and the shop items applied.
    /// </summary>
    class StatusScreen : GameScreen
    {


        SpriteBatch spriteBatch;

        ContentManager content;

        Texture2D background;
        /// <summary>
        /// Fixed slots: 0-5 level miniatures, 6 the status background again, 7-12 enemy portraits,
        /// 13-19 shop item icons. Draw addresses them by these numbers.
        /// </summary>
        Texture2D[] miniTextures;

        SpriteFont gameFont;
        Texture2D item1;
        Texture2D item2;
        Texture2D item3;

        float pauseAlpha;

        public StatusScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created only once, so a repeated LoadContent on the same screen
            // reuses it, and UnloadContent releases everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("gamefont");

            // A real game would probably have more content than this sample, so
            // it would take longer to load. We simulate that by delaying for a
            // while, giving you a chance to admire the beautiful loading screen.
            spriteBatch = ScreenManager.SpriteBatch;
            background = content.Load<Texture2D>("Backgrounds/statusBackground");
            
            // Sized exactly for the twenty slots filled below; an index of 20 or more in Draw
            // would throw.
            miniTextures = new Texture2D[20];
            miniTextures[0] = content.Load<Texture2D>("Backgrounds/Level1/level1mini");
            miniTextures[1] = content.Load<Texture2D>("Backgrounds/Level2/level2mini");
            miniTextures[2] = content.Load<Texture2D>("Backgrounds/Level3/level3mini");
            miniTextures[3] = content.Load<Texture2D>("Backgrounds/Level4/level4mini");
            miniTextures[4] = content.Load<Texture2D>("Backgrounds/Level5/level5mini");
            miniTextures[5] = content.Load<Texture2D>("Backgrounds/Level6/level6mini");
            miniTextures[6] = content.Load<Texture2D>("Backgrounds/statusBackground");
            miniTextures[7] = content.Load<Texture2D>("PlayerSprites/enemy1Mini");
            miniTextures[8] = content.Load<Texture2D>("PlayerSprites/enemy2Mini");
            miniTextures[9] = content.Load<Texture2D>("PlayerSprites/enemy3Mini");
            miniTextures[10] = content.Load<Texture2D>("PlayerSprites/enemy4Mini");
            miniTextures[11] = content.Load<Texture2D>("PlayerSprites/enemy5Mini");
            miniTextures[12] = content.Load<Texture2D>("PlayerSprites/enemy6Mini");
            miniTextures[13] = content.Load<Texture2D>("ShopItems/HIGHJUMPmini");
            miniTextures[14] = content.Load<Texture2D>("ShopItems/SPEEDmini");
            miniTextures[15] = content.Load<Texture2D>("ShopItems/FEATHERFALLmini");
            miniTextures[16] = content.Load<Texture2D>("ShopItems/GIANTmini");
            miniTextures[17] = content.Load<Texture2D>("ShopItems/CLEARENEMIESmini");
            miniTextures[18] = content.Load<Texture2D>("ShopItems/DIETPILLmini");
            miniTextures[19] = content.Load<Texture2D>("ShopItems/LONGRANGEmini");

            // Blocks the calling thread for half a second after all textures are loaded.
            Thread.Sleep(500);

        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Updates the status screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen stops the base transition from taking this
            // screen off when covered. pauseAlpha darkens it instead, moving 1/32 per update
            // between 0 and 1.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Fade in or out depending on whether another screen covers this one

            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
        }


        /// <summary>
        /// Handles input for the status screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

           
            // Requires a controlling player, since reading Value on an empty nullable throws.
            int playerIndex = (int)ControllingPlayer.Value;

            

            // Next we determine if the user wants to quit out of the screen
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // True when the pad is not connected now but input records it as having been
            // connected. This opens the pause menu just as a pause request does.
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
                // No release is tracked, so B exits on any update in which it is down.
                if ( gamePadState.IsButtonDown(Buttons.B))
                {
                    
                    ExitScreen();
                }
            }
        }

        /// <summary>
        /// Draws the status screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            // The background is stretched to 1280x720 whatever its own size, while every miniature
            // below keeps its own width and height.
            spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720),Color.White);
            // Enemy portraits fill a grid of three columns at x 132, 322 and 514 and two rows at y
            // 267 and 454, each cell governed by its own flag.
            if (Global.e1met)
            {
                spriteBatch.Draw(miniTextures[7], new Rectangle(132, 267, miniTextures[7].Width, miniTextures[7].Height),Color.White);

            }
            if (Global.e2met)
            {
                spriteBatch.Draw(miniTextures[8], new Rectangle(322, 267, miniTextures[8].Width, miniTextures[8].Height), Color.White);

            }
            if (Global.e3met)
            {
                spriteBatch.Draw(miniTextures[9], new Rectangle(514, 267, miniTextures[9].Width, miniTextures[9].Height), Color.White);

            }
            if (Global.e4met)
            {
                spriteBatch.Draw(miniTextures[10], new Rectangle(132, 454, miniTextures[10].Width, miniTextures[10].Height), Color.White);

            }
            if (Global.e5met)
            {
                spriteBatch.Draw(miniTextures[11], new Rectangle(322, 454, miniTextures[11].Width, miniTextures[11].Height), Color.White);

            }
            if (Global.e6met)
            {
                spriteBatch.Draw(miniTextures[12], new Rectangle(514, 454, miniTextures[12].Width, miniTextures[12].Height), Color.White);

            }


            // The level checks add up: with currentLevel 3 the first three miniatures appear down
            // the column at x 722. Levels 4-6 fill a second column at x 941 using the same rows,
            // 25, 214 and 404. A level of 0 or below shows none.
            if(Global.currentLevel >= 1)
            {
                spriteBatch.Draw(miniTextures[0], new Rectangle(722, 25, miniTextures[0].Width, miniTextures[0].Height), Color.White);

            }
            if (Global.currentLevel >= 2)
            {
                spriteBatch.Draw(miniTextures[1], new Rectangle(722, 214, miniTextures[1].Width, miniTextures[1].Height), Color.White);

            }
            if (Global.currentLevel >= 3)
            {
                spriteBatch.Draw(miniTextures[2], new Rectangle(722, 404, miniTextures[2].Width, miniTextures[2].Height), Color.White);

            }
            if (Global.currentLevel >= 4)
            {
                spriteBatch.Draw(miniTextures[3], new Rectangle(941, 25, miniTextures[3].Width, miniTextures[3].Height), Color.White);

            }
            if (Global.currentLevel >= 5)
            {
                spriteBatch.Draw(miniTextures[4], new Rectangle(941, 214, miniTextures[4].Width, miniTextures[4].Height), Color.White);

            }
            if (Global.currentLevel >= 6)
            {
                spriteBatch.Draw(miniTextures[5], new Rectangle(941, 404, miniTextures[5].Width, miniTextures[5].Height), Color.White);

            }
            // Shop icons sit in two rows at y 76 and 166. The cells follow the order of these
            // checks, not the load order, so CLEARENEMIES (slot 17) comes first and HIGHJUMP (slot
            // 13) starts the second row.
            if (Global.attributes[Global.SHOPITEMS.CLEARENEMIES].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[17], new Rectangle(157, 76, miniTextures[17].Width, miniTextures[17].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.DIETPILL].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[18], new Rectangle(301, 76, miniTextures[18].Width, miniTextures[18].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.FEATHERFALL].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[15], new Rectangle(449, 76, miniTextures[15].Width, miniTextures[15].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.GIANT].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[16], new Rectangle(583, 76, miniTextures[16].Width, miniTextures[16].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.HIGHJUMP].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[13], new Rectangle(157, 166, miniTextures[13].Width, miniTextures[13].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.LONGRANGE].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[19], new Rectangle(301, 166, miniTextures[19].Width, miniTextures[19].Height), Color.White);

            }
            if (Global.attributes[Global.SHOPITEMS.SPEED].status == SHOPITEMSTATUS.APPLIED)
            {
                spriteBatch.Draw(miniTextures[14], new Rectangle(449, 166, miniTextures[14].Width, miniTextures[14].Height), Color.White);

            }

            
            // The fade below is applied after this batch ends, over everything the screen drew.
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: during a transition with TransitionAlpha 0.5 and no cover, Lerp(0.5, 1,
                // 0) = 0.5. When fully covered after the transition, Lerp(0, 1, 0.5) = 0.5 as
                // well.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
    }
}
