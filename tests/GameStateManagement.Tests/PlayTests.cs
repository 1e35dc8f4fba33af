/*
 * Drives level screens frame by frame through the shared GameFixture and checks that play behaves
 * as expected: running, skidding, jumping, platforms, shoe throwing, pick-ups, damage, death,
 * checkpoints, finishing a level and moving scenery. Each test runs inside fx.Do and starts a
 * level with fx.StartLevel. It feeds input with fx.Play for a given number of frames, then reads
 * or overwrites the screen's private fields with Field.Get and Field.Set. Money, the checkpoint,
 * the level number and the storage device live in Global and outlive a screen, so each test sets
 * what it asserts on.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Shares one GameFixture with the other classes in the Game collection; xUnit runs the tests
    /// of one collection one at a time, so the Global state they change does not interleave.
    /// </summary>
    [Collection("Game")]
    public class PlayTests
    {
        /// <summary>
        /// Supplied by xUnit from the collection fixture; it owns the running game, the screen
        /// manager and the clock that tests read as fx.Now.
        /// </summary>
        readonly GameFixture fx;

        public PlayTests(GameFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Plays 90 frames with Space held for the first framesHeld of them and returns the
        /// smallest Y the hero reached, which is the top of the jump because Y grows downward. It
        /// starts from the current Y, so a hero who never leaves the ground returns his standing Y,
        /// such as 600 on level 1's floor. Ninety frames are long enough for the jumps in these
        /// tests to land again.
        /// </summary>
        float PeakOfJump(GameplayScreen game, int framesHeld)
        {
            Player hero = Field.Get<Player>(game, "thePlayer");
            float peak = hero.playerPosition.Y;
            for (int i = 0; i < 90; i++)
            {
                // Each call advances one frame; Space is down only while i < framesHeld, so
                // framesHeld 3 releases it on the fourth frame.
                fx.Play(game, i < framesHeld ? Input.Key(Keys.Space) : Input.None, 1);
                peak = Math.Min(peak, hero.playerPosition.Y);
            }
            return peak;
        }

        [Fact]
        public void TheHeroRunsSkidsJumpsHighAndLowLandsOnPlatformsAndFallsToDeath()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                Player hero = Field.Get<Player>(game, "thePlayer");
                // Level 1 starts the hero standing at Y 600, the floor the jump checks below
                // expect him to return to.
                Assert.Equal(600, hero.playerPosition.Y);

                // Walking is capped at 70% of the top speed; Shift lifts the cap.
                fx.Play(game, Input.Key(Keys.Right), 60);
                // Sixty frames of Right reach the walking cap exactly: 475 * 0.7 = 332.5.
                Assert.Equal(475 * 0.7f, Field.Get<float>(game, "scrollingBackgroundSpeed"));
                fx.Play(game, Input.Keys(new[] { Keys.Right, Keys.LeftShift }), 10);
                Assert.True(Field.Get<float>(game, "scrollingBackgroundSpeed") > 475 * 0.7f);

                // Turning round on the ground brakes and skids.
                float speed = Field.Get<float>(game, "scrollingBackgroundSpeed");
                fx.Play(game, Input.Keys(new[] { Keys.Left, Keys.LeftShift }), 1);
                // One frame of reverse input takes exactly 15 off the speed instead of flipping
                // its sign, and it sets skidding.
                Assert.Equal(speed - 15, Field.Get<float>(game, "scrollingBackgroundSpeed"));
                Assert.True(Field.Get<bool>(game, "skidding"));
                fx.Play(game, Input.None, 60);

                // Held, Space jumps higher than when let go early; both come back to the ground.
                float high = PeakOfJump(game, 40);
                // The high jump must be over within its 90 frames, or the low jump would start in
                // the air.
                Assert.Equal(600, hero.playerPosition.Y);
                float low = PeakOfJump(game, 3);
                // A smaller Y is higher: 40 held frames must peak above 3, and even the short jump
                // must leave the floor (low < 600). Both peaks go into the failure message.
                Assert.True(high < low && low < 600, high + " " + low);

                // A raised platform (the first after the four ground pieces) under the hero: he
                // lands on its top.
                Platforms platforms = Field.Get<Platforms>(game, "platformContainer");
                // The shift is built from item 4's X and the hero's X less 100; the check below
                // expects it to leave the raised platform under him.
                platforms.SetPlatformPositon(new Vector2(platforms.items[4].position.X - (hero.playerPosition.X - 100), 0));
                PeakOfJump(game, 40);
                // After a full jump he stands on the platform top at Y 450 instead of the floor at
                // 600.
                Assert.Equal(450, hero.playerPosition.Y);

                // The pad: the stick runs and A jumps.
                Global.usingKeyBoard = false;
                fx.Play(game, Input.PadMoved(new Vector2(1, 0)), 5);
                Assert.True(Field.Get<float>(game, "scrollingBackgroundSpeed") > 0);
                fx.Play(game, Input.None, 30);
                fx.Play(game, Input.Pad(Buttons.A), 1);
                // One frame of A is enough to start a jump, so jumpFinished is already false.
                Assert.False(Field.Get<bool>(game, "jumpFinished"));
                fx.Play(game, Input.None, 90);

                // A gap under him: he falls, and below Y 1000 he dies.
                platforms.SetPlatformPositon(new Vector2(platforms.items[0].position.X + 31000 - hero.playerPosition.X, 0));
                fx.Play(game, Input.None, 60);
                // Sixty frames of falling are enough to pass Y 1000 and set startDieing.
                Assert.True(Field.Get<bool>(game, "startDieing"));
            });
        }

        [Fact]
        public void ShoesAreThrownThreeASecondBurstEnemiesAndEnemiesThrowFood()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                GameObject shoes = Field.Get<GameObject>(game, "shoes");
                GameObject enemies1 = Field.Get<GameObject>(game, "enemies1");
                // Puts the first type-1 enemy on the floor line at X 800, where the first shoe
                // must reach it.
                enemies1.objects[0].position = new Vector2(800, 600);

                // Four presses inside one second: three shoes, the fourth press is refused.
                Field.Set(game, "throwCoolDownTimer", fx.Now);
                // Presses come on frames 0, 16, 32 and 48 of the window. Each is one frame of
                // LeftAlt followed by 15 idle frames, so every press is a new one.
                for (int press = 0; press < 4; press++)
                {
                    fx.Play(game, Input.Key(Keys.LeftAlt), 1);
                    fx.Play(game, Input.None, 15);
                }
                // The fourth press was refused, so numberOfObjects stays at 3.
                Assert.Equal(3, Field.Get<int>(shoes, "numberOfObjects"));

                // The first shoe burst the enemy and was spent; the others are spent past range.
                Assert.True(enemies1.objects[0].exploding);
                // A further 120 idle frames finish the burst and carry the remaining shoes past
                // their range.
                fx.Play(game, Input.None, 120);
                Assert.False(enemies1.objects[0].stillAlive);
                Assert.DoesNotContain(shoes.objects, s => s.stillAlive);

                // Enemies 1, 3, 4 and 5 throw their food as their animation ends.
                foreach (string name in new[] { "enemies1", "enemies3", "enemies4", "enemies5" })
                    Field.Get<GameObject>(game, name).objects[1].position = new Vector2(1100, 600);
                // The second enemy of each of the four types now sits at (1100, 600); 120 frames
                // let each play its animation to the end.
                fx.Play(game, Input.None, 120);
                // Every matching weapon set must have thrown at least once. The name is the
                // failure message, so a failing type is named.
                foreach (string name in new[] { "enemy1Weapons", "enemy3Weapons", "enemy4Weapons", "enemy5Weapons" })
                    Assert.True(Field.Get<int>(Field.Get<GameObject>(game, name), "activeWeaponCounter") > 0, name);
            });
        }

        [Fact]
        public void PickUpsAndHitsChangeMoneyAndWeightAndTooFatBurstsTheHero()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                Player hero = Field.Get<Player>(game, "thePlayer");
                GameObject money = Field.Get<GameObject>(game, "money");
                GameObject food = Field.Get<GameObject>(game, "enemy1Weapons");

                // Two coins placed on the hero bring money to 20 within two frames.
                money.objects[0].position = new Vector2(650, 560);
                money.objects[1].position = new Vector2(700, 560);
                fx.Play(game, Input.None, 2);
                Assert.Equal(20, Global.amountOfMoney);

                // Weight 2 makes the pill's effect visible as 2 to 1.
                hero.weight = 2;
                Field.Get<GameObject>(game, "dietPills").objects[0].position = new Vector2(650, 560);
                fx.Play(game, Input.None, 2);
                Assert.Equal(1, hero.weight);

                // Food adds one and a second of invincibility, in which more food does nothing.
                food.StartThrow(new Vector2(640, 635), 0, 100, GameObject.objectType.enemy1, -1);
                fx.Play(game, Input.None, 2);
                Assert.Equal(2, hero.weight);
                food.StartThrow(new Vector2(640, 635), 0, 100, GameObject.objectType.enemy1, -1);
                fx.Play(game, Input.None, 2);
                Assert.Equal(2, hero.weight);
                // Seventy idle frames let that invincibility run out before the enemy touches.
                fx.Play(game, Input.None, 70);

                // Touching an enemy costs 50 above 50 money and knocks the hero back.
                Global.amountOfMoney = 120;
                Field.Set(game, "scrollingBackgroundSpeed", 100f);
                Field.Get<GameObject>(game, "enemies1").objects[0].position = new Vector2(650, 600);
                fx.Play(game, Input.None, 1);
                // Money was 120: the first touch takes 50, leaving 70, and the second takes 50,
                // leaving 20. A third touch at 20 takes nothing, because the cost applies only
                // above 50.
                Assert.Equal(70, Global.amountOfMoney);
                // Speed was set to 100 just before, so the knock-back shows as a sign change.
                Assert.True(Field.Get<float>(game, "scrollingBackgroundSpeed") < 0);
                // Waits out the touch's invincibility before the next enemy is placed.
                fx.Play(game, Input.None, 70);
                Field.Get<GameObject>(game, "enemies5").objects[0].position = new Vector2(650, 600);
                fx.Play(game, Input.None, 1);
                Assert.Equal(20, Global.amountOfMoney);
                fx.Play(game, Input.None, 70);
                Field.Get<GameObject>(game, "enemies4").objects[0].position = new Vector2(650, 600);
                fx.Play(game, Input.None, 1);
                // At 20, which is not above 50, the type-4 touch leaves money unchanged.
                Assert.Equal(20, Global.amountOfMoney);

                // In the second of invincibility after a touch, another touch costs nothing; after
                // it, it costs again.
                Global.amountOfMoney = 120;
                // This touch comes inside the invincible second after the type-4 touch, so it is
                // free. The enemy stays on the hero, and after 140 frames it touches again for 50.
                Field.Get<GameObject>(game, "enemies4").objects[1].position = new Vector2(650, 600);
                fx.Play(game, Input.None, 1);
                Assert.Equal(120, Global.amountOfMoney);
                fx.Play(game, Input.None, 140);
                Assert.Equal(70, Global.amountOfMoney);

                // Past weight 5 the hero bursts, and when the burst is over he dies.
                hero.weight = 5;
                // The weight was set to 5 just before, so one more food item passes 5 and sets
                // tooFat.
                food.StartThrow(new Vector2(640, 635), 0, 100, GameObject.objectType.enemy1, -1);
                fx.Play(game, Input.None, 2);
                Assert.True(hero.tooFat);
                // 240 frames cover the burst; only once doneWithFatExplosion is set is startDieing
                // expected.
                fx.Play(game, Input.None, 240);
                Assert.True(hero.doneWithFatExplosion);
                Assert.True(Field.Get<bool>(game, "startDieing"));
            });
        }

        [Fact]
        public void DyingShowsYouDiedThenKeepsThreeQuartersOfTheMoneyAndRestartsAtTheCheckpoint()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                Player hero = Field.Get<Player>(game, "thePlayer");
                // 1000 makes the three-quarter share exact: 750.
                Global.amountOfMoney = 1000;
                // The checkpoint X 1860 comes back below as the restart level position and in the
                // first flag's new X, 2500 - 1860 = 640.
                Global.currentCheckPointPosition = new Vector2(1860, 500);

                // Just past Y 1000, so the next frame starts dying.
                hero.playerPosition.Y = 1001;
                fx.Play(game, Input.None, 1);
                Assert.True(Field.Get<bool>(game, "startDieing"));
                // The 'you died' overlay is expected at screen point (640, 410) in this colour.
                Assert.Equal(new Color(200, 20, 20), fx.Pixel(640, 410));

                // The test allows 62 frames for the dying sequence and the restart.
                fx.Play(game, Input.None, 62);
                Assert.False(Field.Get<bool>(game, "startDieing"));
                Assert.Equal(750, Global.amountOfMoney);
                // The restart builds a new Player object instead of resetting the old one.
                Assert.NotSame(hero, Field.Get<Player>(game, "thePlayer"));
                Assert.Equal(1860, Field.Get<int>(game, "currentLevelXPosition"));
                Assert.Equal(2500 - 1860, Field.Get<GameObject>(game, "checkPoints").objects[0].position.X);
            });
        }

        [Fact]
        public void TouchingAFlagChecksItAndSetsTheRestartPoint()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                GameObject flags = Field.Get<GameObject>(game, "checkPoints");
                // No checkpoint is set at level start.
                Assert.Equal(0, Global.currentCheckPointPosition.X);

                // Moves the first flag onto the hero at X 650; the touch stores 2500 - 640 = 1860
                // as the restart X.
                flags.objects[0].position.X = 650;
                fx.Play(game, Input.None, 2);
                Assert.Equal(new Vector2(2500 - 640, 500), Global.currentCheckPointPosition);
                // whichTexture 1 marks the touched flag as checked, while the second flag keeps
                // texture 0.
                Assert.Equal(1, flags.objects[0].whichTexture);
                Assert.Equal(0, flags.objects[1].whichTexture);
            });
        }

        /// <summary>
        /// Pushes the level past its end, plays 400 frames for the level-done sequence and the
        /// save, then runs fx.Frames(60) so the next level's screen comes up.
        /// </summary>
        void FinishLevel(GameplayScreen game)
        {
            // 117001 lies past level 1's end; the finishing tests all use this value.
            Field.Set(game, "currentLevelXPosition", 117001);
            fx.Play(game, Input.None, 400);
            fx.Frames(60);
        }

        [Fact]
        public void FinishingALevelSavesAndLoadsTheNextButTrialStaysOnLevelTwo()
        {
            fx.Do(() =>
            {
                // A new temp folder for each run, so the save file checked below cannot come from
                // an earlier run; it is deleted at the end.
                string folder = Path.Combine(Path.GetTempPath(), "gsm-finish-" + Guid.NewGuid());
                Global.theStorageDevice = new StorageDevice(folder);
                GameplayScreen game = fx.StartLevel(1);
                Global.amountOfMoney = 300;

                Field.Set(game, "currentLevelXPosition", 117001);
                // One frame past the end sets levelDone and shows the yellow level-done overlay.
                fx.Play(game, Input.None, 1);
                Assert.True(Field.Get<bool>(game, "levelDone"));
                Assert.Equal(new Color(250, 220, 40), fx.Pixel(640, 410));
                fx.Play(game, Input.None, 290);
                // After 291 frames the screen is still on the stack; FinishLevel plays the rest
                // through.
                Assert.True(fx.Manager.GetScreens().Contains(game));

                FinishLevel(game);
                // The save is written to StorageDemo/savegame.sav under the device folder.
                Assert.True(File.Exists(Path.Combine(folder, "StorageDemo", "savegame.sav")));
                game = fx.Top<GameplayScreen>();
                Assert.Equal(2, Global.currentLevel);
                // Money carries over unchanged from 300.
                Assert.Equal(300, Global.amountOfMoney);

                // In trial mode, finishing level 2 (purchase screen seen) starts level 2 again.
                Global.purchaseScreenVisited = true;
                // The purchase screen counts as seen, so level 2 does not stop to show it; the
                // idle frames let the new level run before it is finished.
                fx.Play(game, Input.None, 90);
                FinishLevel(game);
                fx.Top<GameplayScreen>();
                Assert.Equal(2, Global.currentLevel);
                Directory.Delete(folder, true);
            });
        }

        [Fact]
        public void LevelSceneryMovesAndLevelSixLoops()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                float helicopter = Field.Get<float>(game, "helicopterPosition");
                float plane = Field.Get<float>(game, "planePosition");
                Vector2 layer1 = Field.Get<Vector2>(game, "backgroundPosition1");
                // Thirty frames of Right: the helicopter and the first background layer move left
                // while the plane moves right.
                fx.Play(game, Input.Key(Keys.Right), 30);
                Assert.True(Field.Get<float>(game, "helicopterPosition") < helicopter);
                Assert.True(Field.Get<float>(game, "planePosition") > plane);
                Assert.True(Field.Get<Vector2>(game, "backgroundPosition1").X < layer1.X);

                game = fx.StartLevel(2);
                // Samples rainFrame after each of 12 frames; more than one distinct value means
                // the rain animates.
                int[] rain = Enumerable.Range(0, 12).Select(i => { fx.Play(game, Input.None, 1); return Field.Get<int>(game, "rainFrame"); }).ToArray();
                Assert.True(rain.Distinct().Count() > 1);

                // Level 5's signs are drawn on layer 2: the green one 555 in from its left edge.
                game = fx.StartLevel(5);
                // The sample X is built from layer 2's X with 555 and 50 added. Adding 1280 before
                // the % keeps the result in 0..1279 while the layer has scrolled left by at most
                // 1885. For example, X = -1000 gives (-1000 + 555 + 1280 + 50) % 1280 = 885.
                int signX = ((int)Field.Get<Vector2>(game, "backgroundPosition2").X + 555 + 1280 + 50) % 1280;
                Assert.Equal(new Color(40, 200, 40), fx.Pixel(signX, 100));

                // Level 6 (trial mode off) wraps at 32000 and moves its platforms with it.
                game = fx.StartLevel(6);
                // Trial mode is turned off only after level 6 has started.
                Guide.IsTrialMode = false;
                Platforms platforms = Field.Get<Platforms>(game, "platformContainer");
                float ground = platforms.items[0].position.X;
                // Puts the witch in pattern 1 with her timer restarted now, as the witch test does
                // before its own checks.
                Field.Set(game, "witchState", 1);
                Field.Set(game, "stateChangeTimer", fx.Now);
                // One short of 32000, so a few frames of Right cross the wrap.
                Field.Set(game, "currentLevelXPosition", 31999);
                fx.Play(game, Input.Key(Keys.Right), 5);
                Assert.True(Field.Get<int>(game, "currentLevelXPosition") < 100);
                // The wrap carries the platforms too: the first ground piece moves more than 31000
                // to the right.
                Assert.True(platforms.items[0].position.X > ground + 31000);
            });
        }
    }
}
