using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Runs the real game, under Xvfb, on a thread of its own: its OpenGL context belongs to that
    /// thread, so every test posts its work there with Do. The clock advances by a 60th of a
    /// second for each frame a test runs.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        TimeSpan clock = TimeSpan.FromSeconds(100);

        internal GameStateManagementGame Game;
        internal ScreenManager Manager;
        internal Type[] StartScreens;

        public GameFixture()
        {
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            Do(() =>
            {
                Game = new GameStateManagementGame();
                Manager = Game.Components.OfType<ScreenManager>().Single();
                Game.RunOneFrame();
                StartScreens = Manager.GetScreens().Select(s => s.GetType()).ToArray();
            });
        }

        public void Do(Action action)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            failure?.Throw();
        }

        internal GameTime Tick(double seconds = 1 / 60.0)
        {
            clock += TimeSpan.FromSeconds(seconds);
            return new GameTime(clock, TimeSpan.FromSeconds(seconds));
        }

        internal TimeSpan Now
        {
            get { return clock; }
        }

        /// <summary>
        /// Runs frames of one screen as the manager runs the top one, with the given input held,
        /// until the screen removes itself.
        /// </summary>
        internal void Play(GameScreen screen, InputState input, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                GameTime time = Tick();
                screen.Update(time, false, false);
                if (!Manager.GetScreens().Contains(screen))
                    return;
                screen.HandleInput(input);
                screen.Draw(time);
            }
        }

        /// <summary>
        /// Starts a new game on the given level and lets the hero fall onto the ground.
        /// </summary>
        internal GameplayScreen StartLevel(int level)
        {
            GameplayScreen game = new GameplayScreen(false);
            Reset();
            Global.currentLevel = level;
            Manager.AddScreen(game, PlayerIndex.One);
            Play(game, Input.None, 90);
            return game;
        }

        /// <summary>
        /// Runs whole frames of the screen manager: update, then draw.
        /// </summary>
        internal void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameTime time = Tick();
                Manager.Update(time);
                Manager.Draw(time);
            }
        }

        /// <summary>
        /// Takes every screen away and sets the globals back to a fresh start, trial mode on.
        /// </summary>
        internal void Reset(params GameScreen[] screens)
        {
            foreach (GameScreen screen in Manager.GetScreens())
                Manager.RemoveScreen(screen);
            Global.attributes.Clear();
            Global.currentLevel = 0;
            Global.amountOfMoney = 0;
            Global.usingKeyBoard = true;
            Global.soundEffectOn = true;
            Global.musicVolume = 0.6f;
            Global.purchaseScreenVisited = false;
            Global.transitioningToPurchaseScreen = false;
            Guide.IsTrialMode = true;
            foreach (GameScreen screen in screens)
                Manager.AddScreen(screen, PlayerIndex.One);
        }

        /// <summary>
        /// The colour the last frame drew at a point of the back buffer.
        /// </summary>
        internal Color Pixel(int x, int y)
        {
            Color[] pixel = new Color[1];
            Game.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        internal T Top<T>() where T : GameScreen
        {
            return Assert.IsType<T>(Manager.GetScreens().Last());
        }

        public void Dispose()
        {
            Do(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// Input as InputState holds it: what is down now and what was down the frame before.
    /// </summary>
    static class Input
    {
        internal static readonly InputState None = new InputState();

        internal static InputState Keys(Keys[] now, Keys[] before = null)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(now);
            input.LastKeyboardStates[0] = new KeyboardState(before ?? new Keys[0]);
            return input;
        }

        internal static InputState Key(Keys key)
        {
            return Keys(new[] { key });
        }

        internal static InputState Pad(params Buttons[] now)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, now);
            return input;
        }

        internal static InputState PadMoved(Vector2 leftStick)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[0] = new GamePadState(leftStick, Vector2.Zero, 0f, 0f, new Buttons[0]);
            return input;
        }
    }

    /// <summary>
    /// Reads and writes the screens' private fields, which hold the state a job changes.
    /// </summary>
    static class Field
    {
        internal static T Get<T>(object target, string name)
        {
            return (T)Find(target, name).GetValue(target);
        }

        internal static void Set(object target, string name, object value)
        {
            Find(target, name).SetValue(target, value);
        }

        static FieldInfo Find(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
