/*
 * Builds the main menu's four entries, each with a label and a button texture, and wires their
 * Selected events to handlers. New Game and Continue both go through a slow loading screen that
 * first makes every current screen leave; they differ only in the flag passed to GameplayScreen.
 * Options is pushed on top of the menu instead, and Exit and cancel close the game.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// The first menu: new game, continue a saved game, options and exit.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry newGameMenuEntry = new MenuEntry("New Game", ScreenManager.buttonsTextures.NEWGAME);
            MenuEntry continueMenuEntry = new MenuEntry("Continue", ScreenManager.buttonsTextures.CONTINUE);
            MenuEntry optionsMenuEntry = new MenuEntry("Options", ScreenManager.buttonsTextures.OPTIONS);
            MenuEntry exitMenuEntry = new MenuEntry("Exit", ScreenManager.buttonsTextures.EXIT);

            newGameMenuEntry.Selected += NewGameMenuEntrySelected;
            continueMenuEntry.Selected += ContinueMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit uses MenuScreen's event-shaped OnCancel, which calls the override below.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(newGameMenuEntry);
            MenuEntries.Add(continueMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        void NewGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(false));
        }

        void ContinueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(true));
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Added without a loading screen, so the main menu and the background stay underneath
            // it.
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Cancelling the main menu, or choosing Exit, ends the program.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Game.Exit();
        }
    }
}
