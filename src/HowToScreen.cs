/*
 * Shows one full-screen image that fades with the screen's transitions and closes when cancel is
 * pressed. The image path is set by the constructor, so a subclass can reuse the same loading,
 * input and drawing with another picture. The content manager is made on the first load and
 * unloads the image when the screen goes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Shows the how-to-play image until cancel is pressed.
    /// </summary>
    class HowToScreen : GameScreen
    {
        ContentManager content;
        Texture2D image;
        string imageName;

        public HowToScreen()
            : this("Backgrounds/howTo")
        {
        }

        /// <summary>
        /// Protected, so only a subclass can choose another image path; the public constructor
        /// passes the how-to image.
        /// </summary>
        protected HowToScreen(string imageName)
        {
            this.imageName = imageName;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            image = content.Load<Texture2D>(imageName);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            // The image is stretched over the whole 1280x720 back buffer, whatever its own size.
            ScreenManager.SpriteBatch.Draw(image, new Rectangle(0, 0, 1280, 720), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }
    }
}
