/*
 * Holds the player character's state and drawing. Its weight value indexes run and jump speeds and
 * picks the skinny, medium or fat sprite set; it also keeps two collision rectangles and runs a
 * two-phase explosion. Eat changes weight and, once it passes 5, flags tooFat and exploding. From
 * then on each DrawExplosion call advances the explosion, while Draw renders either the scaled
 * normal sprite or four flying pieces with a growing splat. UpdateFeetBoundingBox must run after
 * playerPosition changes so the intersection checks use current rectangles. Draw also reads and
 * resets previousWeight to show one transition frame when the weight class changes.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    class Player
    {
        /// <summary>
        /// Pixels trimmed from frame 0's width and height so the main collision box is smaller than
        /// the sprite.
        /// </summary>
        private const int MAINBOUNDINGBOXOFFSET = 60;
        /// <summary>
        /// Highest weight that still indexes speedArray and jumpSpeed; heavier weights use fixed
        /// fallback values.
        /// </summary>
        private const int MAXWEIGHT = 5;
        private const int NUMBEROFFRAMES = 8;

        private SoundEffect soundEffectSplat;
        /// <summary>
        /// A single playable instance of the splat sound, created once and replayed by
        /// DrawExplosion.
        /// </summary>
        private SoundEffectInstance soundInstance;

        /// <summary>
        /// True until the first Draw in the standing state. Any Draw outside the standing states
        /// sets it back to true.
        /// </summary>
        public bool firstStandFrame;
        /// <summary>
        /// Grows by 5 on both axes per second-phase DrawExplosion call and pushes the four
        /// explosion pieces diagonally apart.
        /// </summary>
        private Vector2 explosionOffset;
        /// <summary>
        /// Scale of the splat overlay. It starts at 0 and grows by 0.08 per call until it reaches
        /// at least 1.
        /// </summary>
        public float explotionHittingScreenScale;
        
        public bool stillAlive;
        public bool tooFat;

        /// <summary>
        /// Eat keeps this at 0 or above, and values above 5 set tooFat. previousWeight holds the
        /// value before the last Eat, and Draw compares the two to detect a change of sprite class.
        /// </summary>
        public int weight;
        public int previousWeight;
        
        /// <summary>
        /// Collision box for the feet; it stays empty until UpdateFeetBoundingBox first runs.
        /// </summary>
        private Rectangle feetBoundingBox;
        /// <summary>
        /// Its size is set once in the constructor; only X and Y follow the player.
        /// </summary>
        public Rectangle mainBoundingBox;

        public Vector2 playerPosition;
        
        private Texture2D playerSprite;
        private Texture2D playerSplatSprite;
        private SpriteSheetRuntime.SpriteSheet spriteSheet;

        /// <summary>
        /// Indexed by weight 0 to 5; heavier entries are slower.
        /// </summary>
        public int[] speedArray = { 475, 475, 400, 400, 350, 350 };//faster when choosing play options
        /// <summary>
        /// Jump speed for each weight 0 to 5, read by GetJumpSpeed.
        /// </summary>
        public int[] jumpSpeed = { 10, 10, 9, 9, 8, 8 };

        /// <summary>
        /// Length of explodeScale; currentExplodeScaleFrame wraps back to 0 at this value.
        /// </summary>
        private int explodeScaleFrames = 6;
        private int currentExplodeScaleFrame = 0;
        /// <summary>
        /// Counts first-phase DrawExplosion calls; once it passes 30 the second phase begins.
        /// </summary>
        private int numberOfIterations = 0;
        /// <summary>
        /// Pulse scale added to Draw's scale argument. Frame 0 applies even when the player is not
        /// exploding.
        /// </summary>
        public float[] explodeScale = { 0.85f, 0.9f, 0.95f, 0.9f, 0.85f, 0.8f };

        public bool doneWithFatExplosion = false;
        public bool exploding = false;
        /// <summary>
        /// Set once the pulsing first phase ends; from then on Draw shows the pieces and the splat.
        /// </summary>
        public bool explodingStepOneComplete = false;

        /// <summary>
        /// Starts at (600, 525) with weight 0 and loads the splat sound, the textures and the
        /// sprite sheet. The main box takes frame 0's size minus 60 in each dimension.
        /// </summary>
        public Player(ContentManager device)
        {
            playerPosition = new Vector2(600, 525);

            explosionOffset = new Vector2(0, 0);
            explotionHittingScreenScale = 0f;
            exploding = false;
            explodingStepOneComplete = false;
            doneWithFatExplosion = false;
            currentExplodeScaleFrame = 0;
            numberOfIterations = 0;
            firstStandFrame = true;

            soundEffectSplat = device.Load<SoundEffect>("Sounds/splat2");
            soundInstance = soundEffectSplat.CreateInstance();

            playerSprite = device.Load<Texture2D>("PlayerSprites\\mainCharacterSketchDraft");
            playerSplatSprite = device.Load<Texture2D>("PlayerSprites\\deathSplat");
            spriteSheet = device.Load<SpriteSheetRuntime.SpriteSheet>("PlayerSprites\\SpriteSheet");

            feetBoundingBox = new Rectangle();
            mainBoundingBox = new Rectangle(0, 0, spriteSheet.SourceRectangle(0).Width - MAINBOUNDINGBOXOFFSET, spriteSheet.SourceRectangle(0).Height - MAINBOUNDINGBOXOFFSET);

            stillAlive = true;
            tooFat = false;
            weight = 0;
            previousWeight = 0;
        }
        /// <summary>
        /// Adds 100 to every entry. Calls stack, so two calls turn 475 into 675.
        /// </summary>
        public void SetSpeedArray()
        {
            speedArray[0] += 100;
            speedArray[1] += 100;
            speedArray[2] += 100;
            speedArray[3] += 100;
            speedArray[4] += 100;
            speedArray[5] += 100;
        }
        /// <summary>
        /// Adds 2 to every jump speed; calls stack the same way as SetSpeedArray.
        /// </summary>
        public void SetJumpSpeedArray()
        {
            jumpSpeed[0] += 2;
            jumpSpeed[1] += 2;
            jumpSpeed[2] += 2;
            jumpSpeed[3] += 2;
            jumpSpeed[4] += 2;
            jumpSpeed[5] += 2;
        }
       

        /// <summary>
        /// Weight 0 to 5 indexes speedArray; for example, weight 3 gives 400 with the default
        /// table. Any heavier weight gets 760.
        /// </summary>
        public int GetMaxSpeed()
        {
            if (weight <= MAXWEIGHT)
            {
                return speedArray[weight];
            }
            else
            {
                return 760;
            }
        }

        /// <summary>
        /// Uses the same scheme as GetMaxSpeed: the table value for weight 0 to 5, otherwise 7.
        /// </summary>
        public int GetJumpSpeed()
        {
            if (weight <= MAXWEIGHT)
            {
                return jumpSpeed[weight];
            }
            else
            {
                return 7;
            }
        }

        /// <summary>
        /// Tests against the feet box as it stood at the last UpdateFeetBoundingBox call.
        /// </summary>
        public bool CheckForIntersect(Rectangle boundingRect)
        {
            if (feetBoundingBox.Intersects(boundingRect))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works like CheckForIntersect but uses the larger main box.
        /// </summary>
        public bool DetectCollisionMainBounding(Rectangle rect)
        {
            if (mainBoundingBox.Intersects(rect))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the old weight first so Draw can spot a class change. Going past 5 starts the
        /// explosion without clamping, while a result below 0 is clamped to 0. Example: weight 4
        /// eating 2 gives 6, which sets tooFat and exploding.
        /// </summary>
        public void Eat(int dmg)
        {
            previousWeight = weight;

            weight += dmg;
            if (weight > 5)
            {
                tooFat = true;
                exploding = true;
            }
            else if (weight < 0)
            {
                weight = 0;
            }
        }

        /// <summary>
        /// Advances the explosion by one step per call; Draw reads the state this leaves behind.
        /// </summary>
        public void DrawExplosion()
        {
            // Second phase: the pieces fly apart and the splat grows.
            if (explodingStepOneComplete)
            {
                //dynamic position
                explosionOffset.Y += 5;
                explosionOffset.X += 5;

                // The sound plays on each call while the splat is still growing, about 13 calls
                // (0.08 × 13 = 1.04), and only when sound effects are on.
                if (explotionHittingScreenScale < 1)
                {
                    explotionHittingScreenScale += .08f;
                    if (Global.soundEffectOn){
                        soundInstance.Play();
                        
                    }
                    
                }

                // X grows by 5 per call, so it passes 1000 after 201 second-phase calls.
                if (explosionOffset.X > 1000)
                {
                    doneWithFatExplosion = true;
                }
            }
            else
            {
                // First phase: cycles the pulse scale index through 0 to 5 and counts calls; the
                // 31st call ends the phase.
                currentExplodeScaleFrame++;
                numberOfIterations++;
                if (currentExplodeScaleFrame >= explodeScaleFrames)
                {
                    currentExplodeScaleFrame = 0;
                }
                if (numberOfIterations > 30)
                {
                    explodingStepOneComplete = true;
                }
            }
        }

        public bool TooFat()
        {
            if (tooFat)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool StillAlive()
        {
            if (stillAlive)
                return true;

            else
                return false;
        }
        /// <summary>
        /// Must be called after playerPosition changes. At the starting position (600, 525), the
        /// feet box spans X 630 to 660 and Y 525 to 575.
        /// </summary>
        public void UpdateFeetBoundingBox()
        {
            feetBoundingBox.X = (int)playerPosition.X + 30;
            feetBoundingBox.Y = (int)playerPosition.Y;
            feetBoundingBox.Width = 30;
            feetBoundingBox.Height = 50;

            mainBoundingBox.X = (int) playerPosition.X + 30;
            // Moves the main box up by frame 0's height minus 30, in line with the sprite, which
            // is drawn above playerPosition.
            mainBoundingBox.Y = (int)playerPosition.Y - spriteSheet.SourceRectangle(0).Height + 30;
        }

        /// <summary>
        /// Chooses a frame, then draws either the normal sprite or the explosion. The checks run in
        /// order: jump and shoot, stand and jump, stand and shoot, skid, stand, then moving.
        /// Weights 0 to 1 use skinny frames, 2 to 3 medium, and 4 and up fat.
        /// </summary>
        public void Draw(SpriteBatch sb, GameTime gameTime, bool jumping, bool standing, bool goingRight, bool shooting, bool skidding, float scale)
        {
            // The animation frame comes from the game clock. Example: at 20 fps and 1.37 s, 27 % 8
            // gives frame 3.
            float totalTime = (float)gameTime.TotalGameTime.TotalSeconds;
            // Frames per second of game time; numberOfFrame is the cycle length of the chosen
            // animation.
            int frameRate = 20;
            int numberOfFrame = 8;
            int spriteIndex = spriteSheet.GetIndex("skinnyPlayer1");
            
            if (jumping && shooting)
            {
                if (weight == 0 || 1 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("skinnyPlayerJumpShoot");
                    
                }
                else if (2 == weight || 3 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("mediumPlayerJumpShoot");
                }
                else
                {
                    spriteIndex = spriteSheet.GetIndex("fatPlayerJumpShoot");
                }
            }
            else if (standing && jumping)
            {
                if (weight == 0 || 1 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("skinnyPlayerJump");
                }
                else if (2 == weight || 3 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("mediumPlayerJump");
                }
                else
                {
                    spriteIndex = spriteSheet.GetIndex("fatPlayerJump");
                }
            }
            else if (shooting && standing)
            {

                if (weight == 0 || 1 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("skinnyPlayerStandShoot");
                }
                else if (2 == weight || 3 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("mediumPlayerStandShoot");
                }
                else
                {
                    spriteIndex = spriteSheet.GetIndex("fatPlayerStandShoot");
                }
            }
            else if (skidding)
            {
                if (weight == 0 || 1 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("skinnyPlayerSkid");
                }
                else if (2 == weight || 3 == weight)
                {
                    spriteIndex = spriteSheet.GetIndex("mediumPlayerSkid");
                }
                else
                {
                    spriteIndex = spriteSheet.GetIndex("fatPlayerSkid");
                }
            }
            else if (standing)
            {
                // The first standing Draw shows skinnyPlayerStand1 at any weight. Later calls
                // cycle through 10 standing frames; for example, 27 % 10 gives frame 7 at 1.37 s.
                if (firstStandFrame)
                {
                    numberOfFrame = 4;
                    firstStandFrame = false;
                    spriteIndex = spriteSheet.GetIndex("skinnyPlayerStand1");
                }
                else
                {
                    numberOfFrame = 10;
                    if (weight == 0 || 1 == weight)
                    {
                        spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("skinnyPlayerStand1");
                    }
                    else if (2 == weight || 3 == weight)
                    {
                        spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("mediumPlayerStand1");
                    }
                    else
                    {
                        spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("fatPlayerStand1");
                    }
                }
            }
            else
            {
                // Leaving the standing states re-arms the single first-stand frame.
                firstStandFrame = true;
                numberOfFrame = 8;
                if (weight == 0 || 1 == weight)
                {
                    if (jumping) 
                    {
                        if (shooting)
                        {
                            spriteIndex = spriteSheet.GetIndex("skinnyPlayerJumpShoot");
                        }
                        else{
                            spriteIndex = spriteSheet.GetIndex("skinnyPlayerJump");
                        }
                    }
                    else
                    {
                        if (shooting)
                        {   // return to non-shoot frames first
                            // While previousWeight is outside 0 to 1, spriteIndex keeps its
                            // default skinnyPlayer1 frame. Only the non-shooting branch below
                            // updates previousWeight.
                            if (previousWeight != 0 && previousWeight != 1)
                            {
                                //Takes two cycles to get the correct sprite to put back to running
                            }
                            else
                            {
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("skinnyPlayerShoot1");
                            }                            
                        }
                        else
                        {
                            // On a fresh change into the skinny class, this shows skinnyPlayer1
                            // once and syncs previousWeight, so the next call animates.
                            if (previousWeight != 0 && previousWeight != 1)
                            {
                                // return to non weight frames first
                                previousWeight = weight;
                                spriteIndex = spriteSheet.GetIndex("skinnyPlayer1");
                            }
                            else
                            {
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("skinnyPlayer1");
                            }
                        }
                    }
                }
                else if (2 == weight || 3 == weight)
                {
                    if (jumping) 
                    {
                        if (shooting)
                        {
                            spriteIndex = spriteSheet.GetIndex("mediumPlayerJumpShoot");
                        }
                        else{
                            spriteIndex = spriteSheet.GetIndex("mediumPlayerJump");
                        }
                        
                    }
                    else
                    {
                        if (shooting)
                        {
                            // When weight has just entered 2 to 3, this shows the first frame for
                            // one call and syncs previousWeight before animating.
                            if (previousWeight != 2 && previousWeight != 3)
                            {
                                previousWeight = weight; // return to non-shoot frames first
                                spriteIndex = spriteSheet.GetIndex("mediumPlayerShoot1");
                            }
                            else
                            {
                                //Ready to play shooting sprites
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("mediumPlayerShoot1");
                            }
                        }
                        else
                        {
                            if (previousWeight != 2 && previousWeight != 3)
                            {
                                previousWeight = weight; // return to non weight frames first
                                spriteIndex = spriteSheet.GetIndex("mediumPlayer1"); 
                            }
                            else
                            {
                                //Ready to play running sprites
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("mediumPlayer1");
                            }
                        }                        
                    }
                }
                else if (4 <= weight)
                {
                    if (jumping) 
                    {
                        if (shooting)
                        {
                            spriteIndex = spriteSheet.GetIndex("fatPlayerJumpShoot");
                        }
                        else
                        {
                            spriteIndex = spriteSheet.GetIndex("fatPlayerJump");
                        }
                        
                    }
                    else
                    {
                        if (shooting)
                        {
                            // Uses the same one-call transition for the fat class, which also
                            // covers weights above 5.
                            if (previousWeight != 4 && previousWeight != 5)
                            {
                                previousWeight = weight; // return to non-shoot frames first
                                spriteIndex = spriteSheet.GetIndex("fatPlayerShoot1");
                            }
                            else
                            {
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("fatPlayerShoot1");
                            }
                        }
                        else
                        {
                            if (previousWeight != 4 && previousWeight != 5)
                            {
                                previousWeight = weight; // return to non-shoot frames first
                                spriteIndex = spriteSheet.GetIndex("fatPlayer1");
                            }
                            else
                            {
                                spriteIndex += (int)(totalTime * frameRate) % numberOfFrame + spriteSheet.GetIndex("fatPlayer1");
                            }
                        }
                    }
                }
            }
            //CODE FOR EXPLOSION
            if (exploding && explodingStepOneComplete)
            {
                //Draw Main Sprite 4 times, split in 4 quads
                if (goingRight)
                {                                           //boundingrect         //GetCorner   //COLOR         //rotattion //origin                            //how to draw       //layerdepth                  
                    // Each 45 by 75 piece is pushed diagonally away from playerPosition by
                    // explosionOffset, so the four pieces move toward the four corners.
                    sb.Draw(spriteSheet.Texture,         new Rectangle((int)(playerPosition.X - explosionOffset.X), (int)(playerPosition.Y - explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("TopLeftExplode")), Color.White, 0, new Vector2(0, 150), SpriteEffects.None, 0);
                    sb.Draw(spriteSheet.Texture,         new Rectangle((int)(playerPosition.X + explosionOffset.X), (int)(playerPosition.Y - explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("TopRightExplode")), Color.White, 0, new Vector2(0, 150), SpriteEffects.None, 0);
                    sb.Draw(spriteSheet.Texture,         new Rectangle((int)(playerPosition.X - explosionOffset.X), (int)(playerPosition.Y + explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("BottomLeftExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.None, 0);
                    sb.Draw(spriteSheet.Texture,         new Rectangle((int)(playerPosition.X + explosionOffset.X), (int)(playerPosition.Y + explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("BottomRightExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.None,0);
                }
                else
                {
                    // Draws the same four pieces mirrored when the player faces left.
                    sb.Draw(spriteSheet.Texture,          new Rectangle((int)(playerPosition.X - explosionOffset.X), (int)(playerPosition.Y - explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("TopLeftExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.FlipHorizontally, 0);
                    sb.Draw(spriteSheet.Texture,          new Rectangle((int)(playerPosition.X + explosionOffset.X), (int)(playerPosition.Y - explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("TopRightExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.FlipHorizontally, 0);
                    sb.Draw(spriteSheet.Texture,          new Rectangle((int)(playerPosition.X - explosionOffset.X), (int)(playerPosition.Y + explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("BottomLeftExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.FlipHorizontally, 0);
                    sb.Draw(spriteSheet.Texture,          new Rectangle((int)(playerPosition.X + explosionOffset.X), (int)(playerPosition.Y + explosionOffset.Y), 45, 75), spriteSheet.SourceRectangle(spriteSheet.GetIndex("BottomRightExplode")), Color.White, 0, new Vector2(0,150), SpriteEffects.FlipHorizontally, 0);
                }
                    //wipe originalPlayer sprite from screen
                    sb.Draw(playerSplatSprite, playerPosition, null, Color.White, 0, new Vector2(640, 360), explotionHittingScreenScale, SpriteEffects.None, 1);
            }
            else //draw normal sprite
            {
                if (goingRight)
                {
                    // The scale is the pulse value plus the argument; for example, 0.85 + 0.1 =
                    // 0.95 at pulse frame 0.
                    sb.Draw(spriteSheet.Texture, playerPosition, spriteSheet.SourceRectangle(spriteIndex), Color.White, 0f, new Vector2(0, 150), explodeScale[currentExplodeScaleFrame] + scale, SpriteEffects.None, 1f);
                }
                else
                {
                    // Facing left mirrors the same frame horizontally.
                    sb.Draw(spriteSheet.Texture, playerPosition, spriteSheet.SourceRectangle(spriteIndex), Color.White, 0f, new Vector2(0, 150), explodeScale[currentExplodeScaleFrame] + scale, SpriteEffects.FlipHorizontally, 1f);
                }
            }
        }
    }
}
