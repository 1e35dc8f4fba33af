/*
 * Holds an ordered list of entries and the index of the selected one; subclasses fill the list in
 * their constructors. Each frame Update runs the transition and tells every entry whether it is
 * highlighted, HandleInput moves or acts on the selection, and Draw lays the entries out before
 * drawing them and the title. Highlighting also needs IsActive, so a covered or unfocused menu
 * shows no selected entry.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// A titled column of button entries: up and down move the selection, select raises the
    /// selected entry's event and cancel leaves the menu.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Wraps at both ends: with four entries, up from 0 gives 3 and down from 3 gives 0.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // With no controlling player any player may choose; playerIndex says who did.
            PlayerIndex playerIndex;

            // Select is checked first, so a frame with both select and cancel pressed only
            // selects.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                OnSelectEntry(selectedEntry, playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Lets a menu entry's Selected event cancel the menu.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Centres the entries in a column that slides in from the left while transitioning.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Squaring the position eases the slide: halfway, at 0.5, the offset is 0.25, so
            // entries sit 64 pixels left while coming on or 128 right while going off.
            float transitionOffset = (float)System.Math.Pow(TransitionPosition, 2);
            float y = 250;

            foreach (MenuEntry menuEntry in menuEntries)
            {
                // The entry's measured width is scaled by 0.8 here, and half of that is taken from
                // 640 to centre it.
                float x = 640 - menuEntry.GetWidth(this) * 0.8f / 2;
                if (ScreenState == ScreenState.TransitionOn)
                    x -= transitionOffset * 256;
                else
                    x += transitionOffset * 512;

                menuEntry.Position = new Vector2(x, y);
                // Each entry starts 10 pixels below the scaled height of the one above it, from y
                // 250.
                y += menuEntry.GetHeight(this) * 0.8f + 10;
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Update(this, IsActive && i == selectedEntry, gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Positions are recomputed on every draw from the current transition, so Update never
            // stores them.
            UpdateMenuEntryLocations();

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Draw(this, IsActive && i == selectedEntry, gameTime);

            float transitionOffset = (float)System.Math.Pow(TransitionPosition, 2);
            // With the same squared offset the title sits at y 120 when fully on and rises to y 20
            // when fully off.
            Vector2 titlePosition = new Vector2(640, 120 - transitionOffset * 100);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            spriteBatch.DrawString(font, menuTitle, titlePosition, Color.White * TransitionAlpha, 0,
                                   titleOrigin, 1.25f, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
