using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using AdvancedScrollingA2DBackground;

namespace GameStateManagement
{
    /// <summary>
    /// The menu background, under every menu; the menu music plays while it is loaded.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        ContentManager content;
        Sprite background;

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            background = new Sprite();
            background.LoadContent(content, "menuBackground", "Backgrounds/");

            ScreenManager.menuMusicInstance.Play();
        }

        public override void UnloadContent()
        {
            ScreenManager.menuMusicInstance.Stop();
            content.Unload();
        }

        /// <summary>
        /// Passes false for coveredByOtherScreen, so the background stays while menus cover it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            background.Draw(ScreenManager.SpriteBatch);
            ScreenManager.SpriteBatch.End();
        }
    }
}
