/*
 * Builds the options menu with music, sound effects, how-to, other-games and back entries, and
 * draws the current audio settings over it. Selecting music steps the shared Global.musicVolume
 * and applies it to the menu music instance. Selecting sound effects flips Global.soundEffectOn,
 * and the how-to and other-games entries push new screens. Draw reads volumeLevel and
 * Global.soundEffectOn each frame, so the indicators follow the handlers without further wiring.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        MenuEntry musicVolumeMenuEntry;
        MenuEntry sfxVolumeMenuEntry;
        MenuEntry howToMenuEntry;
        MenuEntry otherGamesEntry;

        int sfxLevel;
        /// <summary>
        /// Number of donut icons Draw shows: the music volume times five, truncated. The
        /// constructor and musicVolumeMenuEntrySelected keep it in step with Global.musicVolume.
        /// </summary>
        int volumeLevel;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen() : base("Options")
        {
            // Create our menu entries.
            musicVolumeMenuEntry = new MenuEntry(string.Empty,ScreenManager.buttonsTextures.MUSIC);
                        sfxVolumeMenuEntry = new MenuEntry(string.Empty, ScreenManager.buttonsTextures.SFX);
                        otherGamesEntry = new MenuEntry(string.Empty, ScreenManager.buttonsTextures.OTHER);

            howToMenuEntry = new MenuEntry(string.Empty, ScreenManager.buttonsTextures.HOWTO);
            sfxLevel = (int)(Global.sfxVolume*5);
            volumeLevel = (int)(Global.musicVolume*5);
            

            SetMenuEntryImagePosition();
            MenuEntry backMenuEntry = new MenuEntry("Back",ScreenManager.buttonsTextures.BACK);

            // Hook up menu event handlers.
            
            musicVolumeMenuEntry.Selected += musicVolumeMenuEntrySelected;
            sfxVolumeMenuEntry.Selected += sfxVolumeMenuEntrySelected;
            howToMenuEntry.Selected += howToMenuEntrySelected;
            otherGamesEntry.Selected += otherGamesMenuEntrySelected;
            // Back reuses the menu's cancel handler, so choosing it closes the screen the same way
            // as cancelling.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(musicVolumeMenuEntry);
            MenuEntries.Add(sfxVolumeMenuEntry);
            MenuEntries.Add(howToMenuEntry);
            MenuEntries.Add(otherGamesEntry);
            // The Add order sets the entries' order in MenuEntries, with Back last.
            MenuEntries.Add(backMenuEntry);

         

           
        }


        void SetMenuEntryImagePosition()
        {
          
        }

       
        void musicVolumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Each selection raises the volume by 0.2 and wraps anything past 1.0 back to 0,
            // cycling through six nominal steps from silent to full.
            Global.musicVolume +=.2f;

            if(1.0f < Global.musicVolume)
            {
                Global.musicVolume = 0f;
            }
            volumeLevel = (int)(Global.musicVolume * 5);

            // Applied straight to the menu music instance so the change takes effect on it at
            // once.
            ScreenManager.menuMusicInstance.Volume = Global.musicVolume;

            
        }

        void sfxVolumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            
            
            sfxLevel = (int)(Global.sfxVolume * 5);
            Global.soundEffectOn = !Global.soundEffectOn;
            
        }
        void otherGamesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The player who made the selection becomes the new screen's controlling player.
            ScreenManager.AddScreen(new OtherGamesScreen(), e.PlayerIndex);
        }

        void howToMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HowToScreen(), e.PlayerIndex);
        }


        public override void Draw(GameTime gameTime)
        {


            // Drawn after the menu so the indicators sit on top; this batch begins only after
            // base.Draw returns.
            base.Draw(gameTime);
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // Texture slot 13 at (900, 335) shows sound effects as on or off by choosing between
            // the selected and unselected button sets.
            if (Global.soundEffectOn)
            {
                spriteBatch.Draw(ScreenManager.selButtonTextures[13], new Rectangle(900, 335, ScreenManager.selButtonTextures[13].Width, ScreenManager.selButtonTextures[13].Height), Color.White);
            }
            else
            {
                spriteBatch.Draw(ScreenManager.unSelButtonTextures[13], new Rectangle(900, 335, ScreenManager.unSelButtonTextures[13].Width, ScreenManager.unSelButtonTextures[13].Height), Color.White);
            }
            // Donuts step 50 pixels right from x 700. A volume of 0.4 gives volumeLevel 2 and
            // donuts at 700 and 750.
            for (int i = 0; i < volumeLevel; i++)
            {
                spriteBatch.Draw(ScreenManager.donut, new Rectangle(50*i+700, 300, ScreenManager.donut.Width, ScreenManager.donut.Height), Color.White);
            }
            spriteBatch.End();
        }


      
    }
}
