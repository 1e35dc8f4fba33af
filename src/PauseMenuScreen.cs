#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace GameStateManagement
{
	/// <summary>
	/// The pause menu comes up over the top of the game,
	/// giving the player options to resume or quit.
	/// </summary>
	class PauseMenuScreen : MenuScreen
	{
		
		
		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		public PauseMenuScreen()
			: base("Paused")
		{
			// Create our menu entries.
			MenuEntry resumeGameMenuEntry =
				new MenuEntry("Resume Game", ScreenManager.buttonsTextures.BACK);
			// The menu shows entries in the order of the Add calls below: resume, help, quit.
			MenuEntry howToMenuEntry =
				new MenuEntry("Controls/Help", ScreenManager.buttonsTextures.HOWTO);
			MenuEntry quitGameMenuEntry =
				new MenuEntry("Quit Game", ScreenManager.buttonsTextures.EXIT);
			
			// Hook up menu event handlers.
			resumeGameMenuEntry.Selected += OnCancel;
			howToMenuEntry.Selected += howToMenuEntrySelected;
			quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
		
			// Add entries to the menu.
			MenuEntries.Add(resumeGameMenuEntry);
			MenuEntries.Add(howToMenuEntry);
			MenuEntries.Add(quitGameMenuEntry);
			
		}


		#endregion


		#region Handle Input


		/// <summary>
		/// Event handler for when the Quit Game menu entry is selected.
		/// </summary>
		void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(false);
			
			// Nothing quits until the message box raises Accepted.
			confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
			
			ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
			}

		void howToMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// Help opens for the player who made the selection, while the quit box uses
			// ControllingPlayer.
			ScreenManager.AddScreen(new HowToScreen(), e.PlayerIndex);
		}


		/// <summary>
		/// Event handler for when the user selects ok on the "are you sure
		/// you want to quit" message box. This uses the loading screen to
		/// transition from the game back to the main menu screen.
		/// </summary>
		void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
		{
			LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
															new MainMenuScreen());
		}


		#endregion
	}
}
