/*
 * Draws one image-based menu option and animates it by selection. Update eases selectionFade
 * toward 1 or 0. Draw, called each frame with the same selection flag, shakes the selected button
 * sideways by stepping through offsetArray, then draws its selected or unselected texture from the
 * ScreenManager. OnSelectEntry raises Selected, and the size methods report the ScreenManager's
 * shared texture.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    class MenuEntry
    {
        /// <summary>
        /// Number of entries in offsetArray. Draw advances the index only while it is below
        /// MAXOFFSET - 1, so the highest index used is 15, the last element.
        /// </summary>
        private const int MAXOFFSET = 16;
        /// <summary>
        /// Seconds the selected entry rests at the final offset before the shake starts again.
        /// </summary>
        float secondsBetweenAnimation = 2f;
        /// <summary>
        /// Horizontal pixel offsets for a shake that dies down and ends on 0. One element is used
        /// per Draw call, so at 60 draws per second the 15 steps take about a quarter second.
        /// </summary>
        float[] offsetArray = { 0f, -20f, 20f, -10f, 10, -5f, 5f, -2.5f, 2.5f, -1.25f, 1.25f, -.5f, .5f, -0.25f, 0.25f, 0f };

        string text;
        /// <summary>
        /// Key passed to GetSelectedTexture or GetUnselectedTexture to choose this entry's button
        /// image.
        /// </summary>
        ScreenManager.buttonsTextures imagePosition;
        float selectionFade;
        Vector2 position;
        int xPositionOffset;
        /// <summary>
        /// Total game time of the last shake step, used to time the rest before the next shake.
        /// </summary>
        TimeSpan finalUpdate;


        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public ScreenManager.buttonsTextures ImagePosition
        {
            set { imagePosition = value; }
            get { return imagePosition; }
        }
    
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public event EventHandler<PlayerIndexEventArgs> Selected;
        /// <summary>
        /// Raises Selected with the choosing player's index; nothing happens when no handler is
        /// attached.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuEntry(string text, ScreenManager.buttonsTextures whichTexture)
        {
            imagePosition = whichTexture;
            this.text = text;
        }
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {
           
            // The fade moves 4 units per second, so a full change takes 0.25 s. At 60 fps each
            // call moves it about 0.067, clamped to the range 0 to 1.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
        }
        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            //for animating the menu options
            if (isSelected == true) 
            {

                // Each Draw while selected advances one step and stamps the time. Once the index
                // reaches 15 the stamp stops moving.
                if (xPositionOffset < (MAXOFFSET -1))
                {
                    xPositionOffset++;
                    finalUpdate = gameTime.TotalGameTime;
                }
                // More than 2 s after the last step, the index goes back to 0, so the next Draw
                // starts the shake again.
                if (secondsBetweenAnimation < gameTime.TotalGameTime.TotalSeconds - finalUpdate.TotalSeconds)
                {
                    xPositionOffset = 0;
                }
                
            }
            else
            {
                // A deselected entry always draws at its base X with no shake.
                xPositionOffset = 0;
            }
            
            
            Color color = Color.White;

            double time = gameTime.TotalGameTime.TotalSeconds;

            float pulsate = (float)Math.Sin(time * 6) + 1;

            float scale = 1 + pulsate * 0.05f * selectionFade;

            //Grab TransitionAlpha from screen for the fade transition
            color *= screen.TransitionAlpha;

            ScreenManager sm = screen.ScreenManager;
            SpriteBatch spriteBatch = sm.SpriteBatch;
            SpriteFont font = sm.Font;

            // The origin lifts the texture by half the font's line spacing relative to Position.Y.
            // Both textures are drawn at 80 percent size.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            if (isSelected)
            {
                spriteBatch.Draw(sm.GetSelectedTexture(imagePosition), new Vector2(Position.X+offsetArray[xPositionOffset], Position.Y), null, color, 0,
                    origin, 0.8f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(sm.GetUnselectedTexture(imagePosition), new Vector2(Position.X + offsetArray[xPositionOffset], Position.Y), null, color, 0,
                    origin, 0.8f, SpriteEffects.None, 0);
            }
        }
    
        /// <summary>
        /// Returns the unscaled height of the ScreenManager's shared Texture. It is the same for
        /// every entry, not the size of this entry's own button.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Texture.Height;
        }

        public virtual int GetWidth(MenuScreen screen)
        {
            return screen.ScreenManager.Texture.Width;
        }
    }
}
