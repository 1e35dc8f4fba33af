/*
 * Shows the closing story as ten timed pages, each drawn as one of three background images with a
 * caption texture over it at (100, 150). A page advances after six whole seconds on it or when A
 * is pressed, and the screen exits once pageNumber reaches numberOfImages. Update runs the
 * auto-advance timer and re-arms the button a quarter second after each press. HandleInput takes
 * the presses and moves the page on. Draw picks the background from the range the page number
 * falls in.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace GameStateManagement
{
    class EndStoryScreen : GameScreen
    {
        ContentManager content;
        SpriteBatch spriteBatch;

        /// <summary>
        /// buttonTimerSet, buttonGoodForPress and buttonPressTimer form a debounce. A press clears
        /// buttonGoodForPress, Update stamps the time once, and more than 0.25 s later the button
        /// is re-armed.
        /// </summary>
        bool buttonTimerSet = false;

        bool buttonGoodForPress = true;

        TimeSpan buttonPressTimer;

        bool buttonPressed = true;

        /// <summary>
        /// Zero-based index into storyLines. Draw maps pages 0-2 to storyImage[0], page 3 to
        /// storyImage[1] and pages 4-9 to storyImage[2].
        /// </summary>
        int pageNumber;
        TimeSpan screenTimer;
        /// <summary>
        /// Counts pages, not backgrounds: only the first three storyImage slots are loaded, while
        /// storyLines holds all ten captions.
        /// </summary>
        int numberOfImages = 10;
        bool timerSet = false;
        Texture2D[] storyImage;
        Texture2D[] storyLines;
        /// <summary>
        /// Set while A is held, so a held button counts as one press; it clears only when A is seen
        /// up.
        /// </summary>
        bool aButtonDown = false;

        float pauseAlpha;


        public EndStoryScreen()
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

            spriteBatch = ScreenManager.SpriteBatch;

            storyImage = new Texture2D[numberOfImages];
            storyImage[0] = content.Load<Texture2D>("backgrounds/es1");
            storyImage[1] = content.Load<Texture2D>("backgrounds/es2");
            storyImage[2] = content.Load<Texture2D>("backgrounds/es3");
            storyLines = new Texture2D[]
            {
                content.Load<Texture2D>("backgrounds/endStory1-1"),
                content.Load<Texture2D>("backgrounds/endStory1-2"),
                content.Load<Texture2D>("backgrounds/endStory1-3"),
                content.Load<Texture2D>("backgrounds/endStory2-1"),
                content.Load<Texture2D>("backgrounds/endStory3-1"),
                content.Load<Texture2D>("backgrounds/endStory3-2"),
                content.Load<Texture2D>("backgrounds/endStory3-3"),
                content.Load<Texture2D>("backgrounds/endStory3-4"),
                content.Load<Texture2D>("backgrounds/endStory3-5"),
                content.Load<Texture2D>("backgrounds/endStory3-6"),
            };
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Updates the end story screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            // Passing false for coveredByOtherScreen stops the base transition from taking this
            // screen off when something covers it. pauseAlpha darkens it instead, moving 1/32 per
            // update, so going from uncovered to fully covered takes 32 updates.
            base.Update(gameTime, otherScreenHasFocus, false);
            
            // Fade in or out depending on whether another screen covers this one

            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            // The timer is re-stamped on the first update after timerSet is cleared, so both
            // auto-advance and an A press restart the count for the new page.
            if (!timerSet)
            {
                timerSet = true;
                screenTimer = gameTime.TotalGameTime;
            }
            // The cast truncates, so the page turns only after six whole seconds: 5.9 s gives 5,
            // which is not above 5, while 6.0 s gives 6.
            if ((int)(gameTime.TotalGameTime.TotalSeconds - screenTimer.TotalSeconds) > 5)
            {
                screenTimer = gameTime.TotalGameTime;
                pageNumber++;
                timerSet = false;
            }

            //handles the initial timer to set a delay before we go back into the ready state
            //for another button press.
            if (!buttonGoodForPress && !buttonTimerSet)
            {
                buttonPressTimer = gameTime.TotalGameTime;
                buttonTimerSet = true;
            }
            if (gameTime.TotalGameTime.TotalSeconds - buttonPressTimer.TotalSeconds > .25)
            {
                buttonGoodForPress = true;
                buttonTimerSet = false;
            }

            // Checked after the timed advance so the screen leaves as soon as the page count
            // passes the last caption.
            if (numberOfImages <= pageNumber)
            {
                ExitScreen();
            }
        }


        /// <summary>
        /// Handles input for the end story screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");


            // Requires a controlling player, since reading Value on an empty nullable throws.
            int playerIndex = (int)ControllingPlayer.Value;


            

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Pressing A moves on to the next page
            if (gamePadState.IsButtonDown(Buttons.A) && !aButtonDown && buttonGoodForPress)
            {
                buttonGoodForPress = false;
                aButtonDown = true;
                
                pageNumber++;
                timerSet = false;
                // Same exit test as in Update, so a press on the last page closes the screen in
                // this frame.
                if (numberOfImages <= pageNumber)
                {
                    ExitScreen();
                }

                
            }
            else if (gamePadState.IsButtonUp(Buttons.A))
            {
                aButtonDown = false;
            }
        }


        /// <summary>
        /// Draws the current page of the end story.
        /// </summary>
         public override void Draw(GameTime gameTime)
         {
            spriteBatch.Begin();
            if (pageNumber < 3)
            {
                // An origin of (1, 1) places each texture one pixel up and left of its position.
                spriteBatch.Draw(storyImage[0], new Vector2(0.0f), null, Color.White, 0.0f, new Vector2(1f), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(storyLines[pageNumber], new Vector2(100, 150), null, Color.White, 0.0f, new Vector2(1), 1.0f, SpriteEffects.None, 0.0f);
            }
            else if (pageNumber < 4)
            {
                spriteBatch.Draw(storyImage[1], new Vector2(0.0f), null, Color.White, 0.0f, new Vector2(1f), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(storyLines[pageNumber], new Vector2(100, 150), null, Color.White, 0.0f, new Vector2(1), 1.0f, SpriteEffects.None, 0.0f);
            }
            else if (pageNumber < 10)
            {
                spriteBatch.Draw(storyImage[2], new Vector2(0.0f), null, Color.White, 0.0f, new Vector2(1f), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(storyLines[pageNumber], new Vector2(100, 150), null, Color.White, 0.0f, new Vector2(1), 1.0f, SpriteEffects.None, 0.0f);
            }
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: fully covered with no transition, TransitionAlpha 1 and pauseAlpha 1
                // give Lerp(0, 1, 0.5) = 0.5, a half fade to black.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

         }
            
    }
}
