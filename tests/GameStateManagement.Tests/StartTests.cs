/*
 * xUnit tests that drive the running game through a shared fixture: one checks the starting screen
 * stack and back-buffer size, the other resets to the menu, presses Enter and inspects the loaded
 * level.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Joins the "Game" collection, so these tests do not run in parallel with other tests in it.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fx;

        public StartTests(GameFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void TheGameOpensOnTheMainMenuOverTheMenuBackground()
        {
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, fx.StartScreens);
            fx.Do(() =>
            {
                Assert.Equal(1280, fx.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, fx.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            });
        }

        [Fact]
        public void NewGameLoadsLevelOneWithItsPlatformsAndObjects()
        {
            fx.Do(() =>
            {
                fx.Reset(new BackgroundScreen(), new MainMenuScreen());
                MainMenuScreen menu = fx.Top<MainMenuScreen>();
                // Frames are advanced before and after the Enter key so the loaded level has left
                // only the gameplay screen by the time it is asserted.
                fx.Frames(40);

                menu.HandleInput(Input.Key(Microsoft.Xna.Framework.Input.Keys.Enter));
                fx.Frames(60);

                GameplayScreen game = Assert.IsType<GameplayScreen>(Assert.Single(fx.Manager.GetScreens()));
                Assert.Equal(1, Global.currentLevel);
                // Fields are read by name, so renaming them in GameplayScreen breaks these tests.
                Platforms platforms = Field.Get<Platforms>(game, "platformContainer");
                Assert.True(platforms.currentPlatform > 0);
                GameObject enemies1 = Field.Get<GameObject>(game, "enemies1");
                Assert.Contains(enemies1.objects, o => o.stillAlive);
                GameObject money = Field.Get<GameObject>(game, "money");
                Assert.Contains(money.objects, o => o.stillAlive);
            });
        }
    }
}
