using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    /// <summary>
    /// The game: a 1280x720 window whose screens the ScreenManager runs, starting on the menu
    /// background with the main menu.
    /// </summary>
    class GameStateManagementGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public GameStateManagementGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            Components.Add(new GameComponent1(this));

            // The save device; GameplayScreen saves to it and Global.DoLoadGame reads from it.
            IAsyncResult result = StorageDevice.BeginShowSelector(null, null);
            Global.theStorageDevice = StorageDevice.EndShowSelector(result);

            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The screen manager draws the screens.
            base.Draw(gameTime);
        }
    }

    static class Program
    {
        static void Main()
        {
            using (GameStateManagementGame game = new GameStateManagementGame())
            {
                game.Run();
            }
        }
    }
}
