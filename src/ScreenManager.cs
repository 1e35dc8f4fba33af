using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Holds the stack of screens, updates the top one that has the focus with the input, draws
    /// every screen that is not hidden, and holds what the menus share: the sprite batch, the font,
    /// the button images and the menu music.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Button images; each name is the asset Buttons/NAME, and Buttons/NAMESelected when selected.
        /// SFXSTATUS is the sound-effects on/off icon the options screen draws.
        /// </summary>
        public enum buttonsTextures { NEWGAME, CONTINUE, OPTIONS, EXIT, MUSIC, SFX, HOWTO, OTHER, BACK, SFXSTATUS = 13 };

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        InputState input = new InputState();
        Texture2D blankTexture;
        bool isInitialized;

        public SpriteBatch SpriteBatch { get; private set; }
        public SpriteFont Font { get; private set; }

        /// <summary>
        /// A button image; menu entries take their size from it.
        /// </summary>
        public Texture2D Texture { get; private set; }

        public Texture2D[] selButtonTextures;
        public Texture2D[] unSelButtonTextures;
        public Texture2D donut;
        public SoundEffectInstance menuMusicInstance;

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }

        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = content.Load<SpriteFont>("gamefont");
            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new[] { Color.White });

            selButtonTextures = new Texture2D[(int)buttonsTextures.SFXSTATUS + 1];
            unSelButtonTextures = new Texture2D[(int)buttonsTextures.SFXSTATUS + 1];
            foreach (buttonsTextures button in System.Enum.GetValues(typeof(buttonsTextures)))
            {
                selButtonTextures[(int)button] = content.Load<Texture2D>("Buttons/" + button + "Selected");
                unSelButtonTextures[(int)button] = content.Load<Texture2D>("Buttons/" + button);
            }
            Texture = unSelButtonTextures[(int)buttonsTextures.NEWGAME];
            donut = content.Load<Texture2D>("Buttons/donut");

            menuMusicInstance = content.Load<SoundEffect>("Sounds/menuMusic").CreateInstance();
            menuMusicInstance.IsLooped = true;
            menuMusicInstance.Volume = Global.musicVolume;

            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
                screen.UnloadContent();
        }

        public Texture2D GetSelectedTexture(buttonsTextures button)
        {
            return selButtonTextures[(int)button];
        }

        public Texture2D GetUnselectedTexture(buttonsTextures button)
        {
            return unSelButtonTextures[(int)button];
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            // Screens may add or remove screens while they update, so work on a copy.
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // The first active screen takes the input and the focus.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);
                        otherScreenHasFocus = true;
                    }

                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens.ToArray())
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;
                screen.Draw(gameTime);
            }
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isInitialized)
                screen.LoadContent();

            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen at once; ExitScreen lets it transition off first.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
                screen.UnloadContent();

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Draws a black rectangle over the whole screen at the given opacity.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            SpriteBatch.Begin();
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.Black * alpha);
            SpriteBatch.End();
        }
    }
}
