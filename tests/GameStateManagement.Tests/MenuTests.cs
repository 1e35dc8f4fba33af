/*
 * Drives the menu screens through the shared GameFixture on the game's own thread. Each test
 * resets the screen stack, runs whole manager frames, then feeds single key or pad presses
 * straight to one screen's HandleInput. Results are checked through the top screen, through
 * private fields read by reflection, or through back-buffer pixels. The colour checks rely on the
 * placeholder button art being solid amber or slate at the probed points. The frames run between
 * presses let screens come and go before the next one is inspected.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Every class in the Game collection shares the one GameFixture, so xUnit runs them one after
    /// another. Each test must therefore Reset the screens and globals it relies on.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        // The placeholder buttons: selected ones are amber, unselected ones slate.
        static readonly Color Selected = new Color(230, 170, 40);
        static readonly Color Unselected = new Color(70, 70, 110);

        readonly GameFixture fx;

        public MenuTests(GameFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Input.Key marks the key down now and up in the previous frame, so each call counts as
        /// one fresh press. Two calls give two presses with no frame run between them.
        /// </summary>
        static void Press(GameScreen screen, Keys key)
        {
            screen.HandleInput(Input.Key(key));
        }

        [Fact]
        public void TheMainMenuDrawsTheSelectedButtonJoltingAndArrowsMoveTheSelection()
        {
            fx.Do(() =>
            {
                fx.Reset(new BackgroundScreen(), new MainMenuScreen());
                MainMenuScreen menu = fx.Top<MainMenuScreen>();
                // Forty frames of update and draw come before the first pixel check, which reads
                // whatever the last of them drew.
                fx.Frames(40);

                // Entries stand 250 + 74 * n from the top; the first is selected and drawn selected.
                Assert.Equal(Selected, fx.Pixel(640, 250));
                Assert.Equal(Unselected, fx.Pixel(640, 324));
                MenuEntry[] entries = Field.Get<System.Collections.Generic.List<MenuEntry>>(menu, "menuEntries").ToArray();
                // Only the selected entry has a nonzero xPositionOffset, which is the jolt the
                // test name refers to.
                Assert.NotEqual(0, Field.Get<int>(entries[0], "xPositionOffset"));
                Assert.Equal(0, Field.Get<int>(entries[1], "xPositionOffset"));

                Press(menu, Keys.Down);
                fx.Frames(2);
                Assert.Equal(Unselected, fx.Pixel(640, 250));
                Assert.Equal(Selected, fx.Pixel(640, 324));

                // Up from the first entry wraps round to the last; the pad's d-pad moves it too.
                Press(menu, Keys.Up);
                Press(menu, Keys.Up);
                Assert.Equal(3, Field.Get<int>(menu, "selectedEntry"));
                // DPadDown from entry 3 wraps forward to 0.
                menu.HandleInput(Input.Pad(Buttons.DPadDown));
                Assert.Equal(0, Field.Get<int>(menu, "selectedEntry"));
            });
        }

        [Fact]
        public void MainMenuEntriesStartTheGameContinueOpenOptionsAndExit()
        {
            fx.Do(() =>
            {
                fx.Reset(new BackgroundScreen(), new MainMenuScreen());
                MainMenuScreen menu = fx.Top<MainMenuScreen>();
                fx.Frames(40);

                // Options opens over the main menu; cancel goes back to it.
                Press(menu, Keys.Down);
                Press(menu, Keys.Down);
                Press(menu, Keys.Enter);
                OptionsMenuScreen options = fx.Top<OptionsMenuScreen>();
                fx.Frames(40);
                Press(options, Keys.Escape);
                fx.Frames(40);
                Assert.Same(menu, fx.Top<MainMenuScreen>());

                // Exit (or cancel) asks the game to end.
                Press(menu, Keys.Down);
                Press(menu, Keys.Enter);
                // The exit flag is read and then cleared by reflection so the shared game keeps
                // running for later tests.
                Assert.True(Field.Get<bool>(fx.Game, "_shouldExit"));
                Field.Set(fx.Game, "_shouldExit", false);

                // Continue with no usable save: level 0 is no save, so play starts at level 1.
                Global.theStorageDevice = new Microsoft.Xna.Framework.Storage.StorageDevice(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gsm-no-save"));
                // Two Ups from Exit (entry 3) reach entry 1, Continue.
                Press(menu, Keys.Up);
                Press(menu, Keys.Up);
                Press(menu, Keys.Enter);
                // Continue goes through a LoadingScreen first. Sixty frames later the gameplay
                // screen is the only screen left, so the background and main menu are gone as
                // well.
                Assert.IsType<LoadingScreen>(fx.Manager.GetScreens().Last());
                fx.Frames(60);
                GameplayScreen game = Assert.IsType<GameplayScreen>(Assert.Single(fx.Manager.GetScreens()));
                Assert.False(Field.Get<bool>(game, "justStarted"));
                Assert.Equal(1, Global.currentLevel);
            });
        }

        [Fact]
        public void OptionsStepTheMusicVolumeFlipSoundEffectsAndOpenTheirScreens()
        {
            fx.Do(() =>
            {
                fx.Reset(new BackgroundScreen(), new OptionsMenuScreen());
                OptionsMenuScreen options = fx.Top<OptionsMenuScreen>();
                fx.Frames(40);

                // Music: 0.6 steps to 0.8 and 1.0, then past 1.0 back to 0; the donuts follow.
                Press(options, Keys.Enter);
                Assert.Equal(0.8f, Global.musicVolume, 3);
                Assert.Equal(0.8f, fx.Manager.menuMusicInstance.Volume, 3);
                Assert.Equal(4, Field.Get<int>(options, "volumeLevel"));
                fx.Frames(1);
                // The point at (870, 320) must differ from a corner pixel, showing the volume
                // donuts are drawn there.
                Assert.NotEqual(fx.Pixel(50, 50), fx.Pixel(870, 320));
                Press(options, Keys.Enter);
                Press(options, Keys.Enter);
                Assert.Equal(0f, Global.musicVolume);
                Assert.Equal(0, Field.Get<int>(options, "volumeLevel"));

                // Sound effects: the icon at (900, 335) shows the selected texture while on.
                Press(options, Keys.Down);
                fx.Frames(1);
                Assert.Equal(Selected, fx.Pixel(1000, 360));
                // Space acts on the entry as Enter does, flipping soundEffectOn from Reset's true
                // to false, after which the icon shows the unselected texture.
                Press(options, Keys.Space);
                fx.Frames(1);
                Assert.False(Global.soundEffectOn);
                Assert.Equal(Unselected, fx.Pixel(1000, 360));

                // How To and Other Games each open their image, which cancel leaves.
                Press(options, Keys.Down);
                Press(options, Keys.Enter);
                HowToScreen howTo = fx.Top<HowToScreen>();
                fx.Frames(40);
                Press(howTo, Keys.Escape);
                fx.Frames(40);
                // Other Games is left with the pad's B button rather than Escape, so both ways of
                // cancelling are exercised.
                Press(options, Keys.Down);
                Press(options, Keys.Enter);
                fx.Top<OtherGamesScreen>().HandleInput(Input.Pad(Buttons.B));
                fx.Frames(40);

                // Back leaves the options.
                Press(options, Keys.Down);
                Press(options, Keys.Enter);
                fx.Frames(40);
                Assert.IsType<BackgroundScreen>(Assert.Single(fx.Manager.GetScreens()));
            });
        }

        [Fact]
        public void PauseResumesHelpsAndQuitsToTheMainMenuAfterConfirming()
        {
            fx.Do(() =>
            {
                // The game starts with no background or menu under it, so the final assertion
                // shows that quitting builds those screens anew.
                fx.Reset(new GameplayScreen(false));
                GameplayScreen game = fx.Top<GameplayScreen>();
                fx.Frames(100);

                // Escape pauses over the game; cancel resumes.
                Press(game, Keys.Escape);
                PauseMenuScreen pause = fx.Top<PauseMenuScreen>();
                fx.Frames(40);
                // While the pause popup covers the game, pauseAlpha rises above zero.
                Assert.True(Field.Get<float>(game, "pauseAlpha") > 0);
                Press(pause, Keys.Escape);
                fx.Frames(40);
                Assert.Same(game, fx.Top<GameplayScreen>());

                // Pad Start pauses too; Controls/Help opens the how-to screen.
                game.HandleInput(Input.Pad(Buttons.Start));
                pause = fx.Top<PauseMenuScreen>();
                fx.Frames(40);
                Press(pause, Keys.Down);
                Press(pause, Keys.Enter);
                HowToScreen help = fx.Top<HowToScreen>();
                fx.Frames(40);
                Press(help, Keys.Escape);
                fx.Frames(40);

                // Quit asks first: cancel keeps the game, accept goes back to the menus.
                Press(pause, Keys.Down);
                Press(pause, Keys.Enter);
                // Quit opens a MessageBoxScreen over the pause menu instead of quitting at once.
                // Escape cancels it and leaves the pause menu on top with Quit still selected, so
                // the next Enter asks again.
                MessageBoxScreen box = fx.Top<MessageBoxScreen>();
                fx.Frames(20);
                Press(box, Keys.Escape);
                fx.Frames(20);
                Assert.Same(pause, fx.Top<PauseMenuScreen>());
                Press(pause, Keys.Enter);
                box = fx.Top<MessageBoxScreen>();
                fx.Frames(20);
                // Accepting the box ends the game screen. After ninety frames the stack holds only
                // the background and the main menu, in that order.
                Press(box, Keys.Enter);
                fx.Frames(90);
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                             fx.Manager.GetScreens().Select(s => s.GetType()));
            });
        }
    }
}
