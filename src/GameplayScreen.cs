/*
 * Runs one level of a side-scrolling platformer in which the world, not the player, does most of
 * the moving. HandleInput turns gamepad or keyboard input into the signed scrollingBackgroundSpeed
 * plus jump and throw flags. Update consumes those each frame to move every platform, enemy,
 * pickup and projectile pool by that speed, run the jump and fall physics, resolve collisions and
 * timers, and decide death or level completion. The constructor seeds the shared Global state
 * (level, money, the e1met to e6met flags and the upgrade table) either fresh or from the saved
 * game. LoadContent then calls LoadLevelData to build the textures, sounds, Player, Platforms and
 * GameObject pools for Global.currentLevel, and must run before Update or Draw, since those fields
 * stay null until then. After a death it runs again to rebuild the level from the last checkpoint;
 * finishing a level saves through DoSaveGame and replaces this screen with a new one that loads
 * that save.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using SpriteSheetRuntime;

namespace GameStateManagement
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Used as GRAVITY / 2 * t * t, added to playerYSpeed every frame, where t is seconds since
        /// the jump or fall began; at t = 0.5 s each frame adds 4.9 * 0.25 = 1.225.
        /// </summary>
        private const float GRAVITY = 9.8f;
        /// <summary>
        /// Speed change applied when the input points against the current scroll direction, i.e. a
        /// turn; the gamepad path adds 7.5 more, so a pad turn moves speed by 22.5 per frame and a
        /// keyboard turn by 15.
        /// </summary>
        private const float XACCELERATION = 15.0f;
        /// <summary>
        /// Speed change per frame when pushing in the current direction, and also the friction
        /// removed per frame when no direction is held, until speed is within 10 of zero.
        /// </summary>
        private const float XDECCELERATION = 20.0f;
        /// <summary>
        /// Upper bound for currentShotCount; HandleInput refuses a new throw once three have been
        /// started in the current cooldown window.
        /// </summary>
        private const int MAXSHOTSALLOWED = 3;
        /// <summary>
        /// Seconds after which Update zeroes currentShotCount, so at most MAXSHOTSALLOWED throws
        /// can be started per window.
        /// </summary>
        private const float COOLDOWNTIME = 1.0f;
        /// <summary>
        /// Milliseconds between the moments Update raises playerReadyToThrowShoe; a queued throw
        /// can wait up to this long before the shoe appears.
        /// </summary>
        private const double TIMEBETWEENTHROWS = 250.0;
        /// <summary>
        /// Passed to shoes.CreateNewObject as the last argument for every thrown shoe, with or
        /// without Long Range or Giant.
        /// </summary>
        private const int SHOESPEED = 1000;
        /// <summary>
        /// Seconds of invincibility after a hit; the check uses a strict greater-than, so
        /// protection lasts just over one second.
        /// </summary>
        private const int INVINCIBLETIMELIMIT = 1;
        /// <summary>
        /// The shoe slots that the loops moving and drawing the shoes walk through.
        /// </summary>
        private const int MAXSHOES = 1000;
        /// <summary>
        /// Loop bound for drawing the enemy weapon pools; Update walks the same pools with a
        /// literal 1000, so both bounds must change together.
        /// </summary>
        private const int MAXENEMYWEAPONS = 1000;
        Vector2 enemyPosition = new Vector2(100, 100);
        ContentManager content;
        SpriteFont gameFont;
        /// <summary>
        /// Throws started in the current COOLDOWNTIME window; raised in HandleInput, zeroed in
        /// Update and LoadContent.
        /// </summary>
        int currentShotCount = 0;
        /// <summary>
        /// Game time at which the current jump began; the jump physics squares the seconds elapsed
        /// since this stamp.
        /// </summary>
        TimeSpan timeAtStartOfJump;
        /// <summary>
        /// Game time at which the current unsupported fall began; plays the same role for falling
        /// as timeAtStartOfJump does for jumping.
        /// </summary>
        TimeSpan timeAtStartOfFall;
        /// <summary>
        /// Start of the skid-dust animation cycle; Draw picks dust frame 0 or 1 from the time
        /// elapsed since this stamp and restamps it every 0.2 s.
        /// </summary>
        TimeSpan skidDustTimer;
        /// <summary>
        /// Stamped when the level is marked done; five seconds later Update advances to the next
        /// level or opens the ending.
        /// </summary>
        TimeSpan endOfLevelTimer;
        /// <summary>
        /// Level 6 only: last time the witch picked a new state; a new pick happens once more than
        /// 15 s have passed.
        /// </summary>
        TimeSpan stateChangeTimer;
        /// <summary>
        /// Stamped together with stateChangeTimer; the witch returns to state 1 when
        /// timeToRemainInstate seconds have passed since this.
        /// </summary>
        TimeSpan state23Timer;
        /// <summary>
        /// Raises witchThrowNowState2 once per second; the flag only matters while the witch is in
        /// state 2.
        /// </summary>
        TimeSpan throwTimerState2;
        /// <summary>
        /// Every 3 s starts the 0.25 s warning that precedes a state-1 witch throw.
        /// </summary>
        TimeSpan throwTimerState1;
        /// <summary>
        /// Stamped on the first Update after a hit; invincibility ends one second after this.
        /// </summary>
        TimeSpan invincibleTimer;
        /// <summary>
        /// Stamped when dying starts; one second later the level reloads from the last checkpoint.
        /// </summary>
        TimeSpan printDeadTimer;
        /// <summary>
        /// Start of the 0.25 s warning, during which warnState is passed to the witch's drawing,
        /// before witchThrowNowState1 is raised.
        /// </summary>
        TimeSpan warningTimer;
        /// <summary>
        /// Last time the checkpoint sound played; the sound is re-armed five seconds later.
        /// </summary>
        TimeSpan checkpointTimer;
        /// <summary>
        /// Stamped once, on the first active Update; for the quarter second after it highJumpSet is
        /// forced true so no jump can start.
        /// </summary>
        TimeSpan jumpTimer;
        /// <summary>
        /// Start of the current throw-count window; reset each time COOLDOWNTIME elapses.
        /// </summary>
        TimeSpan throwCoolDownTimer;
        /// <summary>
        /// Last time playerReadyToThrowShoe was raised; compared in milliseconds against
        /// TIMEBETWEENTHROWS.
        /// </summary>
        TimeSpan timeBetweenThrowsTimer;
        TimeSpan currentTime;
        /// <summary>
        /// True once skidDustTimer has been stamped for the current skid; cleared when skidding
        /// stops so the next skid starts its dust at frame 0.
        /// </summary>
        bool skidTimerSet;

        /// <summary>
        /// Largest downward step in pixels per frame that jump and fall physics allow; Feather Fall
        /// lowers it to 10 for a slower descent.
        /// </summary>
        int MAXYSPEED = 25;

        /// <summary>
        /// Vertical step added to the player's Y each frame while jumping or falling; negative
        /// moves up, so a jump starts at minus the player's jump speed.
        /// </summary>
        float playerYSpeed = 0;
        float playerTempYSpeed = 0;
        /// <summary>
        /// Number of consecutive input calls with the jump button held; a release after 1 to 9
        /// calls is treated as a tap and shortens the jump.
        /// </summary>
        int aButtonDownCounter = 0;
        int aIsDownCounter = 0;
        /// <summary>
        /// Seconds the witch stays in state 2 (5) or state 3 (10) before Update returns her to
        /// state 1.
        /// </summary>
        int timeToRemainInstate;
        /// <summary>
        /// Base speed of enemy projectiles; world scroll is added or subtracted from it according
        /// to each projectile's direction.
        /// </summary>
        int enemyWeaponSpeed = 200;

        /// <summary>
        /// Jump and fall state flags: jumpStarted is a one-shot request consumed by Update,
        /// jumpFinished is false while the jump physics runs, and fallStarted / fallFinished do the
        /// same for walking off a ledge. Landing on a platform sets both finished flags.
        /// </summary>
        bool jumpStarted = false;
        bool jumpFinished = true;
        bool fallStarted = false;
        bool fallFinished = true;

        /// <summary>
        /// Recomputed every Update: true when no platform was hit this frame, which includes every
        /// frame the player is rising.
        /// </summary>
        bool inTheAir = true;
        /// <summary>
        /// Follows the sign of scrollingBackgroundSpeed; a speed of exactly zero keeps the previous
        /// facing.
        /// </summary>
        bool facingRight = true;
        /// <summary>
        /// Raised on a throw and kept for six Updates so Player.Draw shows the throwing pose.
        /// </summary>
        bool shooting = false;

        /// <summary>
        /// Cleared at the start of every HandleInput and set only while the input reverses
        /// direction on the ground; Draw uses it for the skid sound and dust.
        /// </summary>
        bool skidding = false;

        /// <summary>
        /// When false, HandleInput clamps the speed to 70 percent of the player's maximum; a
        /// trigger or Shift sets it.
        /// </summary>
        bool isRunning = false;
        /// <summary>
        /// Blocks the start of a new jump: set when a jump starts, when the button is up, and
        /// during the first quarter second; Update clears it whenever jumpFinished is true.
        /// </summary>
        bool highJumpSet = false;
        /// <summary>
        /// Makes the short-hop cut apply once per tap; cleared again when the button is up and the
        /// player is on the ground.
        /// </summary>
        bool lowJumpSet = false;
        bool jumpTimerSet = false;
        /// <summary>
        /// Armed five seconds after the last checkpoint sound, so touching a flag repeatedly plays
        /// it at most once per five seconds.
        /// </summary>
        bool playCheckPointSound = false;
        /// <summary>
        /// While true, enemy and projectile contacts are ignored and Draw flickers the player;
        /// every hit sets it, and Update clears it after INVINCIBLETIMELIMIT.
        /// </summary>
        bool isInvincible = false;
        /// <summary>
        /// Witch throw requests for states 2 and 1; set by the timers in Update on any level, but
        /// acted on only by the level 6 witch checks, which clear them.
        /// </summary>
        bool witchThrowNowState2 = false;
        bool witchThrowNowState1 = false;
        /// <summary>
        /// Toggled on every Draw while invincible so the player sprite is drawn on alternate
        /// frames, giving a flicker.
        /// </summary>
        bool drawnLast = false;
        bool isInvincibleTimerSet = false;
        /// <summary>
        /// True during the 0.25 s before a state-1 witch throw; passed as the last argument when
        /// drawing the witch.
        /// </summary>
        bool warnState = false;
        /// <summary>
        /// Set when the final story screen is opened; Draw then overlays the credits image on level
        /// 6.
        /// </summary>
        bool drawCredits = false;
        bool finishedDieing;
        /// <summary>
        /// Guards the death sequence so it starts once; LoadLevelData resets it when the level is
        /// rebuilt.
        /// </summary>
        bool startDieing;

        bool deadExplosionSoundPlayed = false;

        /// <summary>
        /// Level 6 witch behaviour: 1 is the default, 2 and 3 are chosen at random every 15 s, and
        /// 0 (set after the ending starts) stops the cycle entirely.
        /// </summary>
        int witchState = 1;
        bool levelDone = false;

        /// <summary>
        /// Minimum scroll speed forced on level 6 while the witch is in state 3; Update sets it to
        /// 500 on entering that state.
        /// </summary>
        int level6BackgroundSpeed = 100;

        /// <summary>
        /// True while the player overlaps shop slot 0 or 1; pressing up then opens the shop screen.
        /// </summary>
        bool onShop = false;
        /// <summary>
        /// Counts Updates since a throw; shooting is cleared once it passes 5.
        /// </summary>
        int shootingFrames = 0;

        /// <summary>
        /// Passed to Player.Draw; 0.5 while the Giant upgrade is applied, otherwise 0.
        /// </summary>
        float giantScale = 0.0f;

        /// <summary>
        /// Set false when the screen is built from a save.
        /// </summary>
        bool justStarted = true;
        /// <summary>
        /// Two skid-dust frames that Draw alternates every 0.1 s.
        /// </summary>
        Texture2D[] skidDust;
        /// <summary>
        /// Layer textures for the four parallax planes, drawn 4 (back) to 1 (front); level 2 and 4
        /// fill several slots per layer for timed image changes.
        /// </summary>
        Texture2D[] backgroundImage4;
        Texture2D[] backgroundImage3;
        Texture2D[] backgroundImage2;
        Texture2D[] backgroundImage1;

        Texture2D moneyBag;
        Texture2D levelComplete;
        Texture2D youDied;

        int backgroundImage4CurrentImage = 1;

        /// <summary>
        /// Ensures the final story screen is added only once after the level 6 witch dies.
        /// </summary>
        bool storyScreenLoaded = false;

        Texture2D enemyText;
        Texture2D energyMark;
        Texture2D credits;

        Texture2D[] signs;

        /// <summary>
        /// Level 1 sky props: a three-frame helicopter and a single plane image.
        /// </summary>
        Texture2D[] helicopter;
        Texture2D plane;

        /// <summary>
        /// Screen X of the level 1 helicopter; moves left at 100 px/s and wraps from -1500 to 1500.
        /// </summary>
        float helicopterPosition;
        int helicopterFrame;

        /// <summary>
        /// Screen X of the level 1 plane; moves right at 300 px/s and wraps from 1500 to -1500.
        /// </summary>
        float planePosition;

        /// <summary>
        /// Ten rain frames cycled at 20 frames per second on level 2.
        /// </summary>
        Texture2D[] rain;
        int rainFrame;

        /// <summary>
        /// X offsets of the four parallax layers; each layer is drawn three times, 1280 px apart,
        /// and layers 1 and 2 are wrapped into the range -1280 to 0 so the screen stays covered.
        /// </summary>
        Vector2 backgroundPosition4;
        Vector2 backgroundPosition3;
        Vector2 backgroundPosition2;
        Vector2 backgroundPosition1;

        /// <summary>
        /// Reusable sound instances by index: 0 looped run, 1 land, 2 jump, 3 throw, 7 splat, 10
        /// checkpoint (built from soundEffects[12]) and 11 skid (built from soundEffects[15]);
        /// instance and effect indices do not always match.
        /// </summary>
        SoundEffectInstance[] soundEffectInstances;
        /// <summary>
        /// One-shot sounds played with Play(): 3 throw, 4 swallow, 9 collect, 10 enemy hit, 13 win
        /// and 14 fail are the ones this screen uses.
        /// </summary>
        SoundEffect[] soundEffects;
        /// <summary>
        /// Looped level music; stopped on death and level completion and disposed before the next
        /// load.
        /// </summary>
        SoundEffectInstance musicInstance;
        SoundEffect music;

        /// <summary>
        /// Pickup pools: touching a diet pill calls Eat(-1), touching money adds 10 to
        /// Global.amountOfMoney.
        /// </summary>
        GameObject dietPills;
        GameObject money;

        /// <summary>
        /// Enemy pools by type; Update and Draw walk their first 100 slots, and slot 0 of enemies6
        /// is treated as the level 6 witch.
        /// </summary>
        GameObject enemies1;
        GameObject enemies2;
        GameObject enemies3;
        GameObject enemies4;
        GameObject enemies5;
        GameObject enemies6;

        /// <summary>
        /// Decorative foreground pools drawn over the player; the large one scrolls at three times
        /// the speed of the ordinary one.
        /// </summary>
        GameObject foreGroundObjects;
        GameObject largeForeGroundObject;
        /// <summary>
        /// Checkpoint flags; touching one stores its position in Global.currentCheckPointPosition
        /// for the next respawn.
        /// </summary>
        GameObject checkPoints;
        /// <summary>
        /// Player's thrown shoes; each live slot is moved, spun and tested against every enemy pool
        /// each Update.
        /// </summary>
        GameObject shoes;

        /// <summary>
        /// Projectile pools fired by the enemy pools; enemies6 has two, one for the triple throw of
        /// state 2 and one for the warned throw of state 1.
        /// </summary>
        GameObject enemy1Weapons;
        GameObject enemy2Weapons;
        GameObject enemy3Weapons;
        GameObject enemy4Weapons;
        GameObject enemy5Weapons;
        GameObject enemy6Weapons1;
        GameObject enemy6Weapons2;

        /// <summary>
        /// Shop doors; only slots 0 and 1 are checked for the player standing on a shop.
        /// </summary>
        GameObject shops;

        /// <summary>
        /// Throw request from HandleInput; Update consumes it only together with
        /// playerReadyToThrowShoe.
        /// </summary>
        bool startThrowingShoe = false;
        /// <summary>
        /// Edge latch for the throw button (X or LeftAlt), so holding the button starts one throw.
        /// </summary>
        bool xButtonDown = false;
        /// <summary>
        /// Edge latch for the status-screen button (RightShoulder or F2).
        /// </summary>
        bool rightShoulderDown = false;
        bool leftShoulderDown = false;

        /// <summary>
        /// Raised every TIMEBETWEENTHROWS ms and cleared by each throw, spacing shoes at least 250
        /// ms apart.
        /// </summary>
        bool playerReadyToThrowShoe = false;
        //mod
        SaveGameData gameData;
        /// <summary>
        /// True when the screen was asked to start from the saved game; cleared once the save has
        /// been applied.
        /// </summary>
        bool loadRequested = false;

        /// <summary>
        /// Current player, recreated by every LoadLevelData, so upgrades applied to it must be
        /// reapplied after a reload.
        /// </summary>
        Player thePlayer;

        /// <summary>
        /// Platforms of the current level; only platforms below currentPlatform take part in
        /// landing checks.
        /// </summary>
        Platforms platformContainer;

        /// <summary>
        /// Distance at which levels 1 to 5 end; LoadLevelData sets it to 117000.
        /// </summary>
        int endOfLevelXPosition;
        /// <summary>
        /// Distance travelled in the level, in the same units as endOfLevelXPosition; advanced by
        /// twice the scroll speed times elapsed seconds.
        /// </summary>
        int currentLevelXPosition;

        Random random = new Random();

        /// <summary>
        /// Picks the level 6 witch's next state.
        /// </summary>
        Random witchRand = new Random();
        /// <summary>
        /// Signed world speed driving all scrolling: positive moves the world left and the player
        /// right; starts at 100, so a fresh level begins in motion to the right.
        /// </summary>
        float scrollingBackgroundSpeed = 100;

        /// <summary>
        /// The ScreenManager's shared batch; each Draw pass opens and closes its own Begin/End pair
        /// on it.
        /// </summary>
        SpriteBatch spriteBatch;

        /// <summary>
        /// Dimming level used while another screen covers this one; rises or falls by 1/32 per
        /// Update between 0 and 1.
        /// </summary>
        float pauseAlpha;


        #endregion
        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        /// 


        public GameplayScreen(bool ld)
        {
            // Fade-in and fade-out lengths used by the screen manager for this screen.
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(.5);
            
            // Remembered only until the save has been applied below.
            loadRequested = ld;

            // A new screen starts at the level beginning: LoadLevelData only shifts the world to a
            // checkpoint when this X is above 0.
            Global.currentCheckPointPosition.X = 0;

            //mod
            if (loadRequested)
            {
                // Fills gameData from the save; a stored level of 0 skips everything below, so
                // Global keeps its current values and LoadContent later raises a level below 1 to
                // 1.
                Global.DoLoadGame(Global.theStorageDevice, ref gameData);
                if (gameData.level != 0)
                {
                    // The upgrade table is built only when empty, so statuses gained earlier in
                    // the process survive; the same block appears in the new-game path and in
                    // LoadLevelData.
                    if (0 == Global.attributes.Count)
                    {
                        itemAttributes im = new itemAttributes();

                        im.cost = 1000;
                        im.description = "Feather Fall";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.FEATHERFALL, im);

                        im.cost = 1000;
                        im.description = "High Jump";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.HIGHJUMP, im);

                        im.cost = 1000;
                        im.description = "Speed";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.SPEED, im);

                        im.cost = 5000;
                        im.description = "Clear Enemies";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.CLEARENEMIES, im);

                        im.cost = 50;
                        im.description = "Diet Pill";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.DIETPILL, im);

                        im.cost = 1000;
                        im.description = "Long Range";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.LONGRANGE, im);

                        im.cost = 1000;
                        im.description = "Giant";
                        im.status = SHOPITEMSTATUS.DONTHAVE;
                        Global.attributes.Add(Global.SHOPITEMS.GIANT, im);


                    }



                    // Copies saved progress into Global, which every later step and the next save
                    // read.
                    Global.currentLevel = gameData.level;
                    Global.amountOfMoney = gameData.amountOfMoney;
                    Global.e1met = gameData.e1met;
                    Global.e2met = gameData.e2met;
                    Global.e3met = gameData.e3met;
                    Global.e4met = gameData.e4met;
                    Global.e5met = gameData.e5met;
                    Global.e6met = gameData.e6met;

                    // Saved upgrades come back as HAVE, not APPLIED, so the first Update applies
                    // their effect to the new player and marks them APPLIED; each entry is read,
                    // changed, removed and added again to write the change back.
                    if (gameData.haveSpeed)
                    {
                        itemAttributes im = Global.attributes[Global.SHOPITEMS.SPEED];
                        im.status = SHOPITEMSTATUS.HAVE;

                        Global.attributes.Remove(Global.SHOPITEMS.SPEED);
                        Global.attributes.Add(Global.SHOPITEMS.SPEED, im);
                    }

                    if (gameData.haveHighJump)
                    {
                        itemAttributes im = Global.attributes[Global.SHOPITEMS.HIGHJUMP];
                        im.status = SHOPITEMSTATUS.HAVE;

                        Global.attributes.Remove(Global.SHOPITEMS.HIGHJUMP);
                        Global.attributes.Add(Global.SHOPITEMS.HIGHJUMP, im);
                    }

                    if (gameData.haveFeatherFall)
                    {
                        itemAttributes im = Global.attributes[Global.SHOPITEMS.FEATHERFALL];
                        im.status = SHOPITEMSTATUS.HAVE;

                        Global.attributes.Remove(Global.SHOPITEMS.FEATHERFALL);
                        Global.attributes.Add(Global.SHOPITEMS.FEATHERFALL, im);
                    }

                    if (gameData.haveLongRange)
                    {
                        itemAttributes im = Global.attributes[Global.SHOPITEMS.LONGRANGE];
                        im.status = SHOPITEMSTATUS.HAVE;

                        Global.attributes.Remove(Global.SHOPITEMS.LONGRANGE);
                        Global.attributes.Add(Global.SHOPITEMS.LONGRANGE, im);
                    }

                    if (gameData.haveGiant)
                    {
                        itemAttributes im = Global.attributes[Global.SHOPITEMS.GIANT];
                        im.status = SHOPITEMSTATUS.HAVE;

                        Global.attributes.Remove(Global.SHOPITEMS.GIANT);
                        Global.attributes.Add(Global.SHOPITEMS.GIANT, im);
                    }
                }
                // Both flags are cleared once the save has been applied, whether or not it held a
                // level.
                justStarted = false;
                loadRequested = false;
            }
            else
            {
                // New game: level 1, no money and all met flags cleared; existing upgrade statuses
                // in Global.attributes are left as they are.
                Global.currentLevel = 1;
                Global.amountOfMoney = 0;
                Global.e1met = false;
                Global.e2met = false;
                Global.e3met = false;
                Global.e4met = false;
                Global.e5met = false;
                Global.e6met = false;

                // Builds the upgrade table with every item at DONTHAVE if this is the first screen
                // of the process.
                if (0 == Global.attributes.Count)
                {
                    itemAttributes im = new itemAttributes();

                    im.cost = 1000;
                    im.description = "Feather Fall";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.FEATHERFALL, im);

                    im.cost = 1000;
                    im.description = "High Jump";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.HIGHJUMP, im);

                    im.cost = 1000;
                    im.description = "Speed";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.SPEED, im);

                    im.cost = 5000;
                    im.description = "Clear Enemies";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.CLEARENEMIES, im);

                    im.cost = 50;
                    im.description = "Diet Pill";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.DIETPILL, im);

                    im.cost = 1000;
                    im.description = "Long Range";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.LONGRANGE, im);

                    im.cost = 1000;
                    im.description = "Giant";
                    im.status = SHOPITEMSTATUS.DONTHAVE;
                    Global.attributes.Add(Global.SHOPITEMS.GIANT, im);


                }


            }


            // In trial mode purchase flags are reset and any level above 2 is lowered to 2, both
            // for new and loaded games.
            if (Guide.IsTrialMode)
            {
                Global.gamePurchased = false;
                Global.purchaseScreenVisited = false;
                if (Global.currentLevel > 2)
                    Global.currentLevel = 2;
            }

            //end mod
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created once per screen and reused, because LoadContent is
            // called again after every death.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            gameFont = content.Load<SpriteFont>("gamefont");

            spriteBatch = ScreenManager.SpriteBatch;

            // A fresh load starts with an empty throw window.
            currentShotCount = 0;

            deadExplosionSoundPlayed = false;

            // Guards against a save or Global state holding a level below 1.
            if (Global.currentLevel < 1)
            {
                Global.currentLevel = 1;
            }


            // Rebuilds every texture, sound, pool, player and platform set for the level and
            // applies any checkpoint offset.
            LoadLevelData(Global.currentLevel);

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's content manager.
            content.Unload();
        }


        #endregion Initialization
        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Counts platforms the player intersects while falling this frame; zero means
            // airborne.
            int numberOfPlatformsHit = 0;
            // The base class is given false for coveredByOtherScreen so it does not transition
            // this screen off when a pause or shop screen opens; the real value only drives the
            // dimming below.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 32, 1);
            else
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 32, 0);

            // IsActive is false while another screen has focus, so the game freezes, but
            // TotalGameTime keeps running: interval timers such as the 15 s witch timer may fire
            // on the first frame back.
            if (IsActive)
            {




                #region skate itemsection
                // A purchased upgrade arrives as HAVE and is switched to APPLIED here, so its
                // effect is applied exactly once. LoadLevelData gives Speed, High Jump and Feather
                // Fall back to the new Player after a death or level load.
                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.SPEED].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.SPEED];
                    im.status = SHOPITEMSTATUS.APPLIED;

                    Global.attributes.Remove(Global.SHOPITEMS.SPEED);
                    Global.attributes.Add(Global.SHOPITEMS.SPEED, im);

                    // Applies the Speed upgrade to the current player.
                    thePlayer.SetSpeedArray();
                }

                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.FEATHERFALL].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.FEATHERFALL];
                    im.status = SHOPITEMSTATUS.APPLIED;

                    Global.attributes.Remove(Global.SHOPITEMS.FEATHERFALL);
                    Global.attributes.Add(Global.SHOPITEMS.FEATHERFALL, im);

                    // Feather Fall: caps the per-frame fall at 10 instead of 25.
                    MAXYSPEED = 10;
                }

                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.HIGHJUMP].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.HIGHJUMP];
                    im.status = SHOPITEMSTATUS.APPLIED;

                    Global.attributes.Remove(Global.SHOPITEMS.HIGHJUMP);
                    Global.attributes.Add(Global.SHOPITEMS.HIGHJUMP, im);

                    thePlayer.SetJumpSpeedArray();
                }

                // Diet Pill and Clear Enemies are consumables: they are used once here and set
                // back to DONTHAVE so the shop can sell them again.
                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.DIETPILL].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.DIETPILL];
                    im.status = SHOPITEMSTATUS.DONTHAVE;

                    Global.attributes.Remove(Global.SHOPITEMS.DIETPILL);
                    Global.attributes.Add(Global.SHOPITEMS.DIETPILL, im);

                    // Same effect as touching a diet pill in the level, with the swallow sound.
                    thePlayer.Eat(-1);
                    if (Global.soundEffectOn)
                    {
                        soundEffects[4].Play();
                    }

                }

                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.CLEARENEMIES].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.CLEARENEMIES];
                    im.status = SHOPITEMSTATUS.DONTHAVE;

                    Global.attributes.Remove(Global.SHOPITEMS.CLEARENEMIES);
                    Global.attributes.Add(Global.SHOPITEMS.CLEARENEMIES, im);

                    // Applies damage 10 to the first 100 slots of enemy pools 1 to 5.
                    RemoveAllEnemies();

                }

                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.GIANT].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.GIANT];
                    im.status = SHOPITEMSTATUS.APPLIED;

                    Global.attributes.Remove(Global.SHOPITEMS.GIANT);
                    Global.attributes.Add(Global.SHOPITEMS.GIANT, im);

                    // Giant enlarges the player drawing and changes throw offsets, skid dust and
                    // hit penalties wherever its APPLIED status is read.
                    giantScale = 0.5f;



                }

                // Long Range only changes status here; its effect is read when a shoe is created.
                if (SHOPITEMSTATUS.HAVE == Global.attributes[Global.SHOPITEMS.LONGRANGE].status)
                {
                    itemAttributes im = Global.attributes[Global.SHOPITEMS.LONGRANGE];
                    im.status = SHOPITEMSTATUS.APPLIED;

                    Global.attributes.Remove(Global.SHOPITEMS.LONGRANGE);
                    Global.attributes.Add(Global.SHOPITEMS.LONGRANGE, im);

                }
                #endregion

                // The first Update after a hit stamps the time; the flag keeps the stamp from
                // moving while invincibility lasts.
                if (isInvincible == true && isInvincibleTimerSet == false)
                {
                    invincibleTimer = gameTime.TotalGameTime;
                    isInvincibleTimerSet = true;
                }

                // Ends invincibility once more than one second has passed; a hit at 10.0 s ends on
                // the first Update after 11.0 s.
                if (INVINCIBLETIMELIMIT < gameTime.TotalGameTime.TotalSeconds - invincibleTimer.TotalSeconds && isInvincibleTimerSet == true)
                {
                    isInvincible = false;
                    isInvincibleTimerSet = false;
                }


                // Layer 3 is wrapped into -1280..0 only on level 4; its three copies 1280 px apart
                // then always cover the screen.
                if (4 == Global.currentLevel)
                {
                    if (backgroundPosition3.X < -1280)
                        backgroundPosition3.X += 1280;

                    if (backgroundPosition3.X > 0)
                        backgroundPosition3.X -= 1280;
                }

                // Keeps layers 2 and 1 within -1280..0 in both scroll directions; layer 2 starts
                // at 1280 and is brought to 0 on the first Update.
                if (backgroundPosition2.X < -1280)
                    backgroundPosition2.X += 1280;

                if (backgroundPosition2.X > 0)
                    backgroundPosition2.X -= 1280;

                if (backgroundPosition1.X < -1280)
                    backgroundPosition1.X += 1280;

                if (backgroundPosition1.X > 0)
                    backgroundPosition1.X -= 1280;




                // Keeps the throwing pose for six Updates: the counter goes 1..6 and the flag
                // drops when it exceeds 5.
                if (true == shooting)
                {
                    shootingFrames++;

                    if (shootingFrames > 5)
                    {
                        shooting = false;
                        shootingFrames = 0;
                    }
                }
                // Parallax steps are per frame, not per second: at speed 100 layer 3 moves 0.2 px,
                // layer 2 about 0.067 px and layer 1 about 0.33 px each frame; layer 4 never
                // moves.
                backgroundPosition3.X -= scrollingBackgroundSpeed / 500;

                backgroundPosition2.X -= scrollingBackgroundSpeed / 1500;



                backgroundPosition1.X -= scrollingBackgroundSpeed / 300;



                // The jump timer is stamped only on the first active Update, since nothing here
                // sets jumpTimerSet back to false.
                if (false == jumpTimerSet)
                {
                    jumpTimerSet = true;
                    jumpTimer = gameTime.TotalGameTime;
                }
                // During the first quarter second of play highJumpSet is forced on, so a jump
                // cannot start yet.
                if (.25 > gameTime.TotalGameTime.TotalSeconds - jumpTimer.TotalSeconds)
                {
                    highJumpSet = true;
                }


                // Consumes the one-shot jump request from HandleInput: stamps the start time, then
                // plays the jump sound and stops the run loop.
                if (true == jumpStarted)
                {
                    timeAtStartOfJump = gameTime.TotalGameTime;
                    jumpStarted = false;
                    // The jump sound is not restarted while it is still playing.
                    if (soundEffectInstances[2].State != SoundState.Playing)
                    {
                        if (Global.soundEffectOn)
                        {
                            soundEffectInstances[2].Play();
                            soundEffectInstances[0].Stop();
                        }

                    }


                }

                // Jump physics: speed starts at minus the jump speed and grows by GRAVITY / 2 * t
                // * t each frame, so the player rises, slows, and falls; with a jump speed of 15,
                // after 0.5 s each frame adds 1.225.
                if (false == jumpFinished)
                {
                    playerYSpeed = playerYSpeed + GRAVITY / 2 * (float)(gameTime.TotalGameTime.TotalSeconds - timeAtStartOfJump.TotalSeconds) * (float)(gameTime.TotalGameTime.TotalSeconds - timeAtStartOfJump.TotalSeconds);

                    // Caps the downward step at MAXYSPEED (25, or 10 with Feather Fall).
                    if (playerYSpeed > MAXYSPEED)
                    {
                        playerYSpeed = MAXYSPEED;
                    }


                    thePlayer.playerPosition.Y += playerYSpeed;
                }
                // Allows the next jump once this one has ended.
                if (true == jumpFinished)
                {
                    highJumpSet = false;
                }


                // Walking off a ledge: when airborne without a jump, the fall starts here with a
                // downward step of 5 and the timer stamped; the request came from the previous
                // Update's platform check.
                if (true == inTheAir && false == jumpStarted && true == jumpFinished && true == fallStarted)
                {
                    timeAtStartOfFall = gameTime.TotalGameTime;
                    fallStarted = false;
                    fallFinished = false;

                    playerYSpeed = 5;
                }

                // Fall physics uses the same formula as jumping, counted from the fall start;
                // after one second each frame adds 4.9 to the step.
                if (false == fallFinished && true == jumpFinished && false == fallStarted)
                {
                    playerYSpeed = playerYSpeed + GRAVITY / 2 * (float)(gameTime.TotalGameTime.TotalSeconds - timeAtStartOfFall.TotalSeconds) * (float)(gameTime.TotalGameTime.TotalSeconds - timeAtStartOfFall.TotalSeconds);

                    if (playerYSpeed > MAXYSPEED)
                    {
                        playerYSpeed = MAXYSPEED;
                    }

                    thePlayer.playerPosition.Y += playerYSpeed;

                }
                // Level 6 witch cycle: more than 15 s after the last change, a state of 2 or 3 is
                // chosen (the upper bound of Next is exclusive); state 0 stops the cycle.
                if (15 < gameTime.TotalGameTime.TotalSeconds - stateChangeTimer.TotalSeconds && 6 == Global.currentLevel && 0 != witchState)
                {

                    stateChangeTimer = gameTime.TotalGameTime;
                    state23Timer = gameTime.TotalGameTime;

                    witchState = witchRand.Next(2, 4);




                    // State 2 lasts 5 s and brings triple throws; state 3 lasts 10 s and forces
                    // the scroll speed up to 500.
                    if (2 == witchState)
                    {

                        timeToRemainInstate = 5;


                    }

                    else if (3 == witchState)
                    {
                        timeToRemainInstate = 10;
                        level6BackgroundSpeed = 500;

                    }




                }

                // Returns the witch to state 1 after the chosen number of seconds; state 0 is left
                // alone.
                if (timeToRemainInstate < gameTime.TotalGameTime.TotalSeconds - state23Timer.TotalSeconds && 6 == Global.currentLevel && 0 != witchState)
                {
                    witchState = 1;
                }

                // Once per second a state-2 throw is requested; the flag waits until the witch is
                // in state 2 and alive.
                if (1 < gameTime.TotalGameTime.TotalSeconds - throwTimerState2.TotalSeconds)
                {
                    throwTimerState2 = gameTime.TotalGameTime;
                    witchThrowNowState2 = true;
                }

                // Every 3 s the warning starts; the throw itself follows 0.25 s later.
                if (3 < gameTime.TotalGameTime.TotalSeconds - throwTimerState1.TotalSeconds)
                {
                    warningTimer = gameTime.TotalGameTime;
                    throwTimerState1 = gameTime.TotalGameTime;
                    warnState = true;
                }

                // After the warning, the state-1 throw is requested and the warning ends.
                if (.25 < gameTime.TotalGameTime.TotalSeconds - warningTimer.TotalSeconds && true == warnState)
                {
                    witchThrowNowState1 = true;
                    warnState = false;

                }


                // Re-arms the checkpoint sound five seconds after it last played.
                if (5 < gameTime.TotalGameTime.TotalSeconds - checkpointTimer.TotalSeconds && false == playCheckPointSound)
                {
                    playCheckPointSound = true;

                }

                // Stamps the dust timer when a skid starts and releases it when skidding stops, so
                // each skid begins at dust frame 0.
                if (false == skidTimerSet && true == skidding)
                {
                    skidTimerSet = true;
                    skidDustTimer = gameTime.TotalGameTime;

                }
                else if (false == skidding)
                {
                    skidTimerSet = false;
                }


                // Facing follows the scroll direction; zero speed keeps the last facing.
                if (0 > scrollingBackgroundSpeed)
                {
                    facingRight = false;
                }
                else if (0 < scrollingBackgroundSpeed)
                {
                    facingRight = true;
                }


                // The looped run sound plays while moving and not jumping, and stops only when
                // speed is exactly 0.
                if (0 != scrollingBackgroundSpeed && SoundState.Playing != soundEffectInstances[0].State && true == jumpFinished)
                {
                    if (Global.soundEffectOn)
                    {
                        soundEffectInstances[0].Play();
                    }


                }
                else if (0 == scrollingBackgroundSpeed)
                {
                    soundEffectInstances[0].Stop();
                }


                // Every second the throw count is zeroed, allowing three more throws; the window
                // runs on its own and is not tied to the first throw.
                if (gameTime.TotalGameTime.TotalSeconds - throwCoolDownTimer.TotalSeconds > COOLDOWNTIME)
                {
                    currentShotCount = 0;
                    throwCoolDownTimer = gameTime.TotalGameTime;
                }

                // Raises the ready flag every 250 ms, which spaces queued throws.
                if (gameTime.TotalGameTime.TotalMilliseconds - timeBetweenThrowsTimer.TotalMilliseconds > TIMEBETWEENTHROWS)
                {
                    timeBetweenThrowsTimer = gameTime.TotalGameTime;
                    playerReadyToThrowShoe = true;
                }


                // Level 1 props move by elapsed time: the helicopter at 100 px/s left, the plane
                // at 300 px/s right, the helicopter cycling frames 0 to 2 ten times a second.
                if (1 == Global.currentLevel)
                {
                    helicopterPosition -= (float)(gameTime.ElapsedGameTime.TotalSeconds * 100.0);
                    planePosition += (float)(gameTime.ElapsedGameTime.TotalSeconds * 300.0);
                    helicopterFrame = (int)(gameTime.TotalGameTime.TotalSeconds * 10.0) % 3;
                    if (helicopterPosition < -1500)
                        helicopterPosition = 1500;

                    if (planePosition > 1500)
                        planePosition = -1500;
                }



                // Rain frame 0 to 9 advances 20 times a second.
                if (2 == Global.currentLevel)
                    rainFrame = (int)(gameTime.TotalGameTime.TotalSeconds * 20.0) % 10;


                // A throw needs both a request from input and the 250 ms ready flag; both are
                // cleared, so one request makes one shoe.
                if (true == startThrowingShoe && true == playerReadyToThrowShoe)
                {
                    playerReadyToThrowShoe = false;
                    startThrowingShoe = false;
                    // Long Range passes 600 as the fourth argument instead of 350; Giant moves the
                    // spawn point to +25, -100 from the player instead of +10, -50.
                    if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.LONGRANGE].status)
                    {
                        if (Global.soundEffectOn)
                        {
                            soundEffects[3].Play();
                        }


                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {
                            shoes.CreateNewObject(thePlayer.playerPosition.X + 25, thePlayer.playerPosition.Y - 100, facingRight, 600, SHOESPEED);
                        }
                        else
                        {
                            shoes.CreateNewObject(thePlayer.playerPosition.X + 10, thePlayer.playerPosition.Y - 50, facingRight, 600, SHOESPEED);
                        }

                    }
                    else
                    {
                        if (Global.soundEffectOn)
                        {
                            soundEffects[3].Play();
                        }

                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {
                            shoes.CreateNewObject(thePlayer.playerPosition.X+25, thePlayer.playerPosition.Y-100, facingRight, 350, SHOESPEED);
                        }
                        else
                        {
                            shoes.CreateNewObject(thePlayer.playerPosition.X + 10, thePlayer.playerPosition.Y - 50, facingRight, 350, SHOESPEED);
                        }
                    }
                }

                // The player drifts across the screen against the scroll direction by 2 px per
                // frame, kept between 300 and 900, leaving more view ahead; level 6 pins the
                // player at X = 400.
                if (0 > scrollingBackgroundSpeed)
                {
                    thePlayer.playerPosition.X += 2;

                    if (900 < thePlayer.playerPosition.X)
                    {
                        thePlayer.playerPosition.X = 900;
                    }
                    if (6 == Global.currentLevel)
                    {
                        thePlayer.playerPosition.X = 400;
                    }

                }
                else if (0 < scrollingBackgroundSpeed)
                {
                    thePlayer.playerPosition.X -= 2;

                    if (300 > thePlayer.playerPosition.X)
                    {
                        thePlayer.playerPosition.X = 300;
                    }
                    if (6 == Global.currentLevel)
                    {
                        thePlayer.playerPosition.X = 400;
                    }
                }

                // Landing check: only while moving down (step > 0) and only for platforms below
                // currentPlatform.
                for (int i = 0; i < platformContainer.currentPlatform; i++)
                {

                    if (playerYSpeed > 0)
                    {
                        if (thePlayer.CheckForIntersect(platformContainer.items[i].boundingRect))
                        {
                            numberOfPlatformsHit++;
                            // Snaps to the platform top only if the player's Y lies strictly
                            // inside the platform; with Top 500, Bottom 540 and Y 512 the player
                            // is placed at 500.
                            if (platformContainer.items[i].boundingRect.Top < thePlayer.playerPosition.Y && platformContainer.items[i].boundingRect.Bottom > thePlayer.playerPosition.Y)
                            {
                                thePlayer.playerPosition.Y = platformContainer.items[i].boundingRect.Top;

                                // The landing sound plays only when a jump, not a walk-off fall,
                                // ends on the platform.
                                if (soundEffectInstances[1].State != SoundState.Playing && false == jumpFinished)
                                {
                                    if (Global.soundEffectOn)
                                    {
                                        soundEffectInstances[1].Play();
                                    }
                                }

                                jumpFinished = true;
                                fallFinished = true;

                            }


                        }
                    }




                }
                // Any intersecting platform counts as support, even when the snap above did not
                // apply.
                if (0 == numberOfPlatformsHit)
                {
                    inTheAir = true;
                }
                else
                {
                    inTheAir = false;
                }

                // Keeps the feet box in line with the position just set, for later collision
                // tests.
                thePlayer.UpdateFeetBoundingBox();

                // With no support, a fall is requested once; the request is consumed by the
                // fall-start step on the next Update.
                if (0 == numberOfPlatformsHit)
                {
                    if (true == fallFinished)
                    {
                        fallStarted = true;
                        fallFinished = false;
                    }
                }

                // Death starts once when the player falls below Y 1000, finishes the fat
                // explosion, or is no longer alive: music stops and the fail sound plays.
                if ((1000 < thePlayer.playerPosition.Y || true == thePlayer.doneWithFatExplosion || false == thePlayer.stillAlive) && false == startDieing)
                {
                    startDieing = true;

                    printDeadTimer = gameTime.TotalGameTime;
                    musicInstance.Stop();
                    if (Global.soundEffectOn)
                    {
                        soundEffects[14].Play();
                    }

                }

                // One second after death, the level is rebuilt from the last checkpoint with
                // physics state cleared.
                if (1 < gameTime.TotalGameTime.TotalSeconds - printDeadTimer.TotalSeconds && true == startDieing)
                {
                    jumpFinished = true;
                    fallFinished = true;
                    fallStarted = false;
                    // Death costs a quarter of the money, truncated: 1234 becomes 925.
                    Global.amountOfMoney = (int)(Global.amountOfMoney * .75f);
                    playerYSpeed = 0;
                    thePlayer.playerPosition.Y = 100;

                    StopSound();

                    // Reloading rebuilds everything and resets startDieing, so this branch runs
                    // once per death.
                    this.LoadContent();

                }

                // While the player is too fat, the explosion is started on every Update.
                if (true == thePlayer.TooFat())
                {
                    thePlayer.DrawExplosion();
                }


                // Levels 1 to 5 end when the distance passes endOfLevelXPosition; level 6 ends
                // instead when witch slot 0 is no longer alive.
                if (currentLevelXPosition > endOfLevelXPosition && false == levelDone && Global.currentLevel < 6)
                {
                    levelDone = true;
                    endOfLevelTimer = gameTime.TotalGameTime;
                    musicInstance.Stop();
                    if (Global.soundEffectOn)
                    {
                        soundEffects[13].Play();
                    }
                }
                else
                {
                    if (enemies6.GetStillAlive(0) == false && 6 == Global.currentLevel && false == levelDone && false == storyScreenLoaded)
                    {
                        endOfLevelTimer = gameTime.TotalGameTime;
                        levelDone = true;
                        musicInstance.Stop();
                        if (Global.soundEffectOn)
                        {
                            soundEffects[13].Play();
                        }



                    }
                }


                // Five seconds after completion the level advances (levels 1 to 5) or the ending
                // starts (level 6).
                if (5 < gameTime.TotalGameTime.TotalSeconds - endOfLevelTimer.TotalSeconds && true == levelDone)
                {
                    if (Global.currentLevel < 6)
                    {
                        Global.currentLevel++;
                        levelDone = false;
                        jumpFinished = true;
                        fallFinished = true;
                        fallStarted = false;
                        levelDone = false;
                        playerYSpeed = 0;
                        thePlayer.playerPosition.Y = 100;
                        StopSound();

                        // Copies progress into gameData for saving; upgrade flags are only ever
                        // set to true here.
                        gameData.level = Global.currentLevel;

                        gameData.e1met = Global.e1met;
                        gameData.e2met = Global.e2met;
                        gameData.e3met = Global.e3met;
                        gameData.e4met = Global.e4met;
                        gameData.e5met = Global.e5met;
                        gameData.e6met = Global.e6met;

                        gameData.amountOfMoney = Global.amountOfMoney;

                        // Only APPLIED upgrades are saved; Diet Pill and Clear Enemies are not
                        // saved.
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.SPEED].status)
                        {
                            gameData.haveSpeed = true;
                        }

                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.HIGHJUMP].status)
                        {
                            gameData.haveHighJump = true;
                        }


                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.FEATHERFALL].status)
                        {
                            gameData.haveFeatherFall = true;
                        }

                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.LONGRANGE].status)
                        {
                            gameData.haveLongRange = true;
                        }

                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {
                            gameData.haveGiant = true;
                        }


                        // The save is written before the new screen is created, because that
                        // screen is constructed with a load request and reads this save.
                        DoSaveGame(Global.theStorageDevice, gameData);

                        // The next level starts from its beginning rather than from this level's
                        // checkpoint.
                        Global.currentCheckPointPosition.X = 0;
                        // Same trial cap as the constructor, limiting the next level to 2.
                        if (Guide.IsTrialMode)
                        {
                            Global.gamePurchased = false;
                            Global.purchaseScreenVisited = false;
                            if (Global.currentLevel > 2)
                                Global.currentLevel = 2;
                        }
                        currentLevelXPosition = 0;
                        // Replaces this screen with a fresh GameplayScreen built from the save,
                        // through the loading screen.
                        this.ScreenManager.RemoveScreen(this);
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, false, new GameplayScreen(true));

                    }
                    else
                    {
                        // Level 6 ending: opens the story screen once, stops the witch cycle with
                        // state 0 and turns on the credits overlay.
                        if (false == storyScreenLoaded)
                        {
                            storyScreenLoaded = true;
                            witchState = 0;
                            levelDone = false;
                            drawCredits = true;
                            this.ScreenManager.AddScreen(new EndStoryScreen(), ControllingPlayer);
                        }

                    }

                }

                // Distance grows by twice the speed times elapsed seconds, truncated per frame: at
                // speed 100 and 60 frames a second, 3.33 becomes 3.
                currentLevelXPosition += (int)(scrollingBackgroundSpeed * 2 * gameTime.ElapsedGameTime.TotalSeconds);

                // Level 6 repeats: past 32000 the distance goes back to 0 and platforms shift left
                // by 32000; below 0 the reverse happens, so the platform layout loops.
                if (6 == Global.currentLevel)
                {
                    if (32000 < currentLevelXPosition)
                    {
                        currentLevelXPosition = 0;
                        platformContainer.SetPlatformPositon(new Vector2(-32000, 0));
                    }
                    else if (0 > currentLevelXPosition)
                    {
                        currentLevelXPosition = 32000;
                        platformContainer.SetPlatformPositon(new Vector2(32000, 0));
                    }
                }


                // Platforms move with the world at twice the scroll speed toward negative X.
                platformContainer.Update(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0));

                // Walks all 1000 slots of the foreground, pickup and enemy weapon pools, moving
                // each and checking pickups and projectile hits against the player.
                for (int i = 0; i < 1000; i++)
                {



                    // The large foreground object moves at three times the scroll speed, faster
                    // than platforms, so it reads as nearer.
                    largeForeGroundObject.UpdateSpecificWeapon(gameTime, new Vector2(scrollingBackgroundSpeed * 3, 0), new Vector2(-1, 0), i, false);
                    foreGroundObjects.UpdateSpecificWeapon(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i, false);
                    dietPills.UpdateSpecificWeapon(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i, false);
                    money.UpdateSpecificWeapon(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i, false);

                    // Projectile speed is its own speed minus the world speed along its direction:
                    // with scroll 100, a projectile heading right moves at 200 - 200 = 0 and one
                    // heading left at 200 + 200 = 400.
                    enemy1Weapons.UpdateSpecificWeapon(gameTime, new Vector2(enemyWeaponSpeed + enemy1Weapons.GetMovementDirection(i) * -1 * scrollingBackgroundSpeed * 2, 0), new Vector2(enemy1Weapons.GetMovementDirection(i), 0), i, false);

                    // Enemy 3 projectiles also fall at twice the weapon speed, and are the only
                    // ones passed true as the last argument.
                    enemy3Weapons.UpdateSpecificWeapon(gameTime, new Vector2(enemyWeaponSpeed * 2 + enemy3Weapons.GetMovementDirection(i) * -1 * scrollingBackgroundSpeed * 2, enemyWeaponSpeed * 2), new Vector2(enemy3Weapons.GetMovementDirection(i), 1), i, true);

                    // An enemy 4 projectile with direction 0 only drifts with the world while
                    // rising; otherwise it moves horizontally like the others and rises.
                    if (0 == enemy4Weapons.GetMovementDirection(i))
                    {
                        enemy4Weapons.UpdateSpecificWeapon(gameTime, new Vector2(scrollingBackgroundSpeed * 2, enemyWeaponSpeed * 2), new Vector2(-1, -1), i, false);
                    }
                    else
                    {
                        enemy4Weapons.UpdateSpecificWeapon(gameTime, new Vector2(enemyWeaponSpeed + enemy4Weapons.GetMovementDirection(i) * -1 * scrollingBackgroundSpeed * 2, enemyWeaponSpeed * 2), new Vector2(enemy4Weapons.GetMovementDirection(i), -1), i, false);

                    }

                    // The first witch pool moves with direction (1, 1), horizontally at minus the
                    // scroll speed and downward at twice the weapon speed.
                    enemy6Weapons1.UpdateSpecificWeapon(gameTime, new Vector2(-scrollingBackgroundSpeed, enemyWeaponSpeed * 2), new Vector2(1, 1), i, false);
                    // The second witch pool gets 200 more base speed than the other horizontal
                    // projectiles.
                    enemy6Weapons2.UpdateSpecificWeapon(gameTime, new Vector2(enemyWeaponSpeed + 200 + enemy6Weapons2.GetMovementDirection(i) * -1 * scrollingBackgroundSpeed * 2, 0), new Vector2(enemy6Weapons2.GetMovementDirection(i), 0), i, false);

                    enemy5Weapons.UpdateSpecificWeapon(gameTime, new Vector2(enemyWeaponSpeed + enemy5Weapons.GetMovementDirection(i) * -1 * scrollingBackgroundSpeed * 2, 0), new Vector2(enemy5Weapons.GetMovementDirection(i), 0), i, false);





                    // Pickups: each touched pill slot takes damage 1 and reduces the player with
                    // Eat(-1).
                    if (dietPills.DetectCollisionSpecific(thePlayer.mainBoundingBox,i))
                    {
                        dietPills.inflictDamageSpecific(1,i);
                        thePlayer.Eat(-1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }
                    }

                    // Each touched money slot takes damage 1 and adds 10.
                    if (true == money.DetectCollisionSpecific(thePlayer.mainBoundingBox,i))
                    {
                        money.inflictDamageSpecific(1,i);

                        Global.amountOfMoney += 10;

                        if (Global.soundEffectOn)
                        {
                            soundEffects[9].Play();
                        }
                    }

                    // A projectile hit makes the player invincible first, so any further hit in
                    // the same frame, from any pool, is ignored; the player then calls Eat(1).
                    if (enemy1Weapons.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {

                        isInvincible = true;
                        enemy1Weapons.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);

                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }
                    }

                    if (enemy3Weapons.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;
                        enemy3Weapons.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }


                    }

                    if (enemy4Weapons.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;
                        enemy4Weapons.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }

                    }

                    if (enemy5Weapons.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;
                        enemy5Weapons.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }

                    }

                    if (enemy6Weapons1.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;
                        enemy6Weapons1.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }

                    }


                    if (enemy6Weapons2.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;
                        enemy6Weapons2.inflictDamageSpecific(1,i);
                        thePlayer.Eat(1);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[4].Play();
                        }

                    }


                }
                // Moves each live shoe at its own stored speed in its facing direction, spins it,
                // and tests it against the first 100 slots of every enemy pool.
                for (int i = 0; i < MAXSHOES; i++)
                {
                    if (shoes.GetStillAlive(i))
                    {
                        if (shoes.FacingRight(i))
                        {
                            shoes.UpdateSpecific(gameTime, new Vector2(shoes.GetSpeed(i), 0), new Vector2(1, 0), i);

                        }
                        else
                        {
                            shoes.UpdateSpecific(gameTime, new Vector2(shoes.GetSpeed(i), 0), new Vector2(-1, 0), i);

                        }
                        shoes.IncreaseRotation(gameTime, i,10);

                        // On a hit the enemy slot gets damage with explosion and the shoe slot
                        // takes damage 1.
                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies1.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies1.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                // Stops the throw instance and plays the splat instance; the throw
                                // sound itself was started as a one-shot from soundEffects[3].
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }

                            }

                        }

                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies2.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies2.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }
                            }

                        }

                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies3.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies3.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }
                            }

                        }

                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies4.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies4.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }
                            }

                        }


                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies5.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies5.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }

                            }

                        }

                        for (int j = 0; j < 100; j++)
                        {

                            if (enemies6.DetectCollisionSpecific(shoes.GetMainBoundingBox(i),j))
                            {
                                //shoes Hit an enemy! Start explosion!
                                enemies6.inflictDamageSpecificWithExplosion(1,j);
                                shoes.inflictDamageSpecific(1,i);
                                soundEffectInstances[3].Stop();
                                if (Global.soundEffectOn)
                                {
                                    soundEffectInstances[7].Play();
                                }

                            }

                        }



                        // A shoe that has reached its travel limit takes damage 1 like one that
                        // hit an enemy.
                        if (shoes.MaxDistanceReached(i))
                        {
                            //shoes exceeded max distraveled. Start explosion!
                            shoes.inflictDamageSpecific(1,i);
                     
                        }




                        
                    }
                }

                #region Normal Collision Detection
                // Walks the first 100 slots of the enemy, checkpoint and shop pools, moving them
                // with the world and handling contact and enemy throws.
                for (int i = 0; i < 100; i++)
                {

           

                    enemies1.UpdateSpecific(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);
                    // Enemy 2 is also given the player position, and enemy 6 the current witch
                    // state.
                    enemies2.UpdateSpecificEnemy2(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i, thePlayer.playerPosition);

                    enemies3.UpdateSpecificEnemy3(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);



                    enemies4.UpdateSpecific(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);


                    enemies5.UpdateSpecific(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);

                    enemies6.UpdateSpecificEnemy6(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i, witchState);

                    // Checkpoints and shops scroll with the world at the same speed as platforms.
                    checkPoints.UpdateSpecific(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);

                    shops.UpdateSpecific(gameTime, new Vector2(scrollingBackgroundSpeed * 2, 0), new Vector2(-1, 0), i);


                    if (true == checkPoints.DetectCollisionSpecific(thePlayer.mainBoundingBox,i))
                    {
                        // check point

                        if (soundEffectInstances[10].State != SoundState.Playing && true == playCheckPointSound)
                        {
                            // The checkpoint sound is at most once per five seconds and never cut
                            // off while still playing.
                            checkpointTimer = gameTime.TotalGameTime;
                            playCheckPointSound = false;
                            if (Global.soundEffectOn)
                            {
                                soundEffectInstances[10].Play();
                            }

                        }

                        // The respawn point is the flag's start X minus 640, with Y 500: a flag
                        // starting at 5000 stores 4360, which LoadLevelData uses to shift every
                        // pool.
                        Global.currentCheckPointPosition.Y = 500;
                        Global.currentCheckPointPosition.X = checkPoints.GetStartPosition(i).X - 640;




                        // Shows the checked-flag image loaded as texture 1.
                        checkPoints.SetWhichTexture(i, 1);
                    }

                    #region Enemy Checking

                    // When an enemy signals a throw, a projectile is started from its position
                    // toward the player's X with the enemy's facing, and SetThrowNowFLag is called
                    // on that slot.
                    if (true == enemies1.GetThrowNowFlag(i))
                    {
                        enemy1Weapons.StartThrow(enemies1.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy1, enemies1.GetFacing(i));
                        enemies1.SetThrowNowFLag(i);
                    }
                    // Touching an enemy while not invincible: the enemy slot takes damage 1, the
                    // hit sound plays, money is reduced, and unless Giant is applied the scroll
                    // direction flips as a knockback.
                    if (true == enemies1.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies1.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            scrollingBackgroundSpeed *= -1;
                        }



                    }

                    // Enemy 2 knocks the player back harder: its branch also makes the player
                    // invincible, damages the slot, plays the hit sound and reduces money first.
                    if (enemies2.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies2.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            // The reversed speed is pushed 1000 further away: a speed of 150
                            // becomes -1150 and -150 becomes 1150.
                            if (0 > scrollingBackgroundSpeed)
                            {
                                scrollingBackgroundSpeed = (scrollingBackgroundSpeed - 1000) * -1;
                            }
                            else
                            {
                                scrollingBackgroundSpeed = (scrollingBackgroundSpeed + 1000) * -1;
                            }
                        }



                    }

                    // Enemy pools 3, 4 and 5 repeat the enemy 1 rules for throws and contact, each
                    // with its own projectile pool.
                    if (true == enemies3.GetThrowNowFlag(i))
                    {
                        enemy3Weapons.StartThrow(enemies3.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy3, enemies3.GetFacing(i));
                        enemies3.SetThrowNowFLag(i);
                    }

                    if (true == enemies3.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies3.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            scrollingBackgroundSpeed *= -1;
                        }



                    }

                    if (true == enemies4.GetThrowNowFlag(i))
                    {
                        enemy4Weapons.StartThrow(enemies4.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy4, enemies4.GetFacing(i));
                        enemies4.SetThrowNowFLag(i);
                    }

                    if (enemies4.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies4.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            scrollingBackgroundSpeed *= -1;
                        }



                    }

                    if (true == enemies5.GetThrowNowFlag(i))
                    {
                        enemy5Weapons.StartThrow(enemies5.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy5, enemies5.GetFacing(i));
                        enemies5.SetThrowNowFLag(i);
                    }
                    if (enemies5.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies5.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            scrollingBackgroundSpeed *= -1;
                        }



                    }

                    // State 2: three throws from the same witch position at once, then the request
                    // is cleared.
                    if (2 == witchState && true == witchThrowNowState2 && true == enemies6.GetStillAlive(i))
                    {
                        enemy6Weapons1.StartThrow(enemies6.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy6, enemies6.GetFacing(i));
                        enemy6Weapons1.StartThrow(enemies6.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy6, enemies6.GetFacing(i));
                        enemy6Weapons1.StartThrow(enemies6.GetPostion(i), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy6, enemies6.GetFacing(i));
                        witchThrowNowState2 = false;
                    }
                    // State 1: one throw from 100 px left of and above the witch, using the enemy7
                    // type.
                    if (1 == witchState && true == witchThrowNowState1 && true == enemies6.GetStillAlive(i))
                    {
                        enemy6Weapons2.StartThrow(new Vector2(enemies6.GetPostion(i).X - 100, enemies6.GetPostion(i).Y - 100), thePlayer.playerPosition.X, 100, GameObject.objectType.enemy7, enemies6.GetFacing(i));

                        witchThrowNowState1 = false;
                    }

                    // Touching the witch follows the same rules as touching the other enemies.
                    if (enemies6.DetectCollisionSpecific(thePlayer.mainBoundingBox,i) && false == isInvincible)
                    {
                        isInvincible = true;



                        enemies6.inflictDamageSpecific(1,i);
                        if (Global.soundEffectOn)
                        {
                            soundEffects[10].Play();
                        }

                        RemoveMoney();
                        if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                        {

                        }
                        else
                        {
                            scrollingBackgroundSpeed *= -1;
                        }



                    }
                    #endregion Enemy Checking
                }

                // Only shop slots 0 and 1 are checked; onShop is recomputed every frame.
                if(true == shops.DetectCollisionSpecific(thePlayer.mainBoundingBox,0) || true == shops.DetectCollisionSpecific(thePlayer.mainBoundingBox,1))
                {
                    onShop = true;
                }
                else
                {
                    onShop = false;
                }
                #endregion Normal Collision Detection

            }


        }




        /// <summary>
        /// Money is taken only when above 50, 50 per hit or 25 with Giant: 60 becomes 10 (or 35),
        /// while 50 stays 50.
        /// </summary>
        public void RemoveMoney()
        {
            if (Global.amountOfMoney > 50)
            {
                if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                {
                    Global.amountOfMoney -= 25;
                }
                else
                {
                    Global.amountOfMoney -= 50;
                }
            }

        }

        /// <summary>
        /// Clear Enemies applies damage 10 to slots 0 to 99 of pools 1 to 5; the enemies6 pool,
        /// holding the witch, is not touched.
        /// </summary>
        private void RemoveAllEnemies()
        {
            for (int i = 0; i < 100; i++)
            {
                enemies1.inflictDamageSpecific(10,i);
                enemies2.inflictDamageSpecific(10,i);
                enemies3.inflictDamageSpecific(10,i);
                enemies4.inflictDamageSpecific(10,i);
                enemies5.inflictDamageSpecific(10,i);
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Input is required; the ControllingPlayer value selects which pad and keyboard states
            // are read.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Skidding is cleared every call and set again below only while reversing on the
            // ground.
            skidding = false;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // A pad that was connected and is no longer opens the pause menu, as does the pause
            // input.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];



            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {


                // In trial mode, past 2000 distance on level 2 or higher, the purchase screen is
                // opened; the Global flags keep it from opening again.
                if (Global.currentLevel > 1 && Guide.IsTrialMode && currentLevelXPosition > 2000 && false == Global.transitioningToPurchaseScreen && false == Global.purchaseScreenVisited)
                {
                    Global.transitioningToPurchaseScreen = true;
                    this.ScreenManager.AddScreen(new PurchaseScreen(), ControllingPlayer);
                }

                // While dying or too fat all movement stops and no other input is read.
                if ((true == startDieing) || true == thePlayer.tooFat)
                {
                    scrollingBackgroundSpeed = 0;
                }
                else
                {
                    // Otherwise move the player position.
                    Vector2 movement = Vector2.Zero;

                    // Get analog horizontal movement.

                    //if true we use the game usin wasd controls else we use the real game controls logic
                    if (Global.usingKeyBoard == false)
                    {


                        // Gamepad: the left stick and the D-pad both count, with a dead zone of
                        // 0.1 on the stick.
                        GamePadDPad gamepadDpad = gamePadState.DPad;
                        Vector2 gamepadMovement = gamePadState.ThumbSticks.Left;

                        // Either trigger past 0.1 counts as running, lifting the 70 percent speed
                        // cap.
                        if (gamePadState.Triggers.Right > 0.1f || gamePadState.Triggers.Left > 0.1f)
                        {
                            isRunning = true;
                        }
                        else
                        {
                            isRunning = false;
                        }

                        // Up while on a shop opens the shop; the run loop is stopped first because
                        // Update does not run while the shop has focus.
                        if (gamepadMovement.Y > .1f || ButtonState.Pressed == gamepadDpad.Up)
                        {

                            if (true == onShop)
                            {
                                if (soundEffectInstances[0].State != SoundState.Stopped)
                                {
                                    soundEffectInstances[0].Stop();
                                }
                                ScreenManager.AddScreen(new ShopScreen(), ControllingPlayer);

                            }

                        }
                        // Right is accepted only below the player's maximum speed, so the last
                        // step can pass it by at most one increment.
                        if ((gamepadMovement.X > .1f || ButtonState.Pressed == gamepadDpad.Right) && (thePlayer.GetMaxSpeed()) > scrollingBackgroundSpeed)
                        {

                            // Pressing against the motion is a turn: 22.5 per frame (-100 becomes
                            // -77.5) and a skid on the ground; in the air the dust timer is
                            // released instead.
                            if (0 > scrollingBackgroundSpeed)
                            {
                                scrollingBackgroundSpeed += XACCELERATION + 7.5f;

                                if (false == inTheAir)
                                {
                                    skidding = true;
                                }
                                else
                                {
                                    skidTimerSet = false;
                                }

                            }
                            else
                            {
                                // Pressing along the motion accelerates by 20 per frame.
                                scrollingBackgroundSpeed += XDECCELERATION;
                            }
                        }
                        else if ((gamepadMovement.X < -.1f || ButtonState.Pressed == gamepadDpad.Left) && -(thePlayer.GetMaxSpeed()) < scrollingBackgroundSpeed)
                        {

                            if (0 < scrollingBackgroundSpeed)
                            {
                                scrollingBackgroundSpeed -= XACCELERATION + 7.5f;

                                if (false == inTheAir)
                                {
                                    skidding = true;
                                }
                                else
                                {
                                    skidTimerSet = false;
                                }
                            }
                            else
                            {
                                scrollingBackgroundSpeed -= XDECCELERATION;
                            }
                        }
                        else
                        {

                            // With no direction held, friction removes 20 per frame and snaps to 0
                            // within 10: 45 goes to 25, then 5, then 0.
                            if (0 < scrollingBackgroundSpeed)
                            {
                                if (10 >= scrollingBackgroundSpeed)
                                {
                                    scrollingBackgroundSpeed = 0;
                                }
                                else
                                {
                                    scrollingBackgroundSpeed -= XDECCELERATION;
                                }

                            }
                            else if (0 > scrollingBackgroundSpeed)
                            {
                                if (-10 <= scrollingBackgroundSpeed)
                                {
                                    scrollingBackgroundSpeed = 0;
                                }
                                else
                                {
                                    scrollingBackgroundSpeed += XDECCELERATION;
                                }

                            }

                        }

                        // Walking speed is capped at 70 percent of the maximum: with a maximum of
                        // 300, at 210.
                        if (false == isRunning)
                        {
                            if (scrollingBackgroundSpeed > thePlayer.GetMaxSpeed() * 0.7f)
                            {

                                scrollingBackgroundSpeed = thePlayer.GetMaxSpeed() * 0.7f;
                            }
                            else if (scrollingBackgroundSpeed < -thePlayer.GetMaxSpeed() * 0.7f)
                            {
                                scrollingBackgroundSpeed = -thePlayer.GetMaxSpeed() * 0.7f;

                            }
                        }

                        // Level 6 overrides: while the witch lives, state 3 forces at least
                        // level6BackgroundSpeed and state 1 at least 100, so the player keeps
                        // moving right.
                        if (6 == Global.currentLevel && 3 == witchState && scrollingBackgroundSpeed < level6BackgroundSpeed && enemies6.GetStillAlive(0) == true)
                        {
                            scrollingBackgroundSpeed = level6BackgroundSpeed;
                        }
                        else if (6 == Global.currentLevel && scrollingBackgroundSpeed < 100 && 1 == witchState && enemies6.GetStillAlive(0) == true)
                        {
                            scrollingBackgroundSpeed = 100;
                        }

                        // Jump: a press while on the ground, with the last jump finished and
                        // highJumpSet clear, starts a jump at minus the jump speed; holding counts
                        // frames.
                        if (gamePadState.IsButtonDown(Buttons.A))
                        {
                            aButtonDownCounter++;

                            if (false == inTheAir)
                            {
                                if (true == jumpFinished)
                                {
                                    if (false == highJumpSet)
                                    {
                                        playerYSpeed = -thePlayer.GetJumpSpeed();
                                        jumpStarted = true;
                                        jumpFinished = false;
                                        highJumpSet = true;
                                    }



                                }


                            }


                        }
                        else
                        {
                            // Release after 1 to 9 held frames sets the step to -6 once, cutting a
                            // jump short; if the jump speed were 15, releasing on frame 5 replaces
                            // the current step with -6.
                            if (aButtonDownCounter < 10 && aButtonDownCounter != 0 && false == lowJumpSet)
                            {
                                lowJumpSet = true;
                                playerYSpeed = -6;
                            }
                            else if (false == inTheAir)
                            {
                                // The short-hop latch is cleared once on the ground with the
                                // button up.
                                lowJumpSet = false;

                            }

                            // The counter restarts on every release, and highJumpSet is set until
                            // Update sees the jump finished.
                            aButtonDownCounter = 0;
                            highJumpSet = true;

                        }

                        //Begin mod
                        if (gamePadState.IsButtonDown(Buttons.RightShoulder) && false == rightShoulderDown)
                        {
                            // Opens the status screen on press; the latch is cleared whenever the
                            // condition is false.
                            rightShoulderDown = true;

                            ScreenManager.AddScreen(new StatusScreen(), ControllingPlayer);
                        }
                        else
                        {
                            rightShoulderDown = false;
                        }

                        //End Mod

                        if (true == gamePadState.IsButtonDown(Buttons.X) && false == xButtonDown)
                        {
                            // Throws are edge-triggered and need a free slot in the
                            // three-per-second window; the shoe is created later in Update.
                            if (currentShotCount < MAXSHOTSALLOWED)
                            {
                                xButtonDown = true;
                                shooting = true;
                                shootingFrames = 0;

                                startThrowingShoe = true;
                                currentShotCount++;
                            }
                        }
                        else if (true == gamePadState.IsButtonUp(Buttons.X) && true == xButtonDown)
                        {
                            // The latch is released only when X is up, so a held button starts one
                            // throw.
                            xButtonDown = false;
                        }
                    }
                    else
                    {



                        #region keyboadinput

                        // Keyboard: Shift runs, arrows steer and Up enters a shop, following the
                        // same rules as the pad except where noted below.
                        if (keyboardState.IsKeyDown(Keys.LeftShift) || keyboardState.IsKeyDown(Keys.RightShift))
                        {
                            isRunning = true;
                        }
                        else
                        {
                            isRunning = false;
                        }

                        if (keyboardState.IsKeyDown(Keys.Up))
                        {

                            if (true == onShop)
                            {
                                if (soundEffectInstances[0].State != SoundState.Stopped)
                                {
                                    soundEffectInstances[0].Stop();
                                }
                                ScreenManager.AddScreen(new ShopScreen(), ControllingPlayer);

                            }

                        }
                        // Keyboard turns change speed by 15 per frame, without the 7.5 bonus and
                        // without releasing the dust timer in the air.
                        if (keyboardState.IsKeyDown(Keys.Right) && (thePlayer.GetMaxSpeed()) > scrollingBackgroundSpeed)
                        {

                            if (0 > scrollingBackgroundSpeed)
                            {
                                scrollingBackgroundSpeed += XACCELERATION;

                                if (false == inTheAir)
                                {
                                    skidding = true;
                                }

                            }
                            else
                            {
                                scrollingBackgroundSpeed += XDECCELERATION;
                            }
                        }
                        else if (keyboardState.IsKeyDown(Keys.Left) && -(thePlayer.GetMaxSpeed()) < scrollingBackgroundSpeed)
                        {

                            if (0 < scrollingBackgroundSpeed)
                            {
                                scrollingBackgroundSpeed -= XACCELERATION;

                                if (false == inTheAir)
                                {
                                    skidding = true;
                                }

                            }
                            else
                            {
                                scrollingBackgroundSpeed -= XDECCELERATION;
                            }
                        }
                        else
                        {

                            // Friction is the same as on the pad: 20 per frame, snapping to 0
                            // within 10.
                            if (0 < scrollingBackgroundSpeed)
                            {
                                if (10 >= scrollingBackgroundSpeed)
                                {
                                    scrollingBackgroundSpeed = 0;
                                }
                                else
                                {
                                    scrollingBackgroundSpeed -= XDECCELERATION;
                                }

                            }
                            else if (0 > scrollingBackgroundSpeed)
                            {
                                if (-10 <= scrollingBackgroundSpeed)
                                {
                                    scrollingBackgroundSpeed = 0;
                                }
                                else
                                {
                                    scrollingBackgroundSpeed += XDECCELERATION;
                                }

                            }

                        }

                        // Same 70 percent walking cap as the gamepad path.
                        if (false == isRunning)
                        {
                            if (scrollingBackgroundSpeed > thePlayer.GetMaxSpeed() * 0.7f)
                            {

                                scrollingBackgroundSpeed = thePlayer.GetMaxSpeed() * 0.7f;
                            }
                            else if (scrollingBackgroundSpeed < -thePlayer.GetMaxSpeed() * 0.7f)
                            {
                                scrollingBackgroundSpeed = -thePlayer.GetMaxSpeed() * 0.7f;

                            }
                        }

                        // Keyboard level 6 overrides add a state-2 rule the pad path lacks.
                        if (6 == Global.currentLevel && 3 == witchState && scrollingBackgroundSpeed < level6BackgroundSpeed && enemies6.GetStillAlive(0) == true)
                        {
                            scrollingBackgroundSpeed = level6BackgroundSpeed;
                        }
                        else if (6 == Global.currentLevel && scrollingBackgroundSpeed < 100 && 1 == witchState && enemies6.GetStillAlive(0) == true)
                        {
                            scrollingBackgroundSpeed = 100;
                        }
                        else if (6 == Global.currentLevel && 2 == witchState && enemies6.GetStillAlive(0) == true)
                        {
                            // In witch state 2 the speed is 0 when the player's X is above 0 and
                            // 500 otherwise; level 6 pins X at 400, so the player stands still.
                            if (0 < thePlayer.playerPosition.X)
                            {
                                scrollingBackgroundSpeed = 0;
                            }
                            else
                            {
                                scrollingBackgroundSpeed = 500;
                            }
                        }

                        // Space jumps under the same rules as the A button.
                        if (keyboardState.IsKeyDown(Keys.Space))
                        {
                            aButtonDownCounter++;

                            if (false == inTheAir)
                            {
                                if (true == jumpFinished)
                                {
                                    if (false == highJumpSet)
                                    {
                                        playerYSpeed = -thePlayer.GetJumpSpeed();
                                        jumpStarted = true;
                                        jumpFinished = false;
                                        highJumpSet = true;
                                    }

                                }


                            }


                        }
                        else
                        {
                            // Same short-hop cut on release as the gamepad path.
                            if (aButtonDownCounter < 10 && aButtonDownCounter != 0 && false == lowJumpSet)
                            {
                                lowJumpSet = true;
                                playerYSpeed = -6;
                            }
                            else if (false == inTheAir)
                            {
                                lowJumpSet = false;

                            }

                            aButtonDownCounter = 0;
                            highJumpSet = true;

                        }


                        //Begin mod
                        if (keyboardState.IsKeyDown(Keys.F2) && false == rightShoulderDown)
                        {
                            // F2 opens the status screen and switches input to the gamepad path by
                            // clearing Global.usingKeyBoard.
                            rightShoulderDown = true;
                            Global.usingKeyBoard = false;
                            ScreenManager.AddScreen(new StatusScreen(), ControllingPlayer);
                        }
                        else if (keyboardState.IsKeyUp(Keys.F2) && true == rightShoulderDown)
                        {
                            rightShoulderDown = false;
                        }

                        //End Mod

                        if (keyboardState.IsKeyDown(Keys.LeftAlt) && false == xButtonDown)
                        {
                            // LeftAlt throws under the same edge and window rules as X.
                            if (currentShotCount < MAXSHOTSALLOWED)
                            {
                                xButtonDown = true;
                                shooting = true;
                                shootingFrames = 0;

                                startThrowingShoe = true;
                                currentShotCount++;
                            }
                        }
                        else if (keyboardState.IsKeyUp(Keys.LeftAlt) && true == xButtonDown)
                        {
                            xButtonDown = false;
                        }
                        #endregion
                    }

                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears only the colour target to black before the sprite passes.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.Black, 0, 0);


            // First pass: background layers back to front (4, 3, 2, 1), each drawn at its offset
            // plus 1280 and 2560 to tile the 1280 by 720 view.
            spriteBatch.Begin();
            // Level 2 draws rain between layers 4 and 3, using layer 3's offset so the rain
            // scrolls with it.
            if (2 == Global.currentLevel)
            {
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(rain[rainFrame], new Rectangle((int)backgroundPosition3.X + 198, 350, rain[1].Width, rain[1].Height), Color.White);
                spriteBatch.Draw(rain[rainFrame], new Rectangle((int)backgroundPosition3.X + 198 + 1280, 350, rain[1].Width, rain[1].Height), Color.White);
                spriteBatch.Draw(rain[rainFrame], new Rectangle((int)backgroundPosition3.X + 198 + 2560, 350, rain[1].Width, rain[1].Height), Color.White);

                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);

                // Layer 1 cycles four images over 20 s, five seconds each: 0 to 5 uses [1], 5 to
                // 10 [2], 10 to 15 [3], 15 to 20 [0]; at 47 s, 47 % 20 = 7 selects [2].
                if (5 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else if (10 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else if (15 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else
                {
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
            }
            else if (4 == Global.currentLevel)
            {
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 2560, 0, 1280, 720), Color.White);

                // Level 4 layer 2 switches image every second: [0] and [1] in the first half of
                // each minute, [2] and [3] in the second; at 75.5 s the minute position 15.5 and
                // 75.5 % 2 = 1.5 select [1].
                if (30 > gameTime.TotalGameTime.TotalSeconds % 60.0)
                {
                    if (1 >= gameTime.TotalGameTime.TotalSeconds % 2.0)
                    {
                        spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(backgroundImage2[1], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[1], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[1], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);
                    }
                }
                else
                {
                    if (1 >= gameTime.TotalGameTime.TotalSeconds % 2.0)
                    {
                        spriteBatch.Draw(backgroundImage2[2], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[2], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[2], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(backgroundImage2[3], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[3], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(backgroundImage2[3], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);
                    }
                }

                // Level 4 layer 1 uses the same 20 s four-image cycle as level 2.
                if (5 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[1], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else if (10 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[2], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else if (15 > gameTime.TotalGameTime.TotalSeconds % 20.0)
                {
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[3], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
                else
                {
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                    spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
                }
            }
            else
            {
                // Other levels use one image per layer.
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage4[0], new Rectangle((int)backgroundPosition4.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage3[0], new Rectangle((int)backgroundPosition3.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage2[0], new Rectangle((int)backgroundPosition2.X + 2560, 0, 1280, 720), Color.White);

                spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 1280, 0, 1280, 720), Color.White);
                spriteBatch.Draw(backgroundImage1[0], new Rectangle((int)backgroundPosition1.X + 2560, 0, 1280, 720), Color.White);
            }



            // Level 1 draws the plane at Y 100 and the helicopter at Y 250, over the backgrounds.
            if (1 == Global.currentLevel)
            {
                spriteBatch.Draw(plane, new Rectangle((int)planePosition, 100, plane.Width, plane.Height), Color.White);
                spriteBatch.Draw(helicopter[helicopterFrame], new Rectangle((int)helicopterPosition, 250, helicopter[0].Width, helicopter[0].Height), Color.White);
            }

            if (5 == Global.currentLevel)
            {
                // Level 5 signs follow layer 2's offset; the green sign swaps every 5 s of a 10 s
                // cycle.
                if (5 > gameTime.TotalGameTime.TotalSeconds % 10.0)
                {
                    spriteBatch.Draw(signs[0], new Rectangle((int)backgroundPosition2.X + 555, 65, signs[0].Width, signs[0].Height), Color.White);
                    spriteBatch.Draw(signs[0], new Rectangle((int)backgroundPosition2.X + 555 + 1280, 65, signs[0].Width, signs[0].Height), Color.White);
                    spriteBatch.Draw(signs[0], new Rectangle((int)backgroundPosition2.X + 555 + 2560, 65, signs[0].Width, signs[0].Height), Color.White);
                }
                else
                {
                    spriteBatch.Draw(signs[1], new Rectangle((int)backgroundPosition2.X + 555, 65, signs[1].Width, signs[1].Height), Color.White);
                    spriteBatch.Draw(signs[1], new Rectangle((int)backgroundPosition2.X + 555 + 1280, 65, signs[1].Width, signs[1].Height), Color.White);
                    spriteBatch.Draw(signs[1], new Rectangle((int)backgroundPosition2.X + 555 + 2560, 65, signs[1].Width, signs[1].Height), Color.White);
                }

                // The orange sign cycles three images two seconds each: 13 s gives [2], 15 s [3],
                // 17 s [4].
                if (2 > (gameTime.TotalGameTime.TotalSeconds % 6.0))
                {
                    spriteBatch.Draw(signs[2], new Rectangle((int)backgroundPosition2.X + 525, 300, signs[2].Width, signs[2].Height), Color.White);
                    spriteBatch.Draw(signs[2], new Rectangle((int)backgroundPosition2.X + 525 + 1280, 300, signs[2].Width, signs[2].Height), Color.White);
                    spriteBatch.Draw(signs[2], new Rectangle((int)backgroundPosition2.X + 525 + 2560, 300, signs[2].Width, signs[2].Height), Color.White);
                }
                else if (4 > (gameTime.TotalGameTime.TotalSeconds % 6.0))
                {
                    spriteBatch.Draw(signs[3], new Rectangle((int)backgroundPosition2.X + 525, 300, signs[3].Width, signs[3].Height), Color.White);
                    spriteBatch.Draw(signs[3], new Rectangle((int)backgroundPosition2.X + 525 + 1280, 300, signs[3].Width, signs[3].Height), Color.White);
                    spriteBatch.Draw(signs[3], new Rectangle((int)backgroundPosition2.X + 525 + 2560, 300, signs[3].Width, signs[3].Height), Color.White);
                }
                else
                {
                    spriteBatch.Draw(signs[4], new Rectangle((int)backgroundPosition2.X + 525, 300, signs[4].Width, signs[4].Height), Color.White);
                    spriteBatch.Draw(signs[4], new Rectangle((int)backgroundPosition2.X + 525 + 1280, 300, signs[4].Width, signs[4].Height), Color.White);
                    spriteBatch.Draw(signs[4], new Rectangle((int)backgroundPosition2.X + 525 + 2560, 300, signs[4].Width, signs[4].Height), Color.White);
                }

                // The white sign swaps halfway through each 6 s cycle.
                if (3 > gameTime.TotalGameTime.TotalSeconds % 6.0)
                {
                    spriteBatch.Draw(signs[5], new Rectangle((int)backgroundPosition2.X + 1000, 357, signs[5].Width, signs[5].Height), Color.White);
                    spriteBatch.Draw(signs[5], new Rectangle((int)backgroundPosition2.X + 1000 + 1280, 357, signs[5].Width, signs[5].Height), Color.White);
                    spriteBatch.Draw(signs[5], new Rectangle((int)backgroundPosition2.X + 1000 + 2560, 357, signs[5].Width, signs[5].Height), Color.White);
                }
                else
                {
                    spriteBatch.Draw(signs[6], new Rectangle((int)backgroundPosition2.X + 1000, 357, signs[6].Width, signs[6].Height), Color.White);
                    spriteBatch.Draw(signs[6], new Rectangle((int)backgroundPosition2.X + 1000 + 1280, 357, signs[6].Width, signs[6].Height), Color.White);
                    spriteBatch.Draw(signs[6], new Rectangle((int)backgroundPosition2.X + 1000 + 2560, 357, signs[6].Width, signs[6].Height), Color.White);
                }
            }
            

            #region Player drawing whilst no explosion


            spriteBatch.End();




            // Platforms use their own pass with front-to-back sorting and a wrapping sampler.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.LinearWrap, DepthStencilState.Default, RasterizerState.CullNone);
            platformContainer.Draw(spriteBatch);
            spriteBatch.End();

            // Third pass: the level-complete banner, then every slot of each enemy weapon pool.
            spriteBatch.Begin();
            if (true == levelDone)
            {
                spriteBatch.Draw(levelComplete, new Rectangle(440, 360, levelComplete.Width, levelComplete.Height), Color.White);
            }

            for (int i = 0; i < MAXENEMYWEAPONS; i++)
            {
                enemy1Weapons.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                enemy3Weapons.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                enemy4Weapons.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                enemy5Weapons.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                enemy6Weapons1.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);

                enemy6Weapons2.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);

            }
            spriteBatch.End();

            // Enemies, checkpoints and shops are drawn back to front with non-premultiplied
            // blending; enemy pools receive the player's X, and the witch pool the warning flag.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);


            for (int i = 0; i < 100; i++)
            {
                enemies1.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, false); enemies2.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, false);


                enemies3.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, false);


                enemies4.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, false);


                enemies5.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, false);


                enemies6.DrawSpecific(spriteBatch, i, gameTime, true, thePlayer.playerPosition.X, warnState);



                checkPoints.DrawSpecific(spriteBatch, i, gameTime, false, 0, false);

                shops.DrawSpecific(spriteBatch, i, gameTime, false, 0, false);



            }

          


            spriteBatch.End();



            spriteBatch.Begin();

            // Shoes and pickups are drawn in a plain pass under the player.
            for (int i = 0; i < MAXSHOES; i++)
            {
                shoes.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
            }


            for (int i = 0; i < 1000; i++)
            {
                dietPills.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
            }

            for (int i = 0; i < 1000; i++)
            {
                money.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
            }



            // While no explosion runs, the player is drawn before the foreground; during an
            // explosion the foreground and HUD come first and the player is drawn last.
            if (false == thePlayer.exploding && false == thePlayer.explodingStepOneComplete)
            {

                // Invincibility flicker: drawnLast alternates each Draw, so the player appears on
                // every other frame.
                if (true == isInvincible)
                {

                    if (false == drawnLast)
                    {
                        thePlayer.Draw(spriteBatch, gameTime, !jumpFinished, 0 == scrollingBackgroundSpeed, facingRight, shooting, skidding, giantScale);
                        drawnLast = true;
                    }
                    else
                    {
                        drawnLast = false;
                    }

                }
                else
                {
                    thePlayer.Draw(spriteBatch, gameTime, !jumpFinished, 0 == scrollingBackgroundSpeed, facingRight, shooting, skidding, giantScale);
                }




                // The skid sound is started from Draw on every frame that skidding is true.
                if (true == skidding)
                {
                    if (Global.soundEffectOn)
                    {
                        soundEffectInstances[11].Play();
                    }

                    // Dust shows frame 0 for 0.1 s after the stamp and frame 1 until 0.2 s, then
                    // the stamp resets and the cycle repeats.
                    if (.1f > gameTime.TotalGameTime.TotalSeconds - skidDustTimer.TotalSeconds)
                    {
                        // Facing left, dust is drawn unflipped at X + 5 (+15 for Giant); facing
                        // right, flipped at X - 75 (-60 for Giant) and lifted by the bounding box
                        // height.
                        if (false == facingRight)
                        {
                            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                            {
                                spriteBatch.Draw(skidDust[0], new Rectangle((int)(thePlayer.playerPosition.X + 15), (int)(thePlayer.playerPosition.Y - 110), skidDust[0].Width, skidDust[0].Height), Color.White);
                            }
                            else
                            {
                                spriteBatch.Draw(skidDust[0], new Rectangle((int)(thePlayer.playerPosition.X + 5), (int)(thePlayer.playerPosition.Y - 110), skidDust[0].Width, skidDust[0].Height), Color.White);
                            }

                        }
                        else
                        {
                            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                            {

                                spriteBatch.Draw(skidDust[0], new Vector2(thePlayer.playerPosition.X - 60, thePlayer.playerPosition.Y - thePlayer.mainBoundingBox.Height - 18), null, Color.White, 0.0f,
                       new Vector2(0, 0), 1.0f, SpriteEffects.FlipHorizontally, 0f);
                            }
                            else
                            {
                                spriteBatch.Draw(skidDust[0], new Vector2(thePlayer.playerPosition.X - 75, thePlayer.playerPosition.Y - thePlayer.mainBoundingBox.Height - 18), null, Color.White, 0.0f,
                       new Vector2(0, 0), 1.0f, SpriteEffects.FlipHorizontally, 0f);
                            }

                        }

                    }
                    else
                    {
                        if (.2f < gameTime.TotalGameTime.TotalSeconds - skidDustTimer.TotalSeconds)
                        {
                            skidDustTimer = gameTime.TotalGameTime;
                        }

                        if (false == facingRight)
                        {
                            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                            {
                                spriteBatch.Draw(skidDust[1], new Rectangle((int)(thePlayer.playerPosition.X + 15), (int)(thePlayer.playerPosition.Y - 110), skidDust[1].Width, skidDust[1].Height), Color.White);
                            }
                            else
                            {
                                spriteBatch.Draw(skidDust[1], new Rectangle((int)(thePlayer.playerPosition.X + 5), (int)(thePlayer.playerPosition.Y - 110), skidDust[1].Width, skidDust[1].Height), Color.White);

                            }

                        }
                        else
                        {
                            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
                            {
                                spriteBatch.Draw(skidDust[1], new Vector2(thePlayer.playerPosition.X - 60, thePlayer.playerPosition.Y - thePlayer.mainBoundingBox.Height - 18), null, Color.White, 0.0f,
                       new Vector2(0, 0), 1.0f, SpriteEffects.FlipHorizontally, 0f);
                            }
                            else
                            {
                                spriteBatch.Draw(skidDust[1], new Vector2(thePlayer.playerPosition.X - 75, thePlayer.playerPosition.Y - thePlayer.mainBoundingBox.Height - 18), null, Color.White, 0.0f,
                       new Vector2(0, 0), 1.0f, SpriteEffects.FlipHorizontally, 0f);
                            }


                        }
                    }
                }

                #region Level Drawing
                // Foreground objects are drawn after the player so they pass in front of it.
                for (int i = 0; i < 1000; i++)
                {
                    foreGroundObjects.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                }
                for (int i = 0; i < 1000; i++)
                {
                    largeForeGroundObject.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                }

                if (6 == Global.currentLevel)
                {
                    spriteBatch.Draw(enemyText, new Vector2(120, 600), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);

                    // Witch energy: one mark per 10 life plus one, 50 px apart from X 325; life 35
                    // gives marks at 325, 375, 425 and 475, and 0 still shows one.
                    int numToDraw = enemies6.GetRemainingLife(0) / 10 + 1;

                    for (int i = 0; i < numToDraw; i++)
                    {
                        spriteBatch.Draw(energyMark, new Vector2(325 + 50 * i, 600), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);
                    }

                    // Full-screen credits over everything drawn so far, once the ending has
                    // started.
                    if (true == drawCredits)
                    {
                        spriteBatch.Draw(credits, new Vector2(0, 0), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);
                    }
                }

                #endregion Level drawing



            }
            else
            {
                // The explosion path draws the same foreground and level 6 HUD, then the player on
                // top.
                for (int i = 0; i < 1000; i++)
                {
                    foreGroundObjects.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                }
                for (int i = 0; i < 1000; i++)
                {
                    largeForeGroundObject.DrawSpecific(spriteBatch, i, gameTime, false, 0.0f, false);
                }

                if (6 == Global.currentLevel)
                {
                    spriteBatch.Draw(enemyText, new Vector2(120, 600), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);

                    int numToDraw = enemies6.GetRemainingLife(0) / 10 + 1;

                    for (int i = 0; i < numToDraw; i++)
                    {
                        spriteBatch.Draw(energyMark, new Vector2(325 + 50 * i, 600), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);
                    }

                    if (true == drawCredits)
                    {
                        spriteBatch.Draw(credits, new Vector2(0, 0), null, Color.White, 0.0f,
                     new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);
                    }
                }

                thePlayer.Draw(spriteBatch, gameTime, !jumpFinished, 0 == scrollingBackgroundSpeed, facingRight, shooting, skidding, giantScale);
            }


            #endregion

            // Money HUD at a fixed spot: bag icon, then the amount scaled to 0.8.
            spriteBatch.Draw(moneyBag, new Vector2(975, 70), Color.White);

            spriteBatch.DrawString(gameFont, "$" + Global.amountOfMoney.ToString(), new Vector2(1000, 100), Color.Yellow, 0, new Vector2(0, 0), .8f, SpriteEffects.None, 0);

            // The death banner stays from the start of dying until the reload one second later.
            if (true == startDieing)
            {
                spriteBatch.Draw(youDied, new Rectangle(540, 360, youDied.Width, youDied.Height), Color.White);
            }

            spriteBatch.End();


            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Fades for transitions and pause: with no transition and full pause dimming,
                // Lerp(0, 1, 0.5) gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, this.pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// To Load game data.
        /// </summary>
        /// <param name="level"></param>
        public void LoadLevelData(int level)
        {


            // Clears the dying state so a new death can be detected after the reload.
            finishedDieing = true;
            startDieing = false;



            // Fresh layer arrays of five slots; which slots are filled depends on the level,
            // matching the indices Draw reads for that level.
            backgroundImage4 = new Texture2D[5];
            backgroundImage3 = new Texture2D[5];
            backgroundImage2 = new Texture2D[5];
            backgroundImage1 = new Texture2D[5];

            // The branch follows Global.currentLevel while the asset names use the level argument;
            // LoadContent passes Global.currentLevel, so both agree.
            if (4 == Global.currentLevel)
            {
                backgroundImage1[3] = content.Load<Texture2D>("Backgrounds/1-" + level + "-4");
                backgroundImage1[2] = content.Load<Texture2D>("Backgrounds/1-" + level + "-3");
                backgroundImage1[1] = content.Load<Texture2D>("Backgrounds/1-" + level + "-2");
                backgroundImage1[0] = content.Load<Texture2D>("Backgrounds/1-" + level + "-1");


                backgroundImage2[0] = content.Load<Texture2D>("Backgrounds/2-4");
                backgroundImage2[1] = content.Load<Texture2D>("Backgrounds/2-4-3");
                backgroundImage2[2] = content.Load<Texture2D>("Backgrounds/2-4-4");
                backgroundImage2[3] = content.Load<Texture2D>("Backgrounds/2-4-5");

                // Names are built from the level number, so level 3 loads Backgrounds/4-3 and
                // Backgrounds/3-3.
                backgroundImage4[0] = content.Load<Texture2D>("Backgrounds/4-" + level);
                backgroundImage3[0] = content.Load<Texture2D>("Backgrounds/3-" + level);
            }
            else if (2 == Global.currentLevel)
            {
                // Level 2 has a base layer-1 image plus three timed variants.
                backgroundImage1[0] = content.Load<Texture2D>("Backgrounds/1-" + level);
                backgroundImage1[1] = content.Load<Texture2D>("Backgrounds/1-" + level + "-1");
                backgroundImage1[2] = content.Load<Texture2D>("Backgrounds/1-" + level + "-2");
                backgroundImage1[3] = content.Load<Texture2D>("Backgrounds/1-" + level + "-3");

                backgroundImage4[0] = content.Load<Texture2D>("Backgrounds/4-" + level);
                backgroundImage3[0] = content.Load<Texture2D>("Backgrounds/3-" + level);
                backgroundImage2[0] = content.Load<Texture2D>("Backgrounds/2-" + level);
            }
            else
            {



                // Other levels load one image per layer.
                backgroundImage4[0] = content.Load<Texture2D>("Backgrounds/4-" + level);
                backgroundImage3[0] = content.Load<Texture2D>("Backgrounds/3-" + level);
                backgroundImage2[0] = content.Load<Texture2D>("Backgrounds/2-" + level);
                backgroundImage1[0] = content.Load<Texture2D>("Backgrounds/1-" + level);
            }

            // Shared assets are loaded on every level, so Draw can index them whatever the level.
            skidDust = new Texture2D[2];
            skidDust[0] = content.Load<Texture2D>("PlayerSprites/skiddust1");
            skidDust[1] = content.Load<Texture2D>("PlayerSprites/skiddust2");

            enemyText = content.Load<Texture2D>("ForeGroundObjects/enemyText");
            energyMark = content.Load<Texture2D>("ForeGroundObjects/energyMark");


            // Seven of the eight sign slots are filled; Draw on level 5 uses indices 0 to 6.
            signs = new Texture2D[8];

            signs[0] = content.Load<Texture2D>("Backgrounds/Level5/green1");
            signs[1] = content.Load<Texture2D>("Backgrounds/Level5/green2");
            signs[2] = content.Load<Texture2D>("Backgrounds/Level5/orange1");
            signs[3] = content.Load<Texture2D>("Backgrounds/Level5/orange2");
            signs[4] = content.Load<Texture2D>("Backgrounds/Level5/orange3");
            signs[5] = content.Load<Texture2D>("Backgrounds/Level5/white1");
            signs[6] = content.Load<Texture2D>("Backgrounds/Level5/white2");


            // Three helicopter frames, matching the 0 to 2 range Update computes.
            helicopter = new Texture2D[3];

            helicopter[0] = content.Load<Texture2D>("Backgrounds/hc1");
            helicopter[1] = content.Load<Texture2D>("Backgrounds/hc2");
            helicopter[2] = content.Load<Texture2D>("Backgrounds/hc3");

            plane = content.Load<Texture2D>("Backgrounds/plane");

            // Ten rain frames, matching the 0 to 9 range Update computes.
            rain = new Texture2D[10];
            rain[0] = content.Load<Texture2D>("Backgrounds/Level2/rain1");
            rain[1] = content.Load<Texture2D>("Backgrounds/Level2/rain2");
            rain[2] = content.Load<Texture2D>("Backgrounds/Level2/rain3");
            rain[3] = content.Load<Texture2D>("Backgrounds/Level2/rain4");
            rain[4] = content.Load<Texture2D>("Backgrounds/Level2/rain5");
            rain[5] = content.Load<Texture2D>("Backgrounds/Level2/rain6");
            rain[6] = content.Load<Texture2D>("Backgrounds/Level2/rain7");
            rain[7] = content.Load<Texture2D>("Backgrounds/Level2/rain8");
            rain[8] = content.Load<Texture2D>("Backgrounds/Level2/rain9");
            rain[9] = content.Load<Texture2D>("Backgrounds/Level2/rain10");

            // HUD and overlay images used by Draw.
            credits = content.Load<Texture2D>("LoadingScreenImages/credits");


            moneyBag = content.Load<Texture2D>("ShopItems/moneyBag");

            youDied = content.Load<Texture2D>("PlayerSprites/you_died");
            levelComplete = content.Load<Texture2D>("PlayerSprites/level_complete");

            // Layers restart at their start positions on every load; layer 2 begins at 1280 and is
            // wrapped to 0 on the first Update.
            backgroundPosition4 = new Vector2(0, 0);
            backgroundPosition3 = new Vector2(0, 0);
            backgroundPosition2 = new Vector2(1280, 0);
            backgroundPosition1 = new Vector2(0, 0);

            // A reload after a death first releases the sound instances of the last load.
            if (null != musicInstance)
            {
                musicInstance.Dispose();
                foreach (SoundEffectInstance instance in soundEffectInstances)
                {
                    if (null != instance)
                        instance.Dispose();
                }
            }

            // New arrays on every load; the instances are rebuilt from the newly loaded effects.
            soundEffectInstances = new SoundEffectInstance[16];
            soundEffects = new SoundEffect[16];

            // Cleared here, then set back to 0.5 below when Giant is applied.
            giantScale = 0.0f;

            // Effect indices are referenced by number throughout Update and Draw, so their order
            // must stay as listed.
            soundEffects[0] = content.Load<SoundEffect>("Sounds/run");
            soundEffects[1] = content.Load<SoundEffect>("Sounds/land");
            soundEffects[2] = content.Load<SoundEffect>("Sounds/jump1");
            soundEffects[3] = content.Load<SoundEffect>("Sounds/throwShoe1");
            soundEffects[4] = content.Load<SoundEffect>("Sounds/swallow2");
            soundEffects[5] = content.Load<SoundEffect>("Sounds/purchase");
            soundEffects[6] = content.Load<SoundEffect>("Sounds/decline");
            soundEffects[7] = content.Load<SoundEffect>("Sounds/splat1");
            soundEffects[8] = content.Load<SoundEffect>("Sounds/splat2");
            soundEffects[9] = content.Load<SoundEffect>("Sounds/collect1");
            soundEffects[10] = content.Load<SoundEffect>("Sounds/enemyHit");
            soundEffects[11] = content.Load<SoundEffect>("Sounds/enemySplat");
            soundEffects[12] = content.Load<SoundEffect>("Sounds/Checkpoint");
            soundEffects[13] = content.Load<SoundEffect>("Sounds/win2");
            soundEffects[14] = content.Load<SoundEffect>("Sounds/fail1");
            soundEffects[15] = content.Load<SoundEffect>("Sounds/skid");


            // The run sound loops at low volume; Update starts and stops it with movement.
            soundEffectInstances[0] = soundEffects[0].CreateInstance();
            soundEffectInstances[0].IsLooped = true;
            soundEffectInstances[0].Volume = 0.2f;
            soundEffectInstances[1] = soundEffects[1].CreateInstance();
            soundEffectInstances[1].Volume = 0.1f;
            soundEffectInstances[2] = soundEffects[2].CreateInstance();
            soundEffectInstances[2].Volume = 0.2f;
            soundEffectInstances[3] = soundEffects[3].CreateInstance();
            soundEffectInstances[3].Volume = 0.5f;
            soundEffectInstances[4] = soundEffects[4].CreateInstance();
            soundEffectInstances[4].Volume = 0.5f;
            soundEffectInstances[5] = soundEffects[5].CreateInstance();
            soundEffectInstances[5].Volume = 0.1f;
            soundEffectInstances[6] = soundEffects[6].CreateInstance();
            soundEffectInstances[6].Volume = 0.1f;
            soundEffectInstances[7] = soundEffects[7].CreateInstance();
            soundEffectInstances[7].Volume = 0.5f;
            soundEffectInstances[8] = soundEffects[8].CreateInstance();
            soundEffectInstances[8].Volume = 0.8f;
            soundEffectInstances[9] = soundEffects[9].CreateInstance();
            soundEffectInstances[9].Volume = 1.0f;
            // Instance 10 wraps effect 12 and instance 11 wraps effect 15, so instance and effect
            // indices differ from here on.
            soundEffectInstances[10] = soundEffects[12].CreateInstance();
            soundEffectInstances[10].Volume = 1.0f;
            soundEffectInstances[11] = soundEffects[15].CreateInstance();
            soundEffectInstances[11].Volume = 0.3f;






            // Picks three different shop items for this load, each drawn from 0 to 6 and cast to
            // SHOPITEMS.
            Random rand1 = new Random();



            // The first pick is any value from 0 to 6.
            Global.item1InStore = (Global.SHOPITEMS)(rand1.Next(0, 7));


            // The empty-bodied loops redraw until the value differs from earlier picks: first 3,
            // then 3 again and 5 gives a second pick of 5; the third must avoid both.
            int randCheck = 0;

            while ((int)Global.item1InStore == (randCheck = rand1.Next(0, 7))) ;

            Global.item2InStore = (Global.SHOPITEMS)randCheck;

            while ((int)Global.item1InStore == (randCheck = rand1.Next(0, 7)) || (int)Global.item2InStore == randCheck) ;

            // The third pick differs from both earlier picks.
            Global.item3InStore = (Global.SHOPITEMS)randCheck;




            // Same upgrade table set-up as the constructor, in case the table is still empty.
            if (0 == Global.attributes.Count)
            {
                itemAttributes im = new itemAttributes();

                im.cost = 1000;
                im.description = "Feather Fall";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.FEATHERFALL, im);

                im.cost = 1000;
                im.description = "High Jump";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.HIGHJUMP, im);

                im.cost = 1000;
                im.description = "Speed";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.SPEED, im);

                im.cost = 5000;
                im.description = "Clear Enemies";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.CLEARENEMIES, im);

                im.cost = 50;
                im.description = "Diet Pill";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.DIETPILL, im);

                im.cost = 1000;
                im.description = "Long Range";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.LONGRANGE, im);

                im.cost = 1000;
                im.description = "Giant";
                im.status = SHOPITEMSTATUS.DONTHAVE;
                Global.attributes.Add(Global.SHOPITEMS.GIANT, im);


            }



            // Music is chosen by level number and started at Global.musicVolume; unlike effects,
            // it does not check Global.soundEffectOn.
            music = content.Load<SoundEffect>("Sounds/musicGood" + Global.currentLevel);
            musicInstance = music.CreateInstance();
            musicInstance.IsLooped = true;
            musicInstance.Volume = Global.musicVolume;
            musicInstance.Play();

            // A new player every load, so applied upgrades are re-given to it below.
            platformContainer = new Platforms(content, level);



            thePlayer = new Player(content);
            thePlayer.playerPosition.Y = 100;

            // Distance starts at 0, and is moved to the checkpoint X below when respawning.
            endOfLevelXPosition = 117000;
            currentLevelXPosition = 0;

            skidTimerSet = false;

            // All enemy pools are rebuilt on every load, so a death restores enemies already
            // defeated.
            enemies1 = new GameObject(content, //FileLibary
                "chefman_idle_left_1",
                true,
                20,
                GameObject.objectType.enemy1,
                "EnemyOneSpriteSheet", "", 20, 20, level);

            enemies2 = new GameObject(content, //FileLibary
                "sumoman_left_idle_f1",
                true,
                20,
                GameObject.objectType.enemy2,
                "EnemyTwoSpriteSheet", "", 4, 4, level);

            enemies3 = new GameObject(content, //FileLibary
               "flyman_left_idle_1_f1",
               true,
               20,
               GameObject.objectType.enemy3,
               "EnemyThreeSpriteSheet", "", 4, 4, level);

            enemies4 = new GameObject(content, //FileLibary
               "enemy_hat_up_1",
               true,
               20,
               GameObject.objectType.enemy4,
               "EnemyFourSpriteSheet", "", 4, 4, level);

            enemies5 = new GameObject(content, //FileLibary
       "tribalman_left_idle_f1",
       true,
       20,
       GameObject.objectType.enemy5,
       "EnemyFiveSpriteSheet", "", 6, 6, level);

            // The witch pool is created on every level; its slot 0 is read for life and death only
            // on level 6.
            enemies6 = new GameObject(content, //FileLibary
      "witch_left_idle_f1",
      true,
      20,
      GameObject.objectType.enemy6,
      "EnemySixSpriteSheet", "", 4, 4, level);




            // Shop doors load from the ShopItems folder.
            shops = new GameObject(content, //FileLibary
               "theShopDoor",
               false,
               20,
               GameObject.objectType.shop,
               "", "ShopItems\\", 0, 0, level);

            // Default foreground pool; levels 1, 3, 4 and 6 replace it below, while levels 2 and 5
            // keep it.
            foreGroundObjects = new GameObject(content, //FileLibary
               "stopSign",
               false,
               20,
               GameObject.objectType.foreGroundItem,
               "", "ForeGroundObjects\\", 0, 0, level);
            foreGroundObjects.LoadAdditionalImages(content, "yieldSign", "stopSign", "yieldSign", "ForeGroundObjects\\");

            // Each level picks its own large foreground object, some with extra images.
            if (1 == Global.currentLevel)
            {
                foreGroundObjects = new GameObject(content, //FileLibary
                   "stopSign",
                   false,
                   20,
                   GameObject.objectType.foreGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
                foreGroundObjects.LoadAdditionalImages(content, "yieldSign", "stopSign", "yieldSign", "ForeGroundObjects\\");

                largeForeGroundObject = new GameObject(content, //FileLibary
                   "palm1",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
            }
            else if (2 == Global.currentLevel)
            {

                largeForeGroundObject = new GameObject(content, //FileLibary
                   "fg_newyork",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
            }
            else if (3 == Global.currentLevel)
            {

                largeForeGroundObject = new GameObject(content, //FileLibary
                   "level3Big1",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
                // Level 3 gives both foreground pools extra images.
                largeForeGroundObject.LoadAdditionalImages(content, "level3Big2", "level3Big3", "level3Big4", "ForeGroundObjects\\");

                foreGroundObjects = new GameObject(content, //FileLibary
                   "fg_rock_1",
                   false,
                   20,
                   GameObject.objectType.foreGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
                foreGroundObjects.LoadAdditionalImages(content, "fg_rock_2", "fg_grass_1", "fg_grass_2", "ForeGroundObjects\\");
            }
            else if (4 == Global.currentLevel)
            {
                largeForeGroundObject = new GameObject(content, //FileLibary
                   "fg_paris",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);

                foreGroundObjects = new GameObject(content, //FileLibary
                   "stopSign",
                   false,
                   20,
                   GameObject.objectType.foreGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
                foreGroundObjects.LoadAdditionalImages(content, "yieldSign", "stopSign", "yieldSign", "ForeGroundObjects\\");

            }
            else if (5 == Global.currentLevel)
            {
                // Level 5 adds colour variants to its large foreground object.
                largeForeGroundObject = new GameObject(content, //FileLibary
                   "fg_tokyo_green",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
                largeForeGroundObject.LoadAdditionalImages(content, "fg_tokyo_red", "fg_tokyo_yellow", "fg_tokyo_green", "ForeGroundObjects\\");

            }
            else if (6 == Global.currentLevel)
            {
                // Level 6 uses a foreground pool without extra images.
                foreGroundObjects = new GameObject(content, //FileLibary
                   "stopSign",
                   false,
                   20,
                   GameObject.objectType.foreGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);

                largeForeGroundObject = new GameObject(content, //FileLibary
                   "column",
                   false,
                   20,
                   GameObject.objectType.largeForeGroundItem,
                   "", "ForeGroundObjects\\", 0, 0, level);
            }


            // Checkpoint flags start with texture 0, the unchecked flag; texture 1, the checked
            // flag, is set when touched.
            checkPoints = new GameObject(content, //FileLibary
               "unCheckedFlag",
               false,
               0,
               GameObject.objectType.checkPoint,
               "", "CheckPoints\\", 0, 0, level);

            checkPoints.LoadAdditionalImages(content, "checkedFlag", "checkedFlag", "checkedFlag", "CheckPoints\\");
            // Only slots 0 to 2 are reset to the unchecked image here.
            checkPoints.SetWhichTexture(0, 0);
            checkPoints.SetWhichTexture(1, 0);
            checkPoints.SetWhichTexture(2, 0);

            // Shoes and projectiles start with no active slot; CreateNewObject and StartThrow
            // bring slots into play.
            shoes = new GameObject(content, //FileLibary
                     "testShoe",
                     false,
                     0, //Health
                     GameObject.objectType.weapon, "", "", 0, 0, level);

            enemy1Weapons = new GameObject(content, //FileLibary
                     "proj_burger",
                     false,
                     0, //Health
                     GameObject.objectType.weapon, "", "", 0, 0, level);

            enemy3Weapons = new GameObject(content, //FileLibary
                    "proj_eclair",
                    false,
                    0, //Health
                    GameObject.objectType.weapon3, "", "", 0, 0, level);

            enemy4Weapons = new GameObject(content, //FileLibary
                    "proj_icecream",
                    false,
                    0, //Health
                    GameObject.objectType.weapon, "", "", 0, 0, level);

            enemy5Weapons = new GameObject(content, //FileLibary
                    "proj_donut",
                    false,
                    0, //Health
                    GameObject.objectType.weapon, "", "", 0, 0, level);

            enemy6Weapons1 = new GameObject(content, //FileLibary
                    "witchWeapon",
                    false,
                    0, //Health
                    GameObject.objectType.weapon, "", "", 0, 0, level);

            enemy6Weapons2 = new GameObject(content, //FileLibary
                     "witchWeapon",
                     false,
                     0, //Health
                     GameObject.objectType.weapon, "", "", 0, 0, level);

            dietPills = new GameObject(content, //FileLibary
         "dietPill",
         false,
         0, //Health
         GameObject.objectType.dietPill, "", "", 0, 0, level);
            money = new GameObject(content, //FileLibary
         "money",
         false,
         0, //Health
         GameObject.objectType.money, "", "", 0, 0, level);


            // Marks every projectile and shoe slot dead so none appear or hit at load.
            enemy1Weapons.setToDead();
            enemy3Weapons.setToDead();
            enemy4Weapons.setToDead();
            enemy5Weapons.setToDead();
            enemy6Weapons1.setToDead();
            enemy6Weapons2.setToDead();
            shoes.setToDead();

            // Restores the Giant drawing scale that was cleared above.
            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.GIANT].status)
            {

                giantScale = 0.5f;


            }

            // The new player and screen start without the bought upgrades, so the applied ones
            // are given back here.
            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.SPEED].status)
            {
                // Reapplies Speed, High Jump and Feather Fall to the new player or screen; items
                // still at HAVE are applied by Update instead.
                thePlayer.SetSpeedArray();
            }

            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.HIGHJUMP].status)
            {
                thePlayer.SetJumpSpeedArray();
            }

            if (SHOPITEMSTATUS.APPLIED == Global.attributes[Global.SHOPITEMS.FEATHERFALL].status)
            {
                MAXYSPEED = 10;
            }

            // Respawn at a checkpoint: platforms and every world pool are shifted by the stored
            // position, and the distance starts at its X so the level end stays at the same point.
            if (Global.currentCheckPointPosition.X > 0)
            {
                platformContainer.SetPlatformPositon(Global.currentCheckPointPosition);
                // Shoes and projectile pools are not shifted; every slot in them was marked dead
                // above.
                enemies1.SetObjectPositon(Global.currentCheckPointPosition);
                enemies2.SetObjectPositon(Global.currentCheckPointPosition);
                enemies3.SetObjectPositon(Global.currentCheckPointPosition);
                enemies4.SetObjectPositon(Global.currentCheckPointPosition);
                enemies5.SetObjectPositon(Global.currentCheckPointPosition);
                enemies6.SetObjectPositon(Global.currentCheckPointPosition);

                foreGroundObjects.SetObjectPositon(Global.currentCheckPointPosition);
                largeForeGroundObject.SetObjectPositon(Global.currentCheckPointPosition);

                checkPoints.SetObjectPositon(Global.currentCheckPointPosition);
                dietPills.SetObjectPositon(Global.currentCheckPointPosition);
                money.SetObjectPositon(Global.currentCheckPointPosition);

                shops.SetObjectPositon(Global.currentCheckPointPosition);

                currentLevelXPosition = (int)(Global.currentCheckPointPosition.X);
            }

        }
        /// <summary>
        /// Stops the music and the run, land and jump instances; one-shot effects started with
        /// Play() are not stopped here.
        /// </summary>
        public void StopSound()
        {
            musicInstance.Stop();
            soundEffectInstances[0].Stop();
            soundEffectInstances[1].Stop();
            soundEffectInstances[2].Stop();

        }

        /// <summary>
        /// Recreates enemy pools 1 to 5 for the current level, without the checkpoint offset that
        /// LoadLevelData applies.
        /// </summary>
        public void ReloadEnemies()
        {

            enemies1 = new GameObject(content, //FileLibary
                "chefman_idle_left_1",
                true,
                20,
                GameObject.objectType.enemy1,
                "EnemyOneSpriteSheet", "", 20, 20, Global.currentLevel);

            enemies2 = new GameObject(content, //FileLibary
                "sumoman_left_idle_f1",
                true,
                20,
                GameObject.objectType.enemy2,
                "EnemyTwoSpriteSheet", "", 4, 4, Global.currentLevel);

            enemies3 = new GameObject(content, //FileLibary
               "flyman_left_idle_1_f1",
               true,
               20,
               GameObject.objectType.enemy3,
               "EnemyThreeSpriteSheet", "", 4, 4, Global.currentLevel);

            enemies4 = new GameObject(content, //FileLibary
               "enemy_hat_up_1",
               true,
               20,
               GameObject.objectType.enemy4,
               "EnemyFourSpriteSheet", "", 4, 4, Global.currentLevel);

            enemies5 = new GameObject(content, //FileLibary
       "tribalman_left_idle_f1",
       true,
       20,
       GameObject.objectType.enemy5,
       "EnemyFiveSpriteSheet", "", 6, 6, Global.currentLevel);
        }

        /// <summary>
        /// Writes gameData as XML to savegame.sav in the StorageDemo container, blocking until the
        /// container opens.
        /// </summary>
        private static void DoSaveGame(StorageDevice device, SaveGameData data)
        {
            // Any failure in opening, deleting, creating or writing lands in the catch below.
            try
            {
                // Open a storage container.
                IAsyncResult result =
                    device.BeginOpenContainer("StorageDemo", null, null);

                // Wait for the WaitHandle to become signaled.
                result.AsyncWaitHandle.WaitOne();

                using StorageContainer container = device.EndOpenContainer(result);

                // Close the wait handle.
                result.AsyncWaitHandle.Close();

                // The old save is deleted and recreated, so the file always holds the latest data
                // only.
                string filename = "savegame.sav";

                // Check to see whether the save exists.
                if (container.FileExists(filename))
                    // Delete it so that we can create one fresh.
                    container.DeleteFile(filename);

                // Create the file.
                using Stream stream = container.CreateFile(filename);

                // Convert the object to XML data and put it in the stream.
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                // Serializes every public field of SaveGameData that XmlSerializer handles.
                serializer.Serialize(stream, data);

                // Close the file.
                stream.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            catch (Exception)
            {
                // Report that the save failed.
                if (false == Global.saveMessageDisplayed)
                {
                    // The failure message is shown once per process; later failures are silent.
                    Global.saveMessageDisplayed = true;
                    List<string> errorMessage = new List<string>();
                    errorMessage.Add("OK");

                    // Non-blocking message box with a single OK button.
                    Guide.BeginShowMessageBox("Could Not Save",
                        "It's possible the save device is not working properly or it has been removed.  Saving has been disabled.",
                        errorMessage, 0, MessageBoxIcon.Alert, null, null);
                }


            }
        }
        #endregion Update and Draw
    }
}
