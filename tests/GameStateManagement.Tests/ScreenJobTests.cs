/*
 * Opens the screens that sit above play and checks what each one does to Global state and to the
 * running GameplayScreen. A shop opens when its door is moved onto the hero and Up is pressed.
 * Buying sends pad buttons straight to ShopScreen.HandleInput, then one game frame applies what
 * was bought; Global.attributes keeps each item's status across screens, deaths and saves. Save
 * tests point Global.theStorageDevice at a new temp folder, finish a level to write the save, and
 * rebuild the screen stack with fx.Reset to continue from the main menu. Witch and end-story tests
 * force states through Field.Set and the fixture clock.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using Item = GameStateManagement.Global.SHOPITEMS;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// The shop, status, purchase and end-story screens, saving and continuing, and the witch.
    /// </summary>
    [Collection("Game")]
    public class ScreenJobTests
    {
        /// <summary>
        /// Supplied by xUnit from the Game collection fixture.
        /// </summary>
        readonly GameFixture fx;

        public ScreenJobTests(GameFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Looks up the item's entry in Global.attributes, which buying updates and continuing a
        /// save restores.
        /// </summary>
        static SHOPITEMSTATUS Status(Item item)
        {
            return Global.attributes[item].status;
        }

        /// <summary>
        /// Walks the hero to a shop door stocked with three items and presses Up there.
        /// </summary>
        ShopScreen OpenShop(GameplayScreen game, params Item[] stock)
        {
            // stock must hold at least three items; only the first three are used.
            Global.item1InStore = stock[0];
            Global.item2InStore = stock[1];
            Global.item3InStore = stock[2];
            // Puts the first shop door at the hero's X; one idle frame lets play register him
            // there before Up is pressed on the next frame.
            Field.Get<GameObject>(game, "shops").objects[0].position.X = Field.Get<Player>(game, "thePlayer").playerPosition.X;
            fx.Play(game, Input.None, 1);
            fx.Play(game, Input.Key(Keys.Up), 1);
            // The shop runs 35 frames before input is sent to it.
            ShopScreen shop = fx.Top<ShopScreen>();
            fx.Frames(35);
            return shop;
        }

        /// <summary>
        /// Buys with the given pad buttons, leaves with B and plays a frame, in which what was
        /// bought takes effect.
        /// </summary>
        void Buy(GameplayScreen game, ShopScreen shop, params Buttons[] buys)
        {
            // Input goes to the shop directly, one HandleInput call for each button with no frame
            // in between, so each counts as a single press.
            foreach (Buttons button in buys)
                shop.HandleInput(Input.Pad(button));
            shop.HandleInput(Input.Pad(Buttons.B));
            // Thirty-five frames let the shop close before the game frame in which purchases take
            // effect.
            fx.Frames(35);
            fx.Play(game, Input.None, 1);
        }

        /// <summary>
        /// Indexes the shop's sound instances; the tests expect index 0 to play on a purchase and
        /// index 1 on a refusal.
        /// </summary>
        static SoundState Sound(ShopScreen shop, int which)
        {
            return Field.Get<SoundEffectInstance[]>(shop, "soundEffectInstances")[which].State;
        }

        [Fact]
        public void TheShopSellsThreeItemsAndEachBoughtItemTakesEffectInPlay()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(1);
                Player hero = Field.Get<Player>(game, "thePlayer");
                // Level start stocks the shop with three different items.
                Assert.Equal(3, new[] { Global.item1InStore, Global.item2InStore, Global.item3InStore }.Distinct().Count());

                // Too little money: the money stays and the decline sound plays.
                Global.amountOfMoney = 40;
                // With 40 money, the diet pill in the first slot cannot be bought.
                ShopScreen shop = OpenShop(game, Item.DIETPILL, Item.SPEED, Item.GIANT);
                shop.HandleInput(Input.Pad(Buttons.A));
                Assert.Equal(40, Global.amountOfMoney);
                Assert.Equal(SoundState.Playing, Sound(shop, 1));
                // Leaves with nothing bought.
                Buy(game, shop);

                Global.amountOfMoney = 20000;
                shop = OpenShop(game, Item.SPEED, Item.HIGHJUMP, Item.FEATHERFALL);
                shop.HandleInput(Input.Pad(Buttons.A));
                Assert.Equal(SoundState.Playing, Sound(shop, 0));
                Buy(game, shop, Buttons.X, Buttons.Y);
                // Speed, high jump and feather fall together cost 3000: 20000 - 17000.
                Assert.Equal(17000, Global.amountOfMoney);
                // speedArray[0] rises to 575, 100 over the 475 top speed that play uses;
                // jumpSpeed[0] becomes 12 and MAXYSPEED becomes 10.
                Assert.Equal(575, hero.speedArray[0]);
                Assert.Equal(12, hero.jumpSpeed[0]);
                Assert.Equal(10, Field.Get<int>(game, "MAXYSPEED"));
                // Once play has run a frame, a bought item is APPLIED, not just HAVE.
                Assert.Equal(SHOPITEMSTATUS.APPLIED, Status(Item.SPEED));

                // An applied item is not sold again, and its effect is not applied twice.
                Buy(game, OpenShop(game, Item.SPEED, Item.HIGHJUMP, Item.FEATHERFALL), Buttons.A);
                // Pressing A on the applied speed item takes nothing from 17000.
                Assert.Equal(17000, Global.amountOfMoney);
                Assert.Equal(575, hero.speedArray[0]);

                // They outlast a death, which rebuilds the hero.
                hero.playerPosition.Y = 1001;
                // Below Y 1000 the hero dies; 120 frames cover the death and the restart, after
                // which thePlayer is a new object.
                fx.Play(game, Input.None, 120);
                hero = Field.Get<Player>(game, "thePlayer");
                Assert.Equal(575, hero.speedArray[0]);
                Assert.Equal(12, hero.jumpSpeed[0]);

                // Diet pill and clear enemies work and go back on sale; giant enlarges the hero.
                hero.weight = 3;
                // Weight was set to 3 so the pill shows as 3 to 2; A, X and Y buy the three
                // stocked items in order.
                Buy(game, OpenShop(game, Item.DIETPILL, Item.CLEARENEMIES, Item.GIANT), Buttons.A, Buttons.X, Buttons.Y);
                Assert.Equal(2, hero.weight);
                Assert.Equal(SHOPITEMSTATUS.DONTHAVE, Status(Item.DIETPILL));
                Assert.Equal(SHOPITEMSTATUS.DONTHAVE, Status(Item.CLEARENEMIES));
                foreach (string name in new[] { "enemies1", "enemies2", "enemies3", "enemies4", "enemies5" })
                    Assert.DoesNotContain(Field.Get<GameObject>(game, name).objects, o => o.stillAlive);
                // The giant item leaves giantScale at 0.5.
                Assert.Equal(0.5f, Field.Get<float>(game, "giantScale"));

                // Giant: touching an enemy costs 25 and does not knock the hero back.
                fx.Play(game, Input.None, 70);
                Global.amountOfMoney = 200;
                Field.Set(game, "scrollingBackgroundSpeed", 100f);
                GameObject enemies6 = Field.Get<GameObject>(game, "enemies6");
                // Clear enemies has just killed every enemy, so these two are revived by hand
                // before being put on the hero.
                enemies6.objects[0].stillAlive = true;
                enemies6.objects[0].position = new Vector2(650, 600);
                Field.Get<GameObject>(game, "enemies1").objects[0].stillAlive = true;
                Field.Get<GameObject>(game, "enemies1").objects[0].position = new Vector2(650, 600);
                fx.Play(game, Input.None, 1);
                // 200 - 25 = 175: two enemies on the hero in the same frame cost one touch.
                Assert.Equal(175, Global.amountOfMoney);
                // Speed stays positive, so the giant is not knocked back.
                Assert.True(Field.Get<float>(game, "scrollingBackgroundSpeed") > 0);

                // Long range: shoes fly 600 instead of 350.
                Global.amountOfMoney = 5000;
                // With 5000 money, A buys long range from the first slot.
                Buy(game, OpenShop(game, Item.LONGRANGE, Item.DIETPILL, Item.CLEARENEMIES), Buttons.A);
                fx.Play(game, Input.None, 30);
                fx.Play(game, Input.Key(Keys.LeftAlt), 20);
                // Holding LeftAlt for 20 frames throws at least one shoe, and one with maxDistance
                // 600 shows that long range applied.
                Assert.Contains(Field.Get<GameObject>(game, "shoes").objects, s => s.stillAlive && s.maxDistance == 600);
            });
        }

        [Fact]
        public void TheStatusScreenShowsEnemiesMetLevelsReachedAndItemsApplied()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(2);
                // Enemy 1 met and enemy 2 not, so the two marks on the status screen can be told
                // apart.
                Global.e1met = true;
                Global.e2met = false;
                // Replaces the speed entry with an applied one; cost keeps its default.
                Global.attributes[Item.SPEED] = new itemAttributes { status = SHOPITEMSTATUS.APPLIED };

                // F2 opens it and switches play to the pad scheme.
                fx.Play(game, Input.Key(Keys.F2), 1);
                // F2 has opened the status screen on top.
                StatusScreen status = fx.Top<StatusScreen>();
                Assert.False(Global.usingKeyBoard);
                // Forty frames let the screen draw before its pixels are read.
                fx.Frames(40);
                // The pixel at (5, 5) stands as the background colour that absent marks must
                // match.
                Color background = fx.Pixel(5, 5);
                Assert.Equal(new Color(200, 50, 50), fx.Pixel(200, 340));      // enemy 1 met
                Assert.Equal(background, fx.Pixel(390, 340));                  // enemy 2 not met
                Assert.Equal(new Color(200, 180, 60), fx.Pixel(800, 300));     // level 2 reached
                Assert.Equal(background, fx.Pixel(800, 480));                  // level 3 not
                Assert.Equal(new Color(230, 200, 80), fx.Pixel(480, 190));     // speed applied
                Assert.Equal(background, fx.Pixel(480, 100));                  // feather fall not

                // Pausing works there; B leaves.
                status.HandleInput(Input.Key(Keys.Escape));
                // Escape on the status screen opened a pause menu, and Escape there closes it
                // again.
                fx.Top<PauseMenuScreen>().HandleInput(Input.Key(Keys.Escape));
                fx.Frames(40);
                status.HandleInput(Input.Pad(Buttons.B));
                fx.Frames(40);
                // The same GameplayScreen is back on top, not a new one.
                Assert.Same(game, fx.Top<GameplayScreen>());

                // The right shoulder opens it in the pad scheme.
                fx.Play(game, Input.Pad(Buttons.RightShoulder), 1);
                // usingKeyBoard is still false from F2, so the pad's right shoulder is read.
                fx.Top<StatusScreen>();
            });
        }

        [Fact]
        public void InTrialThePurchaseScreenOpensOnceOnLevelTwoAndTellsWhenNobodyIsSignedIn()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(2);
                fx.Play(game, Input.None, 1);
                // Before X 2001 nothing opens above play.
                Assert.IsType<GameplayScreen>(fx.Manager.GetScreens().Last());

                // 2001 is past the point where, in trial, level 2 opens the purchase screen.
                Field.Set(game, "currentLevelXPosition", 2001);
                fx.Play(game, Input.None, 1);
                PurchaseScreen purchase = fx.Top<PurchaseScreen>();

                // A pressed since before the screen opened does nothing until it is let go.
                StringWriter console = new StringWriter();
                // Console output is captured to see what the purchase screen writes.
                TextWriter standardOut = Console.Out;
                Console.SetOut(console);
                purchase.HandleInput(Input.Pad(Buttons.A));
                Assert.Equal("", console.ToString());
                // Forty frames with A released make the next A a fresh press.
                fx.Frames(40);
                purchase.HandleInput(Input.Pad(Buttons.A));
                Console.SetOut(standardOut);
                // With nobody signed in, the screen writes a message containing 'not logged in'.
                Assert.Contains("not logged in", console.ToString());

                purchase.HandleInput(Input.Pad(Buttons.B));
                // B closes the screen and records it as visited.
                Assert.True(Global.purchaseScreenVisited);
                fx.Frames(40);
                fx.Play(game, Input.None, 2);
                // Still past X 2001, two frames of play do not open the purchase screen again.
                Assert.IsType<GameplayScreen>(fx.Manager.GetScreens().Last());
            });
        }

        [Fact]
        public void FinishingALevelSavesAndContinueRestoresItAndAnUnreadableSaveIsNoSave()
        {
            fx.Do(() =>
            {
                // A temp folder new to this run, removed at the end.
                string folder = Path.Combine(Path.GetTempPath(), "gsm-save-" + Guid.NewGuid());
                Global.theStorageDevice = new StorageDevice(folder);
                GameplayScreen game = fx.StartLevel(1);
                Global.amountOfMoney = 1234;
                Global.e3met = true;
                // Speed is owned but not yet applied, at cost 1000; continuing must apply it.
                Global.attributes[Item.SPEED] = new itemAttributes { status = SHOPITEMSTATUS.HAVE, cost = 1000 };
                Field.Set(game, "currentLevelXPosition", 117001);
                // The 400 frames carry the finish through to the save.
                fx.Play(game, Input.None, 400);

                // Continue after a fresh start: level, money, enemies met and the upgrade return.
                fx.Reset(new BackgroundScreen(), new MainMenuScreen());
                // The screen stack is rebuilt as at launch, and e3met is cleared so a true value
                // after continuing can only come from the save.
                Global.e3met = false;
                MainMenuScreen menu = fx.Top<MainMenuScreen>();
                // Down then Enter picks the menu's second entry, which continues.
                menu.HandleInput(Input.Key(Keys.Down));
                menu.HandleInput(Input.Key(Keys.Enter));
                fx.Frames(90);
                game = fx.Top<GameplayScreen>();
                Assert.Equal(2, Global.currentLevel);
                // 1234 comes back unchanged, so continuing does not charge the speed cost again.
                Assert.Equal(1234, Global.amountOfMoney);
                Assert.True(Global.e3met);
                Assert.Equal(SHOPITEMSTATUS.APPLIED, Status(Item.SPEED));
                Assert.Equal(575, Field.Get<Player>(game, "thePlayer").speedArray[0]);

                // A save that cannot be read counts as none: play starts on level 1.
                File.WriteAllText(Path.Combine(folder, "StorageDemo", "savegame.sav"), "not a save");
                // The save now holds text the loader cannot read.
                fx.Reset(new BackgroundScreen(), new MainMenuScreen());
                menu = fx.Top<MainMenuScreen>();
                menu.HandleInput(Input.Key(Keys.Down));
                menu.HandleInput(Input.Key(Keys.Enter));
                fx.Frames(90);
                fx.Top<GameplayScreen>();
                Assert.Equal(1, Global.currentLevel);
                Directory.Delete(folder, true);
            });
        }

        [Fact]
        public void TheWitchMovesAndThrowsInHerThreePatternsAndHerDeathOpensTheEndStory()
        {
            fx.Do(() =>
            {
                GameplayScreen game = fx.StartLevel(6);
                // Level 6 runs with trial mode off.
                Guide.IsTrialMode = false;
                GameObject witch = Field.Get<GameObject>(game, "enemies6");

                // Pattern 1: she patrols and throws at the hero after each warning.
                Field.Set(game, "witchState", 1);
                // Pattern 1 with her timer restarted now.
                Field.Set(game, "stateChangeTimer", fx.Now);
                float x = witch.objects[0].position.X;
                fx.Play(game, Input.None, 240);
                // She has moved after 240 frames.
                Assert.NotEqual(x, witch.objects[0].position.X);
                GameObject shots = Field.Get<GameObject>(game, "enemy6Weapons2");
                Assert.True(Field.Get<int>(shots, "activeWeaponCounter") > 0);

                // Facing right, left of the hero, she throws to the right.
                shots.StartThrow(new Vector2(300, 400), 640, 100, GameObject.objectType.enemy7, 1);
                // A shot was just started by hand from (300, 400) with last argument 1, where the
                // food throws in the play tests pass -1. The new shot is the last active one,
                // activeWeaponCounter minus one.
                int shot = Field.Get<int>(shots, "activeWeaponCounter") - 1;
                x = shots.objects[shot].position.X;
                fx.Play(game, Input.None, 5);
                // Five frames later it is further right.
                Assert.True(shots.objects[shot].position.X > x);

                // Every 15 seconds she draws pattern 2 (three throws a second from above) or 3
                // (she moves right and the world scrolls at 500).
                bool[] seen = new bool[4];
                // seen is indexed by witchState, 0 to 3; the loop runs until patterns 2 and 3 have
                // each come up.
                while (!seen[2] || !seen[3])
                {
                    // Sets the timer 16 seconds back, past the 15-second period, so a new pattern
                    // is drawn.
                    Field.Set(game, "stateChangeTimer", fx.Now - TimeSpan.FromSeconds(16));
                    x = witch.objects[0].position.X;
                    // Counts first-weapon throws before the 70 frames, so the difference is what
                    // this pattern threw.
                    int thrown = Field.Get<int>(Field.Get<GameObject>(game, "enemy6Weapons1"), "activeWeaponCounter");
                    fx.Play(game, Input.None, 70);
                    int state = Field.Get<int>(game, "witchState");
                    seen[state] = true;
                    int thrownNow = Field.Get<int>(Field.Get<GameObject>(game, "enemy6Weapons1"), "activeWeaponCounter") - thrown;
                    // In pattern 2 throws come in threes: 3 or 6 in 70 frames passes, while 0 or 4
                    // fails.
                    if (state == 2)
                        Assert.True(thrownNow > 0 && thrownNow % 3 == 0, thrownNow.ToString());
                    else if (state == 3)
                    {
                        // She has moved right, unless she already stood at X 1000 or more.
                        Assert.True(witch.objects[0].position.X > x || x >= 1000);
                        Assert.Equal(500, Field.Get<float>(game, "scrollingBackgroundSpeed"));
                    }
                }

                // Her energy marks: life / 10 + 1 of them, from x 325 every 50.
                fx.Play(game, Input.None, 1);
                // At full life the mark with index 10, sampled at X 325 + 50 * 10 + 20 = 845, is
                // dark. With life 1 only 1 / 10 + 1 = 1 mark remains, so that pixel changes.
                Assert.Equal(new Color(40, 40, 40), fx.Pixel(325 + 50 * 10 + 20, 620));
                witch.objects[0].remainingLife = 1;
                fx.Play(game, Input.None, 1);
                Assert.NotEqual(new Color(40, 40, 40), fx.Pixel(325 + 50 * 10 + 20, 620));

                // A shoe finishes her: she bursts, the level is done, then the credits and the end story.
                Field.Set(game, "witchState", 1);
                // Back to pattern 1 with a fresh timer; then she and a new shoe are placed close
                // together at floor height.
                Field.Set(game, "stateChangeTimer", fx.Now);
                witch.objects[0].position = new Vector2(500, 600);
                Field.Get<GameObject>(game, "shoes").CreateNewObject(480, 560, true, 350, 1000);
                // 110 frames cover the hit and her burst.
                fx.Play(game, Input.None, 110);
                Assert.False(witch.objects[0].stillAlive);
                Assert.True(Field.Get<bool>(game, "levelDone"));
                // 300 more frames run the credits and bring up the end story.
                fx.Play(game, Input.None, 300);
                Assert.True(Field.Get<bool>(game, "drawCredits"));
                fx.Top<EndStoryScreen>();
            });
        }

        [Fact]
        public void TheEndStoryTurnsItsTenPagesByTimeOrAAndThenLeaves()
        {
            fx.Do(() =>
            {
                // The story screen is the only screen, so once it leaves the manager is empty.
                fx.Reset(new EndStoryScreen());
                EndStoryScreen story = fx.Top<EndStoryScreen>();
                // One idle frame first, so the A below counts as a fresh press.
                fx.Play(story, Input.None, 1);

                // A turns a page; held for half a second, it turns no other.
                fx.Play(story, Input.Pad(Buttons.A), 1);
                Assert.Equal(1, Field.Get<int>(story, "pageNumber"));
                // Held for 30 more frames, A turns no further page.
                fx.Play(story, Input.Pad(Buttons.A), 30);
                Assert.Equal(1, Field.Get<int>(story, "pageNumber"));

                // Left alone, a page turns after six seconds.
                fx.Play(story, Input.None, 320);
                // Still page 1 after these 320 idle frames and page 2 after 30 more, so the timed
                // turn falls between them.
                Assert.Equal(1, Field.Get<int>(story, "pageNumber"));
                fx.Play(story, Input.None, 30);
                Assert.Equal(2, Field.Get<int>(story, "pageNumber"));

                // Each pass releases A for 20 frames and then presses it once. The eight presses
                // take pageNumber from 2 to 10, after which the screen is exiting.
                for (int page = 2; page < 10; page++)
                {
                    fx.Play(story, Input.None, 20);
                    fx.Play(story, Input.Pad(Buttons.A), 1);
                }
                Assert.True(story.IsExiting);
                // Forty frames finish the exit and remove the screen.
                fx.Play(story, Input.None, 40);
                Assert.Empty(fx.Manager.GetScreens());
            });
        }
    }
}
