/*
 * Manages a pool of 1000 game entities of one kind per instance (an enemy type, a thrown object, a
 * pickup or a scenery item), loading their textures and, for most kinds, their start positions
 * from a per-level XML file. Each entity is an anObject entry in the public objects array, and
 * callers address it by index, usually through a parameter named whichEnemy. Each frame a caller
 * moves an entity with one of the UpdateSpecific methods and then calls DrawSpecific, which also
 * runs the timed attack animation and raises throwNow when an attack completes. The caller reads
 * throwNow through GetThrowNowFlag and clears it with SetThrowNowFLag, and StartThrow places a
 * thrown object near a given position. Two independent cursors choose slots: numberOfObjects for
 * loaded and created objects, and activeWeaponCounter for thrown ones.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SpriteSheetRuntime;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// typeOfObject, the textures, the sprite sheet and the bounding-box offset are shared by every
    /// slot, while per-slot state lives in objects. No method range-checks its index, so any value
    /// outside 0..999 throws.
    /// </summary>
    class GameObject
    {
       // #################################### GLOBAL VARIABLES #########################################
       // This data type holds enemies structural information
       public  struct anObject
        {
            // Enemy attributes and position
            public Vector2 position;
            public int damage;
            /// <summary>
            /// Holds four entries: index 0 is loaded by the constructor and 1 to 3 by
            /// LoadAdditionalImages. whichTexture selects the entry that sets the draw size and the
            /// bounding-box height.
            /// </summary>
            public Texture2D[] objectTextures;
            /// <summary>
            /// Collision rectangle, inset from the sprite by mainBoundingBoxOffset; the update
            /// methods recompute its X and Y from position.
            /// </summary>
            public Rectangle mainBoundingBox;
            /// <summary>
            /// Starts at 100 for enemy6 and at 1 for every other type. The object dies once the
            /// damage methods bring it to zero or below.
            /// </summary>
            public int remainingLife;
            /// <summary>
            /// This flag gates updating, drawing and collision. CreateNewObject and StartThrow
            /// overwrite their next slot without checking it.
            /// </summary>
            public bool stillAlive;
            public float rotation;
            /// <summary>
            /// Raised by DrawSpecific when an attack cycle completes, then read and cleared by the
            /// caller through GetThrowNowFlag and SetThrowNowFLag.
            /// </summary>
            public bool throwNow;
            /// <summary>
            /// Latch for the attack cycle in DrawSpecific, set together with throwNow. It is
            /// cleared while an enemy waits out actionSpeed, or by the fallback branch when the
            /// sheet index is 0.
            /// </summary>
            public bool thrown;
            /// <summary>
            /// Signed X travel. Thrown objects add their movement and are retired past ±1200 by
            /// killObject, while enemy2 uses it as a charge offset that swings between about -150
            /// and 0.
            /// </summary>
            public float distanceTraveled;
            /// <summary>
            /// Set by a lethal inflictDamageSpecificWithExplosion while stillAlive stays true.
            /// Collision ignores exploding objects, and DrawSpecific draws four pieces instead of
            /// the sprite.
            /// </summary>
            public bool exploding;
            /// <summary>
            /// Grows by 10 on both axes per DrawExpolsion call; the explosion pieces are drawn this
            /// far from position.
            /// </summary>
            public Vector2 explosionOffset;
            public bool doneWithExploding;
            public bool facingRight;
            /// <summary>
            /// Holds -1, 0 or 1 for thrown objects and starts at -1. StartThrow sets it from the
            /// caller's facing value or from the player's side.
            /// </summary>
            public int movementDirection;
            public Vector2 startPosition;
            /// <summary>
            /// Limit on travel along X measured from startPosition, tested by MaxDistanceReached.
            /// </summary>
            public float maxDistance;
            /// <summary>
            /// This class writes it only in CreateNewObject and StartThrow; GetSpeed returns it.
            /// </summary>
            public float speed;
            /// <summary>
            /// While true, the enemy3 and enemy6 updates add to Y; each flips it at its own
            /// vertical limits. It starts true.
            /// </summary>
            public bool goingUp;
            /// <summary>
            /// Starts true, so enemy2's first charge step moves left; DrawSpecific shows enemy2's
            /// attack sprite while it is set.
            /// </summary>
            public bool chargeLeft;
            /// <summary>
            /// Index into objectTextures, which must be 0 to 3 and point at a loaded entry.
            /// </summary>
            public int whichTexture;
            /// <summary>
            /// Seconds that must pass after lastAction before DrawSpecific starts the next attack
            /// animation.
            /// </summary>
            public float actionSpeed;
            /// <summary>
            /// Total game time at which the last attack cycle completed; it starts at zero, so the
            /// first wait is measured from the start of the game.
            /// </summary>
            public TimeSpan lastAction;
            /// <summary>
            /// Set when the idle loop reaches phase 0 after the wait, so an attack animation begins
            /// on its first frame.
            /// </summary>
            public bool startAnimation;
            /// <summary>
            /// Set to -1 when the player is left of the enemy and 1 when right, recomputed on every
            /// draw; enemy4 also uses 0 inside its 200-pixel band. GetFacing returns this value.
            /// </summary>
            public int facing;
            /// <summary>
            /// Marks that the attack animation has shown its last frame; the next phase 0 then
            /// completes the attack.
            /// </summary>
            public bool lastAnimationFrame;
            public bool bloodDrawn;
            public float bloodScale;
            /// <summary>
            /// Index 0..2 into bloodSplat, picked once per slot at construction.
            /// </summary>
            public int currentBloodPosition;
            /// <summary>
            /// Where the object stood at the lethal explosive hit; the blood splat is drawn
            /// relative to this point.
            /// </summary>
            public Vector2 explodingPosition;
            /// <summary>
            /// Blood opacity: set to 255 on a lethal explosive hit and lowered by 10 on each draw.
            /// </summary>
            public byte bloodAlpha;
            /// <summary>
            /// Mode given to UpdateSpecificEnemy6 (1, 2 or 3) and read back by DrawSpecific to
            /// choose frame counts and sprites.
            /// </summary>
            public int state;
            /// <summary>
            /// Horizontal patrol flag for enemy6, set above X 1000 and cleared below X 600.
            /// </summary>
            public bool goingLeft;
        }
 
        //#################################### GLOBAL CONSTANTS ######################
 
        // This enum is for the different types of enemies
        public enum objectType
        {
            /// <summary>
            /// The class stores the member name rather than the number: ot.ToString() becomes
            /// typeOfObject, which builds sprite-sheet frame names and is compared in DrawSpecific
            /// and killObject. Renaming a member therefore changes those lookups.
            /// </summary>
            enemy1 = 0, // Had Bottle
            enemy2 = 1, // Sumo
            enemy3 = 2, // Had Bottle (darker)
            enemy4 = 3, // thief
            enemy5 = 4, // Tribal
            enemy6 = 5, // witch
            enemy7 = 6, // enemy
            weapon = 7,
            weapon3 = 8,
            powerBar = 9,
            dietPill = 10,
            invinsibility = 11,
            foreGroundItem = 12,
            largeForeGroundItem = 13,
            checkPoint = 14,
            shop = 15,
            money = 16,
            /// <summary>
            /// The constructor gives witch no position file and 1 life, and DrawSpecific handles it
            /// through its fallback branch rather than the enemy6 code.
            /// </summary>
            witch = 17
        }
 

        // ############################################## GLOBAL CONSTANTS ###########################################
        private const int MAXNUMBEROFOBJECTS = 1000;  // Nuber of object in game at any one time. This overrides number of enemies
        /// <summary>
        /// Apart from its name, its only use below is as the step by which bloodAlpha fades on each
        /// draw.
        /// </summary>
        private const int MAXNUMBEROFTEXTURES = 10;  // For some enermies levels of movement
        private const int DIRECTIONTHRESHOLDDISTANCE = 200; // Forcing enemy to change directions of player
        // ############################################## GLOBAL VARIABLES ###########################################
 
        private string typeOfObject;   // The type of object. Enemy or a weapon
        /// <summary>
        /// Only StartThrow advances it, independently of numberOfObjects. Thrown objects therefore
        /// start at slot 0 and can overwrite slots filled by LoadObjects or CreateNewObject.
        /// </summary>
        private int activeWeaponCounter = 0; // Keeps track of the current weapon. Weapon are rolling similar to Arrow firing in Hide a seek game. The first arrow aimed is the first to return
        /// <summary>
        /// Half the offset is applied on each side: a 64×32 texture with offset 8 gives a 56×24
        /// box, set 4 pixels in from the sprite's edges.
        /// </summary>
        private int mainBoundingBoxOffset = 0; // Offset required for the dimensions of the sprite. I the the case of an 64*32 sprite to make sure the bounding box is relative to the image and not the whole sprite. Slightly smaller then the height
        /// <summary>
        /// Three blood textures, loaded from PlayerSprites whatever directoryName is.
        /// </summary>
        private Texture2D[] bloodSplat;
        /// <summary>
        /// Loaded only when spriteSheetRequired is true. The flag later passed to DrawSpecific must
        /// match, or that method reads a null sheet.
        /// </summary>
        private SpriteSheet spriteSheet;
        bool lastFrameType1 = true;
        /// <summary>
        /// One generator shared by the action-speed rolls, the blood choice and enemy6 spawn
        /// positions.
        /// </summary>
        private Random rNumber = new Random();
        /// <summary>
        /// Slot cursor shared by two methods. LoadObjects fills the slot it points at and advances
        /// after each Enemy entry, while CreateNewObject advances before writing.
        /// </summary>
        private int numberOfObjects = 0;

        // These are the arrays of the current enemies
        public anObject[] objects;

 
 
        //############################################## GLOBAL FUNCTIONS ########################################
        #region 000 INIATIATION AND DECLARATION
        // This function sets up the array by assigning the texture to the arrays image
        public GameObject(ContentManager device, string img, bool spriteSheetRequired, int offset, GameObject.objectType ot, string spriteSheetName, string directoryName, int minActionSpeed, int maxActionSpeed, int level)
        {
            // Only the empty string falls back to PlayerSprites. A null directoryName passes this
            // test, and the concatenation then leaves img without a folder.
            if ("" == directoryName)
           { 
               directoryName = "PlayerSprites\\";
           }

            mainBoundingBoxOffset = offset;
            bloodSplat = new Texture2D[3];
            bloodSplat[0] = device.Load<Texture2D>(@"PlayerSprites\blood1");
            bloodSplat[1] = device.Load<Texture2D>(@"PlayerSprites\blood2");
            bloodSplat[2] = device.Load<Texture2D>(@"PlayerSprites\blood3");

            // The array is allocated in full, so every index below 1000 is valid. Every slot
            // starts dead and becomes active only when it is loaded, created or thrown.
            objects = new anObject[MAXNUMBEROFOBJECTS];
            for (int i = 0; i < MAXNUMBEROFOBJECTS; i++)
            {
                objects[i].whichTexture = 0;
                objects[i].objectTextures = new Texture2D[4];
                // ContentManager caches assets by name, so these 1000 loads return one shared
                // texture.
                objects[i].objectTextures[objects[i].whichTexture] = device.Load<Texture2D>(directoryName + img);
                objects[i].damage = 1;
                // The box size comes from texture 0 minus the offset, and its position stays at
                // 0,0 until LoadObjects or an update method moves it.
                objects[i].mainBoundingBox = new Rectangle(0, 0, objects[i].objectTextures[objects[i].whichTexture].Width - mainBoundingBoxOffset, objects[i].objectTextures[objects[i].whichTexture].Height - mainBoundingBoxOffset);
                if (ot == objectType.enemy6)
                {
                    objects[i].remainingLife = 100;
                }
                else
                {
                    objects[i].remainingLife = 1;
                }
                objects[i].stillAlive = false;
                objects[i].rotation = 0;
                objects[i].throwNow = false;
                objects[i].thrown = false;
                objects[i].distanceTraveled = 0;
                objects[i].exploding = false;
                objects[i].explosionOffset = new Vector2();
                objects[i].doneWithExploding = false;
                objects[i].facingRight = true;
                objects[i].goingUp = true;
                objects[i].chargeLeft = true;
                // Default for thrown objects whose StartThrow branch does not set a direction.
                objects[i].movementDirection = -1;
                // The division is between ints before the float conversion, so a draw of 10 gives
                // 2 seconds, not 2.5. Next excludes maxActionSpeed and throws if the minimum is
                // larger.
                objects[i].actionSpeed = rNumber.Next(minActionSpeed, maxActionSpeed) / 4;
                
                objects[i].startAnimation = false;
                objects[i].lastAnimationFrame = false;
                objects[i].bloodDrawn = false;
                objects[i].bloodScale = 0F;
                // Next excludes its upper bound, so 3 lets any of the three blood textures be chosen.
                objects[i].currentBloodPosition = rNumber.Next(0, 3);
                objects[i].explodingPosition = new Vector2();
            }
            // Stored as text; each later type test compares against an enum name converted the
            // same way.
            typeOfObject = ot.ToString();

            if (spriteSheetRequired)
            {
                spriteSheet = device.Load<SpriteSheet>("PlayerSprites\\" + spriteSheetName);
            }

            // money has its own if, and the chain below has no money branch, so it still loads one
            // file. Types without a branch (weapon, weapon3, enemy7, witch, invinsibility) load no
            // positions and keep every slot dead until CreateNewObject or StartThrow.
            if (ot == objectType.money)
            {
                LoadObjects("moneyPosition", level);
            }

            // Each string is a file's base name; LoadObjects appends the level number and ".xml"
            // and looks in that level's folder.
            if (ot == objectType.dietPill)
            {
                LoadObjects("DietPillPosition", level);
            }else if(ot == objectType.powerBar)
            {
                LoadObjects("PowerBarPosition", level);
            }else if(ot == objectType.enemy1)
            {
                LoadObjects("Enemy1Position", level);
            }else if(ot == objectType.enemy2)
            {
                LoadObjects("Enemy2Position", level);
            }
            else if (ot == objectType.enemy3)
            {
                LoadObjects("Enemy3Position", level);
            }
            else if (ot == objectType.enemy4)
            {
                LoadObjects("Enemy4Position", level);
            }
            else if (ot == objectType.enemy5)
            {
                LoadObjects("Enemy5Position", level);
            }
            else if (ot == objectType.enemy6)
            {
                LoadObjects("enemy6Position", level);
            }
            else if (ot == objectType.foreGroundItem)
            {
                LoadObjects("foreGrounObjectPosition", level);
            }
            else if (ot == objectType.largeForeGroundItem)
            {
                LoadObjects("largeForeGroundObjectPosition", level);
            }
            else if (ot == objectType.checkPoint)
            {
                LoadObjects("checkPointPosition", level);
            }
            else if (ot == objectType.shop)
            {
                LoadObjects("storePosition", level);
            }
        }

        /// <summary>
        /// Returns the speed stored by CreateNewObject or StartThrow, or 0 for a slot neither has
        /// touched.
        /// </summary>
        public float GetSpeed(int whichShoe)
        {
            return objects[whichShoe].speed;
        }
        /// <summary>
        /// A value of zero or less means a damage method has ended the object.
        /// </summary>
        public int GetRemainingLife(int whichEnemy)
        {
            return objects[whichEnemy].remainingLife;
        }

        // This function is to load in more images
        public void LoadAdditionalImages(ContentManager device, string image1, string image2, string image3, string directoryName)
        {
            // Uses a fresh generator separate from rNumber, and gives every slot a random texture
            // from 0 to 3, because Next excludes 4.
            Random textureRandom = new Random();
            for (int i = 0; i < MAXNUMBEROFOBJECTS; i++)
            {
                objects[i].whichTexture = textureRandom.Next(0, 4);
                // Slot 0 keeps the constructor's image. Before this call entries 1 to 3 are null,
                // so a whichTexture above 0 would fail when the texture's size is read.
                objects[i].objectTextures[1] = device.Load<Texture2D>(directoryName + image1);
                objects[i].objectTextures[2] = device.Load<Texture2D>(directoryName + image2);
                objects[i].objectTextures[3] = device.Load<Texture2D>(directoryName + image3);
            }
        }
        /// <summary>
        /// No range check: the value must be 0..3 and must name an entry already loaded.
        /// </summary>
        public void SetWhichTexture(int whichEnemy, int whichTexture)
        {
            objects[whichEnemy].whichTexture = whichTexture;
        }
        #endregion

        #region 001 MOVEMENT
        // This function updates the enemies position based on the static information given.
        public void CreateNewObject(float x, float y, bool direction, float distance, float currentSpeed)
        {
            // The cursor advances before writing. On a fresh pool the first object lands in slot
            // 1, and after five loaded entries in slots 0..4 the cursor is 5 and the new object
            // goes to slot 6.
            numberOfObjects++;
            // After wrapping, the oldest slots are reused whether or not their objects are still
            // alive.
            if (numberOfObjects >= MAXNUMBEROFOBJECTS) 
            { 
                numberOfObjects = 0; 
            }

            // Only these fields are written; remainingLife, exploding, distanceTraveled and the
            // bounding box keep whatever the slot held before.
            objects[numberOfObjects].facingRight = direction;
            objects[numberOfObjects].stillAlive = true;
            objects[numberOfObjects].position.X = x;
            objects[numberOfObjects].position.Y = y;
            // MaxDistanceReached measures travel from this point.
            objects[numberOfObjects].startPosition = objects[numberOfObjects].position;
            objects[numberOfObjects].maxDistance = distance;
            objects[numberOfObjects].speed = currentSpeed;
        }

        // This function returns true if the enemy is at the max distance
        public bool MaxDistanceReached(int whichShoe)
        {
            // Travel counts only in the facing direction, so backward movement never reaches the
            // limit. Example: start X 100, maxDistance 150, facing right gives 150 at X 250, which
            // is not greater, so false; at X 251 it returns true.
            if (objects[whichShoe].facingRight)
            {
                if (objects[whichShoe].maxDistance < objects[whichShoe].position.X - objects[whichShoe].startPosition.X)
                {
                    return true;
                }
            }
            else
            {
                if (objects[whichShoe].maxDistance < objects[whichShoe].startPosition.X - objects[whichShoe].position.X)
                {
                    return true;
                }
            }
            return false;
        }
        public bool FacingRight(int whichObject)
        {
            return objects[whichObject].facingRight;
        }
        #endregion

        #region 002 XML LOADING      
        // This function load objects form the XML file
        private void LoadObjects(string fileName, int level)
        {
            // Fragment conformance accepts several top-level elements. Whitespace and comments are
            // skipped, so one Read after XPos or YPos lands on its text.
            XmlReaderSettings readerSettings = new XmlReaderSettings();

            readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            readerSettings.CloseInput = true;


            // The path is built from the level number twice, once as a folder and once as a file
            // suffix. For example, level 2 and "Enemy1Position" open
            // Content\DataFiles\level2\Enemy1Position2.xml. A missing file makes OpenStream
            // throw, so every type that loads positions needs a file for every level.
            using XmlReader reader = XmlReader.Create(TitleContainer.OpenStream("Content\\DataFiles\\" + "level" + level + "\\" + fileName + level + ".xml"), readerSettings);


            string element;



            // The file is read as a flat stream: XPos and YPos write into the slot at
            // numberOfObjects, and the closing Enemy tag commits that slot and moves the cursor.
            // For example, <Enemy><XPos>300</XPos><YPos>400</YPos></Enemy> fills one slot at
            // 300,400; coordinates given after an Enemy closes go into the next slot.
            while (reader.Read())
            {
                element = reader.Name;
                if (XmlNodeType.EndElement == reader.NodeType)
                {
                    if (reader.Name == "Enemy") // the current node came to the end, begin filling the structure's member
                    {
                        // Here the box's top-left corner is the position itself, without the
                        // height and offset shifts the update methods apply; the first update call
                        // moves it.
                        objects[numberOfObjects].mainBoundingBox = new Rectangle((int)objects[numberOfObjects].position.X, (int)objects[numberOfObjects].position.Y, objects[numberOfObjects].objectTextures[objects[numberOfObjects].whichTexture].Width - mainBoundingBoxOffset, objects[numberOfObjects].objectTextures[objects[numberOfObjects].whichTexture].Height - mainBoundingBoxOffset);
                        objects[numberOfObjects].startPosition = objects[numberOfObjects].position;
                        objects[numberOfObjects].stillAlive = true;
                        // The cursor is not wrapped here, so a file with more than 1000 Enemy
                        // entries indexes past the array and throws.
                        numberOfObjects++;
                    }

                }
                
                if (XmlNodeType.Element == reader.NodeType)
                {
                    if (element == "XPos") //it's the X position
                    {
                        // The reader moves onto the text node. int.Parse throws on an empty
                        // element or a non-integer such as 12.5.
                        reader.Read();
                        objects[numberOfObjects].position.X = int.Parse(reader.Value);
                    }

                    if (element == "YPos") //it's the Y position
                    {
                        reader.Read();
                        objects[numberOfObjects].position.Y = int.Parse(reader.Value);
                    }
                }
               
            }
          
        }
       #endregion

        #region 003 COLLISTION DETECTION

        // This function returns the main bounding box of the object which uses the enemy ID. 
        public Rectangle GetMainBoundingBox(int whichEnemy)
        {
            // Returns the box as last set; it follows position only after an update method has run
            // for this slot.
            return objects[whichEnemy].mainBoundingBox;
        }

        //This function detects if the bounding box for "specific enemy" collides with the bounding box of entereds rectangle
        public bool DetectCollisionSpecific(Rectangle rect, int whichEnemy)
        {
            // Dead and exploding objects never report a collision, so an enemy is not hit again
            // while its explosion plays.
            if (objects[whichEnemy].stillAlive && !objects[whichEnemy].exploding)
            {
                if (objects[whichEnemy].mainBoundingBox.Intersects(rect)) return true;
            }
            return false;
        }
        // This function returns if a particular enemy is alive
        #endregion

        #region 004 ATTACK AND DAMAGE
        public bool GetStillAlive(int whichEnemy)
        {
            return objects[whichEnemy].stillAlive;
        }

        // This function inflicts damage to a specific object. This console doesn't have any images of explosions
        public void inflictDamageSpecific(int dmg, int whichEnemy)
        {
            // Life can go below zero. With the default life of 1 any hit of 1 or more kills;
            // enemy6, with 100, dies on the 34th hit of 3, which leaves it at -2.
            objects[whichEnemy].remainingLife -= dmg;
            if (0 >= objects[whichEnemy].remainingLife)
            {
                objects[whichEnemy].stillAlive = false;
                // Clearing throwNow keeps a pending attack from being launched by an enemy that
                // has just died.
                objects[whichEnemy].throwNow = false;
            }
        }
        // This function inflicts damage to a specific object with an explosion.
        public void inflictDamageSpecificWithExplosion(int dmg, int whichEnemy)
        {
            // Unlike inflictDamageSpecific, this leaves stillAlive true, and DrawExpolsion removes
            // the object later. A further lethal hit while exploding runs these lines again,
            // moving explodingPosition and resetting bloodAlpha to 255.
            objects[whichEnemy].remainingLife -= dmg;
            if (0 >= objects[whichEnemy].remainingLife)
            {
                objects[whichEnemy].exploding = true;
                objects[whichEnemy].throwNow = false;
                objects[whichEnemy].explodingPosition = objects[whichEnemy].position;
                objects[whichEnemy].bloodAlpha = 255;
            }
        }

        // This function acts as an update in drawing the explosion
        public void DrawExpolsion(int whichEnemy)
        {
            // This method draws nothing; it advances the offset that DrawSpecific uses to place
            // the pieces. The update methods call it once per call while the object is exploding.
            objects[whichEnemy].explosionOffset.Y += 10;
            objects[whichEnemy].explosionOffset.X += 10;
            // The test is strict, so the offset reaches 1010 on the 101st call, and that call
            // kills the object.
            if (1000 < objects[whichEnemy].explosionOffset.X)
            {
                objects[whichEnemy].stillAlive = false;
                objects[whichEnemy].throwNow = false;
            }
        }
        #endregion

        #region 005 MISC
        // This function updates the "specific" items
        public void UpdateSpecificEnemy2(GameTime time, Vector2 speed, Vector2 direction, int whichEnemy, Vector2 playerPos)
        {
            // Exploding enemies stop moving. The explosion step below sits outside this test and
            // runs whenever exploding is true.
            if (objects[whichEnemy].stillAlive && !objects[whichEnemy].exploding)
            {
                // Every update method shares this horizontal drift of speed.X × direction.X pixels
                // per second. For example, 200 × -1 over a 1/60 s frame moves about 3.3 pixels
                // left.
                objects[whichEnemy].position.X = objects[whichEnemy].position.X + (speed.X * direction.X * (float)time.ElapsedGameTime.TotalSeconds);
                
                // Charge at player
                if (Math.Abs(playerPos.X - objects[whichEnemy].position.X) < 500)
                {
                    // Between the two limits neither test fires and chargeLeft keeps its value, so
                    // each leg continues until a limit is crossed.
                    if (-150 > objects[whichEnemy].distanceTraveled)
                    {
                        objects[whichEnemy].chargeLeft = false;
                    }
                    else if (0 < objects[whichEnemy].distanceTraveled)
                    {
                        objects[whichEnemy].chargeLeft = true;
                    }
                    
                    if (!objects[whichEnemy].chargeLeft)
                    {
                      // At 60 frames per second this is 5 pixels per frame, so one 150-pixel leg
                      // takes about half a second.
                      objects[whichEnemy].distanceTraveled += 300 * (float)time.ElapsedGameTime.TotalSeconds;
                      objects[whichEnemy].position.X = objects[whichEnemy].position.X + (300 * (float)time.ElapsedGameTime.TotalSeconds);
                    }
                    else
                    {
                      objects[whichEnemy].distanceTraveled -= 300 * (float)time.ElapsedGameTime.TotalSeconds;
                      objects[whichEnemy].position.X = objects[whichEnemy].position.X - (300 * (float)time.ElapsedGameTime.TotalSeconds);
                    }
                }
                // Go back to base position
                else
                {
                    // Out of range, the enemy walks back right at the same rate until
                    // distanceTraveled is no longer negative, then stays. chargeLeft false also
                    // turns off the attack sprite in DrawSpecific.
                    objects[whichEnemy].chargeLeft = false;
                    if (0 > objects[whichEnemy].distanceTraveled)
                    {
                        objects[whichEnemy].distanceTraveled += 300 * (float)time.ElapsedGameTime.TotalSeconds;
                        objects[whichEnemy].position.X = objects[whichEnemy].position.X + (300 * (float)time.ElapsedGameTime.TotalSeconds);
                    }
                }

                // Box X is shifted in by half the offset, and box Y treats position.Y as the
                // sprite's bottom edge, matching the draw origin (0, Height). Example: position
                // (500, 400), a 64×32 texture and offset 8 give a box at (504, 372).
                objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset / 2);
                objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2);
            }
            if (objects[whichEnemy].exploding)
            {
                DrawExpolsion(whichEnemy);
            }
        }

        public void UpdateSpecificEnemy3(GameTime time, Vector2 speed, Vector2 direction, int whichEnemy)
        {
            // Here the explosion step sits inside the stillAlive test, so it stops once
            // DrawExpolsion clears stillAlive.
            if (objects[whichEnemy].stillAlive)
            {
                objects[whichEnemy].position.X = objects[whichEnemy].position.X + (speed.X * direction.X * (float)time.ElapsedGameTime.TotalSeconds);
                // Y moves between startPosition.Y and startPosition.Y + 150 at 100 pixels per
                // second. goingUp adds to Y until the difference passes 150, then Y falls until it
                // drops below 0, so one cycle takes about 3 seconds.
                if ((objects[whichEnemy].position.Y - objects[whichEnemy].startPosition.Y) > 150F)
                {
                    objects[whichEnemy].goingUp = false;
                }
                else if ((objects[whichEnemy].position.Y - objects[whichEnemy].startPosition.Y) < 0F)
                {
                    objects[whichEnemy].goingUp = true;
                }

                if (objects[whichEnemy].goingUp)
                {
                    objects[whichEnemy].position.Y = objects[whichEnemy].position.Y + (100 * (float)time.ElapsedGameTime.TotalSeconds);
                }
                else
                {
                    objects[whichEnemy].position.Y = objects[whichEnemy].position.Y - (100 * (float)time.ElapsedGameTime.TotalSeconds);
                }

                objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset / 2);
                objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2);
                if (objects[whichEnemy].exploding)
                {
                    DrawExpolsion(whichEnemy);
                }
            }
        }

        public void UpdateSpecificEnemy6(GameTime time, Vector2 speed, Vector2 direction, int whichEnemy, int state)
        {
            if (objects[whichEnemy].stillAlive)
            {
                // The state is stored before branching, so DrawSpecific sees the new state in the
                // same frame it changes.
                objects[whichEnemy].state = state;
                // In state 1, X steps one pixel per call rather than per second, so patrol speed
                // depends on the frame rate. At 60 calls per second the 400 pixels between 600 and
                // 1000 take under 7 seconds.
                if (1 == state)
                {
                    if (1000.0F < objects[whichEnemy].position.X)
                    {
                        objects[whichEnemy].goingLeft = true;
                    }
                    else if (600.0F > objects[whichEnemy].position.X)
                    {
                        objects[whichEnemy].goingLeft = false;
                    }

                    // Y moves between startPosition.Y - 200 and startPosition.Y + 200 at 100
                    // pixels per second, turning once it passes either limit.
                    if ((objects[whichEnemy].position.Y - objects[whichEnemy].startPosition.Y) > 200F)
                    {
                        objects[whichEnemy].goingUp = false;
                    }
                    else if ((objects[whichEnemy].position.Y - objects[whichEnemy].startPosition.Y) < -200F)
                    {
                        objects[whichEnemy].goingUp = true;
                    }

                    if (objects[whichEnemy].goingLeft)
                    {
                        objects[whichEnemy].position.X--;
                    }
                    else
                    {
                        objects[whichEnemy].position.X++;
                    }

                    if (objects[whichEnemy].goingUp)
                    {
                        objects[whichEnemy].position.Y = objects[whichEnemy].position.Y + (100 * (float)time.ElapsedGameTime.TotalSeconds);
                    }
                    else
                    {
                        objects[whichEnemy].position.Y = objects[whichEnemy].position.Y - (100 * (float)time.ElapsedGameTime.TotalSeconds);
                    }

                    objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset / 2);
                    objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2);
                    if (objects[whichEnemy].exploding)
                    {
                        DrawExpolsion(whichEnemy);
                    }
                }
                else if(2 == state)
                {
                    // State 2 stands still and leaves the box where it was; only a running
                    // explosion advances.
                    if (objects[whichEnemy].exploding)
                    {
                        DrawExpolsion(whichEnemy);
                    }
                }
                else if (3 == state)
                {
                    // State 3 moves right 5 pixels per call until X reaches 1000, so 998 ends at
                    // 1003. Any state other than 1, 2 or 3 changes nothing.
                    if (1000.0F > objects[whichEnemy].position.X)
                    {
                        objects[whichEnemy].position.X += 5;   
                    }

                    objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset / 2);
                    objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2);
                    if (objects[whichEnemy].exploding)
                    {
                        DrawExpolsion(whichEnemy);
                    }
                }
            }
        }

        public void UpdateSpecific(GameTime time, Vector2 speed, Vector2 direction, int whichEnemy)
        {
            // Horizontal drift and a box refresh only; Y changes only through other methods.
            if (objects[whichEnemy].stillAlive)
            {
                objects[whichEnemy].position.X = objects[whichEnemy].position.X + (speed.X * direction.X * (float)time.ElapsedGameTime.TotalSeconds);
                objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset/2);
                objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2) ;
                if (objects[whichEnemy].exploding)
                {
                    DrawExpolsion(whichEnemy);
                }
            }
        }

        // if want to get the position of the startiong object
        public Vector2 GetStartPosition(int whichEnemy)
        {
            // For a loaded object this is its XML position, and for a created object its creation
            // point. StartThrow leaves it unchanged.
            return objects[whichEnemy].startPosition;
        }
        // This funciton sets the objects position to another screen
        public void SetObjectPositon(Vector2 positionToLoad)
        {
            // Shifts every slot left by positionToLoad.X, dead or alive. Y, the boxes and
            // startPosition stay as they are, so the travel MaxDistanceReached measures changes by
            // the same amount.
            for (int i = 0; i < MAXNUMBEROFOBJECTS; i++)
            {
                objects[i].position.X -= positionToLoad.X;
            }
        }
        // This function updates the motion of an object/weapon based on speed data and time lapsed
        public void UpdateSpecificWeapon(GameTime time, Vector2 speed, Vector2 direction, int whichEnemy, bool rotate)
        {
            if (objects[whichEnemy].stillAlive)
            {
                if (rotate)
                {
                    // Spins at 20 radians per second; IncreaseRotation wraps the angle past 6.3.
                    IncreaseRotation(time, whichEnemy, 20);
                }

                // Unlike the enemy updates, this also moves Y, by speed.Y × direction.Y per
                // second.
                objects[whichEnemy].position.X = objects[whichEnemy].position.X + (speed.X * direction.X * (float)time.ElapsedGameTime.TotalSeconds);
                objects[whichEnemy].position.Y = objects[whichEnemy].position.Y + (speed.Y * direction.Y * (float)time.ElapsedGameTime.TotalSeconds);
                objects[whichEnemy].mainBoundingBox.X = (int)objects[whichEnemy].position.X + (mainBoundingBoxOffset / 2);
                objects[whichEnemy].mainBoundingBox.Y = (int)objects[whichEnemy].position.Y - objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height + (mainBoundingBoxOffset / 2);
                // Only the signed X component accumulates: a leftward object heads toward -1200
                // and a rightward one toward 1200, and vertical travel never retires it.
                objects[whichEnemy].distanceTraveled += (speed.X * direction.X * (float)time.ElapsedGameTime.TotalSeconds);
                // The check runs after every move, so the object dies on the frame it passes the
                // limit.
                killObject(whichEnemy);
            }
        }

        // Assists in determining where it is safe to draw the object(gets its direction)
        public int GetMovementDirection(int whichEnemy)
        {
            return objects[whichEnemy].movementDirection;
        }

        // Sets the Throw Now flag to false after it is grabed by main class
        public void SetThrowNowFLag(int whichEnemy)
        {
            // Call this after acting on GetThrowNowFlag. DrawSpecific sets the flag but never
            // clears it, so it would be read again on the next frame.
            objects[whichEnemy].throwNow = false;
        }

        // This function gets the throwNow flag
        public bool GetThrowNowFlag(int whichEnemy)
        {
            // A dead object always reports false, and reading the flag clears it as a side effect.
            if (objects[whichEnemy].stillAlive == false)
            {
                objects[whichEnemy].throwNow = false;
            }
            return objects[whichEnemy].throwNow;
        }
        // This Function gets the postion of an enemy for setting weapon positions at launch time
        public Vector2 GetPostion(int whichEnemy)
        {
            return objects[whichEnemy].position;
        }

        // This function increases the spin rate of an object
        public void IncreaseRotation(GameTime time, int whichEnemy, int rate)
        {
            // The angle is in radians; with rate 20 and a 1/60 s frame it grows by about 0.33.
            objects[whichEnemy].rotation += (float)(rate * time.ElapsedGameTime.TotalSeconds);
            // Past 6.3, just over one full turn, the angle resets to 0 rather than losing 2π, so
            // it steps back by up to the last increment.
            if (objects[whichEnemy].rotation > 6.3F)
            {
                objects[whichEnemy].rotation = 0F;
            }

        }

        // This safty function has all the objects set to dead
        public void setToDead()
        {
            // Clears only stillAlive. Positions, life and explosion state remain, and neither slot
            // cursor is reset.
            for (int i = 0; i < MAXNUMBEROFOBJECTS; i++)
            {
                objects[i].stillAlive = false;
            }
        }

        // This function takes out redundant weapons
        public void killObject(int whichEnemy)
        {
            // Retires objects whose signed X travel passes ±1200, for example after 6 seconds at
            // 200 pixels per second. The money, dietPill, foreGroundItem and largeForeGroundItem
            // types are never retired here.
            if ((1200 < objects[whichEnemy].distanceTraveled || -1200 > objects[whichEnemy].distanceTraveled) && typeOfObject != "money" &&
                typeOfObject != "dietPill" && typeOfObject != "foreGroundItem" && typeOfObject != "largeForeGroundItem")
            {
                objects[whichEnemy].stillAlive = false;
            }
        }

        // A get and set method to update for shooting bullets
        public int GetFacing(int whichEnemy)
        {
            // Returns the facing value written by the most recent DrawSpecific for this slot.
            return objects[whichEnemy].facing;
        }
        // This fucntion starts the weapons throw and allows caller to say whereo to start throw vector position (pos), the position of the player last seen by enemy (playerXPos)
        public void StartThrow(Vector2 pos, float playerXPos, float speed, objectType type, int facing)
        {
            // Writes the slot at activeWeaponCounter without checking whether it is alive, so
            // after 1000 throws the earliest is replaced.
            objects[activeWeaponCounter].stillAlive = true;
            objects[activeWeaponCounter].position = pos;
            objects[activeWeaponCounter].position.Y -= 50; // All weapons come out from aroudn the same position
            objects[activeWeaponCounter].speed = speed;

            
            // type is the thrower's kind rather than this instance's, and each branch shifts the
            // spawn point from pos. For enemy1 with pos (400, 500) and the player to the left, the
            // result is (415, 425): -50 and -25 on Y and +15 on X.
            if (type == objectType.enemy1)
            {
                // The player's side picks the X offset, +15 when the player is left and +115
                // otherwise. movementDirection takes the caller's facing in both cases.
                if (playerXPos < pos.X)
                {
                    objects[activeWeaponCounter].position.Y -= 25;
                    objects[activeWeaponCounter].position.X += 15;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
                else
                {
                    objects[activeWeaponCounter].position.Y -= 25;
                    objects[activeWeaponCounter].position.X += 115;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
            }
            else if (type == objectType.enemy3)
            {
                // Here facing alone picks the X offset, +60 for -1 and +100 otherwise, and Y moves
                // up 100 in total.
                objects[activeWeaponCounter].movementDirection = facing;
                if (-1 == facing)
                {
                    objects[activeWeaponCounter].position.Y -= 50;
                    objects[activeWeaponCounter].position.X += 60;
                }
                else
                {
                    objects[activeWeaponCounter].position.Y -= 50;
                    objects[activeWeaponCounter].position.X += 100;
                }
            }
            else if (type == objectType.enemy4)
            {
                // enemy4 has three X offsets, one per facing value, where 0 is the facing
                // DrawSpecific gives a player within 200 pixels; Y moves up 110 in total.
                objects[activeWeaponCounter].movementDirection = facing;
                if (-1 == facing)
                {
                    objects[activeWeaponCounter].position.Y -= 60;
                    objects[activeWeaponCounter].position.X += 60;
                }
                else if (0 == facing)
                {
                    objects[activeWeaponCounter].position.Y -= 60;
                    objects[activeWeaponCounter].position.X += 85;
                }
                else
                {
                    objects[activeWeaponCounter].position.Y -= 60;
                    objects[activeWeaponCounter].position.X += 100;
                }
            }
            else if (type == objectType.enemy5)
            {
                if (playerXPos < pos.X)
                {
                    objects[activeWeaponCounter].position.Y -= 50;
                    objects[activeWeaponCounter].position.X += 35;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
                else
                {
                    objects[activeWeaponCounter].position.Y -= 50;
                    objects[activeWeaponCounter].position.X += 150;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
            }else if(type == objectType.enemy6)
            {
                // This branch ignores pos and the player. Next(1, 300) yields 1..299, so Y lands
                // between -298 and 0 and X anywhere from 0 to 1279, and movementDirection keeps
                // the slot's previous value.
                objects[activeWeaponCounter].position.Y = 1 - rNumber.Next(1, 300);
                objects[activeWeaponCounter].position.X = rNumber.Next(0, 1280);
            }
            else if (type == objectType.enemy7)
            {
                if (playerXPos < pos.X)
                {
                    objects[activeWeaponCounter].position.Y -= 25;
                    objects[activeWeaponCounter].position.X += 15;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
                else
                {
                    objects[activeWeaponCounter].position.Y -= 25;
                    objects[activeWeaponCounter].position.X += 115;
                    objects[activeWeaponCounter].movementDirection = facing;
                }
            }
            else
            {

                // Points the object toward the player; when playerXPos equals pos.X neither test
                // holds and movementDirection keeps its old value.
                if (playerXPos < pos.X)
                {
                    objects[activeWeaponCounter].movementDirection = -1;
                }
                else if (playerXPos > pos.X)
                {
                    objects[activeWeaponCounter].movementDirection = 1;
                }
            }

            // Each arrow can only eb fired one at a time. This could be ajusted by equipping a hack with more ammo per arrow
            activeWeaponCounter++;
            // Wraps the cursor so it stays within 0..999.
            activeWeaponCounter %= MAXNUMBEROFOBJECTS;

        }
        #endregion

        #region 006 DRAW
        // This function draws the "specific" items
        public void DrawSpecific(SpriteBatch sb, int whichEnemy, GameTime gameTime, bool spriteSheetRequired, float playerXPos, bool warnState)
        {
            // Animation phase comes from total game time rather than per-object time, so every
            // instance of a type shows the same frame at once.
            float time = (float)gameTime.TotalGameTime.TotalSeconds;
            // These defaults apply to the fallback branch: 2 frames at speed 1.
            int speed = 1;
            int frames = 2;
            int index;
            // Culls by the box rather than by position: the object is drawn only while the box's
            // right edge is past -1000 and its left edge is before 1480 (1280 + 200).
            if (objects[whichEnemy].mainBoundingBox.Right > -1000 && objects[whichEnemy].mainBoundingBox.Left < (1280 + 200)) // keep a gauge within view of the screen
            {
                // Dead objects draw nothing, including explosion pieces, so those vanish once
                // DrawExpolsion clears stillAlive.
                if (objects[whichEnemy].stillAlive)
                {
                    if (spriteSheetRequired)// we need to use the sprite sheet to get to the image
                    {
                        // wether extra image needed or not
                        if (typeOfObject == objectType.enemy1.ToString())
                        {
                            Global.e1met = true;//has the user seen enemy 1
                            frames = 3;
                            speed = 7;
                            // Facing is recomputed from the player's X on every draw, and the
                            // attack branches below read it in the same call.
                            if (playerXPos < objects[whichEnemy].position.X)
                            {
                                objects[whichEnemy].facing = -1;
                                index = spriteSheet.GetIndex("chefman_idle_left_1");
                            }
                            else
                            {
                                objects[whichEnemy].facing = 1;
                                index = spriteSheet.GetIndex("chefman_idle_right_1");
                            }
                            // Frame index = first frame + floor(time × speed) mod frames, so an
                            // animation's frames must sit at consecutive sheet indices. Example:
                            // at 2.5 s with speed 7, 17 mod 3 = 2 selects the third frame.
                            index += ((int)(time * speed)) % frames;
                        }
                        else if (typeOfObject == objectType.enemy2.ToString())
                        {
                            Global.e2met = true;
                            frames = 3;
                            speed = 7;
                            if (playerXPos < objects[whichEnemy].position.X)
                            {
                                objects[whichEnemy].facing = -1;
                                index = spriteSheet.GetIndex("sumoman_left_idle_f1");
                            }
                            else
                            {
                                objects[whichEnemy].facing = 1;
                                index = spriteSheet.GetIndex("sumoman_right_idle_f1");
                            }
                            index += ((int)(time * speed)) % frames;
                        }
                        else if (typeOfObject == objectType.enemy3.ToString())
                        {
                            Global.e3met = true;
                            frames = 2;
                            speed = 15;
                            if (playerXPos < objects[whichEnemy].position.X)
                            {
                                objects[whichEnemy].facing = -1;
                                index = spriteSheet.GetIndex("flyman_left_idle_1_f1");
                            }
                            else
                            {
                                objects[whichEnemy].facing = 1;
                                index = spriteSheet.GetIndex("flyman_right_idle_1_f1");
                                lastFrameType1 = false;
                              
                            }
                            index += ((int)(time * speed)) % frames;
                        }
                        else if (typeOfObject == objectType.enemy4.ToString())
                        {
                            Global.e4met = true;
                            frames = 3;
                            speed = 7;
                            // enemy4 faces 0 and uses its up sprite while the player is within 200
                            // pixels either side of its X. Its idle index gets no frame offset
                            // here.
                            if (playerXPos < (objects[whichEnemy].position.X - 200))
                            {
                                objects[whichEnemy].facing = -1;
                                index = spriteSheet.GetIndex("enemy_hat_left_1");
                            }
                            else if (playerXPos >(objects[whichEnemy].position.X + 200))
                            {
                                objects[whichEnemy].facing = 1;
                                index = spriteSheet.GetIndex("enemy_hat_right_1");
                            }
                            else
                            {
                                objects[whichEnemy].facing = 0;
                                index = spriteSheet.GetIndex("enemy_hat_up_1");
                            }
                        }
                        else if (typeOfObject == objectType.enemy5.ToString())
                        {
                            Global.e5met = true;
                            frames = 3;
                            speed = 7;
                            if (playerXPos < objects[whichEnemy].position.X)
                            {
                                objects[whichEnemy].facing = -1;
                                index = spriteSheet.GetIndex("tribalman_left_idle_f1");
                            }
                            else
                            {
                                objects[whichEnemy].facing = 1;
                                index = spriteSheet.GetIndex("tribalman_right_idle_f1");
                            }
                            index += ((int)(time * speed)) % frames;
                        }
                        else if (typeOfObject == objectType.enemy6.ToString())
                        {
                            Global.e6met = true;
                            frames = 3;
                            speed = 7;
                            // The frame count follows the state: 7 for states 1 and 3, 1 for state
                            // 2, and 3 otherwise.
                            if (objects[whichEnemy].state == 1)
                            {
                                frames = 7;
                                
                            }
                            else if (objects[whichEnemy].state == 2)
                            {
                                frames = 1;
                            }
                            else if (objects[whichEnemy].state == 3)
                            {
                                frames = 7;
                            }
                            if (playerXPos < objects[whichEnemy].position.X)
                            {
                                if (objects[whichEnemy].state == 1)
                                {
                                    objects[whichEnemy].facing = -1;
                                    // warnState switches state 1 to the frame set whose names end
                                    // in "a".
                                    if (warnState)
                                    {
                                        index = spriteSheet.GetIndex("witch_left_idle_f1a");
                                    }
                                    else
                                    {
                                        index = spriteSheet.GetIndex("witch_left_idle_f1");
                                    }
                                }
                                else if (objects[whichEnemy].state == 2)
                                {
                                    objects[whichEnemy].facing = -1;
                                    index = spriteSheet.GetIndex("witch_left_pose2");
                                }
                                else
                                {
                                    objects[whichEnemy].facing = -1;
                                    index = spriteSheet.GetIndex("witch_left_idle_f1");
                                }
                            }
                            else
                            {
                                if (objects[whichEnemy].state == 1)
                                {
                                    objects[whichEnemy].facing = 1;
                                    if (warnState)
                                    {
                                        index = spriteSheet.GetIndex("witch_right_idle_f1a");
                                    }
                                    else
                                    {
                                        index = spriteSheet.GetIndex("witch_right_idle_f1");
                                    }
                                }
                                else if (objects[whichEnemy].state == 2)
                                {
                                    objects[whichEnemy].facing = 1;
                                    index = spriteSheet.GetIndex("witch_right_pose2");
                                }
                                else
                                {
                                    objects[whichEnemy].facing = 1;
                                    index = spriteSheet.GetIndex("witch_right_idle_f1");
                                }
                             }
                            index += ((int)(time * speed)) % frames;
                        }
                        else
                        {
                            // Any other sheet-backed type needs a frame named typeOfObject +
                            // "Pos1", for example "weaponPos1", followed by its next frame. With
                            // speed 1 and 2 frames it alternates once per second.
                            index = spriteSheet.GetIndex(typeOfObject + "Pos1");
                            index += ((int)(time * speed)) % frames;
                        }
                        
                        
                        // Attack cycle: once more than actionSpeed seconds have passed since
                        // lastAction, the enemy waits for phase 0, shows its attack frames, marks
                        // the last frame, and at the next phase 0 raises throwNow and thrown and
                        // restarts the wait. With speed 7 and 3 frames each phase lasts 1/7 s, so
                        // an attack takes about 3/7 s after the wait.
                        if (typeOfObject == objectType.enemy1.ToString())
                        {
                            if (objects[whichEnemy].actionSpeed < gameTime.TotalGameTime.TotalSeconds -
                                objects[whichEnemy].lastAction.TotalSeconds && !objects[whichEnemy].exploding)
                            {
                                // For enemy1 the completion test runs before the attack frames are
                                // chosen, so the completing frame shows the idle sprite.
                                if (0 == ((int)(time * speed) % frames) && objects[whichEnemy].lastAnimationFrame)
                                {
                                    objects[whichEnemy].lastAction = gameTime.TotalGameTime;
                                    objects[whichEnemy].lastAnimationFrame = false;
                                    objects[whichEnemy].startAnimation = false;
                                    objects[whichEnemy].throwNow = true;
                                    objects[whichEnemy].thrown = true;
                                }
                                else
                                {
                                    if (0 == (int)(time * speed) % frames)
                                    {
                                        objects[whichEnemy].startAnimation = true;
                                    }

                                    if (objects[whichEnemy].startAnimation)
                                    {
                                        if (1 == objects[whichEnemy].facing)
                                        {
                                            index = spriteSheet.GetIndex("chefman_attack_right_1");
                                        }
                                        else
                                        {
                                            index = spriteSheet.GetIndex("chefman_attack_left_1");
                                        }
                                        index += ((int)(time * speed)) % frames;
                                        if (((frames -1) == (int)(time * speed) % frames))
                                        { 
                                            objects[whichEnemy].lastAnimationFrame = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // While the enemy waits, thrown is cleared and throwNow is left
                                // for the caller to consume.
                                objects[whichEnemy].thrown = false;
                            }
                        }else if (typeOfObject == objectType.enemy2.ToString())
                        {
                            // turn attack on/off
                            if (objects[whichEnemy].chargeLeft)
                            {
                                // enemy2 has no timed cycle: its attack sprite shows whenever
                                // UpdateSpecificEnemy2 has set chargeLeft, with no frame offset,
                                // and this branch never raises throwNow.
                                if (1 == objects[whichEnemy].facing)
                                {
                                    index = spriteSheet.GetIndex("sumoman_right_attack");
                                }
                                else
                                {
                                    index = spriteSheet.GetIndex("sumoman_left_attack");
                                }
                            }
                        }
                        else if (typeOfObject == objectType.enemy3.ToString())
                        {
                            if (objects[whichEnemy].actionSpeed < gameTime.TotalGameTime.TotalSeconds -
                                objects[whichEnemy].lastAction.TotalSeconds && !objects[whichEnemy].exploding)
                            {
                                if (0 == (int)(time * speed) % frames)
                                {
                                    objects[whichEnemy].startAnimation = true;
                                }
                                
                              
                                if (objects[whichEnemy].startAnimation)
                                {
                                    if (1 == objects[whichEnemy].facing)
                                    {
                                        index = spriteSheet.GetIndex("flyman_right_attack_1_f1");
                                    }
                                    else
                                    {
                                        index = spriteSheet.GetIndex("flyman_left_attack_1_f1");
                                    }
                                    index += ((int)(time * speed)) % frames;
                                    if (((frames -1) == (int)(time * speed) % frames))
                                    {
                                        objects[whichEnemy].lastAnimationFrame = true;
                                    }
                                    // For enemy3 to enemy6 the completion test runs after the
                                    // frame is chosen, so the attack completes on a frame drawn
                                    // with the attack sprite at phase 0.
                                    if ((0 == (int)(time * speed) % frames) && objects[whichEnemy].lastAnimationFrame)
                                    {
                                        objects[whichEnemy].lastAction = gameTime.TotalGameTime;
                                        objects[whichEnemy].lastAnimationFrame = false;
                                        objects[whichEnemy].startAnimation = false;
                                        objects[whichEnemy].throwNow = true;
                                        objects[whichEnemy].thrown = true;
                                    }
                                }
                            }
                            else
                            {
                                objects[whichEnemy].thrown = false;
                            }
                        }
                        else if (typeOfObject == objectType.enemy4.ToString())
                        {
                            if (objects[whichEnemy].actionSpeed < gameTime.TotalGameTime.TotalSeconds -
                                objects[whichEnemy].lastAction.TotalSeconds && !objects[whichEnemy].exploding)
                            {
                                if (0 == (int)(time * speed) % frames)
                                {
                                    objects[whichEnemy].startAnimation = true;
                                }

                                if (objects[whichEnemy].startAnimation)
                                {
                                    // enemy4 keeps the facing sprite chosen above and only adds
                                    // the phase, so its attack animates through those frames.
                                    index += ((int)(time * speed) % frames);
                                    if (((frames - 1) == (int)(time * speed) % frames))
                                    {
                                        objects[whichEnemy].lastAnimationFrame = true;
                                    }
                                    if ((0 == (int)(time * speed) % frames) && objects[whichEnemy].lastAnimationFrame)
                                    {
                                        objects[whichEnemy].lastAction = gameTime.TotalGameTime;
                                        objects[whichEnemy].lastAnimationFrame = false;
                                        objects[whichEnemy].startAnimation = false;
                                        objects[whichEnemy].throwNow = true;
                                        objects[whichEnemy].thrown = true;
                                    }
                                }
                            }
                            else
                            {
                                objects[whichEnemy].thrown = false;
                            }
                        } else if (typeOfObject == objectType.enemy5.ToString())
                        {
                            if (objects[whichEnemy].actionSpeed < gameTime.TotalGameTime.TotalSeconds -
                                objects[whichEnemy].lastAction.TotalSeconds && !objects[whichEnemy].exploding)
                            {
                                if (0 == (int)(time * speed) % frames)
                                {
                                    objects[whichEnemy].startAnimation = true;
                                }

                                // These repeat the values set above, so the phase arithmetic
                                // matches the idle branch.
                                frames = 3;
                                speed = 7;

                                if (objects[whichEnemy].startAnimation)
                                {
                                    if (1 == objects[whichEnemy].facing)
                                    {
                                        // The attack starts from the frame named with f3 and adds
                                        // the phase to it.
                                        index = spriteSheet.GetIndex("tribalman_right_idle_f3");
                                    }
                                    else
                                    {
                                        index = spriteSheet.GetIndex("tribalman_left_idle_f3");
                                    }
                                    index += ((int)(time * speed)) % frames;
                                    if (((frames - 1) == (int)(time * speed) % frames))
                                    {
                                        objects[whichEnemy].lastAnimationFrame = true;
                                    }
                                    if ((0 == (int)(time * speed) % frames) && objects[whichEnemy].lastAnimationFrame)
                                    {
                                        objects[whichEnemy].lastAction = gameTime.TotalGameTime;
                                        objects[whichEnemy].lastAnimationFrame = false;
                                        objects[whichEnemy].startAnimation = false;
                                        objects[whichEnemy].throwNow = true;
                                        objects[whichEnemy].thrown = true;
                                    }
                                }
                            }
                            else
                            {
                                objects[whichEnemy].thrown = false;
                            }
                        }
                        else if (typeOfObject == objectType.enemy6.ToString())
                        {
                            if (objects[whichEnemy].actionSpeed < gameTime.TotalGameTime.TotalSeconds -
                                objects[whichEnemy].lastAction.TotalSeconds && !objects[whichEnemy].exploding)
                            {
                                if (0 == (int)(time * speed) % frames)
                                {
                                    objects[whichEnemy].startAnimation = true;
                                }

                                if (objects[whichEnemy].startAnimation)
                                {
                                    // Only state 1 picks new sprites here; in other states the
                                    // phase is added to the index chosen above. In state 2 frames
                                    // is 1, so every phase is 0 and the whole cycle completes in
                                    // the call where the wait ends.
                                    if (objects[whichEnemy].state == 1)
                                    {
                                        if (1 == objects[whichEnemy].facing)
                                        {
                                            if (warnState)
                                            {
                                                index = spriteSheet.GetIndex("witch_right_idle_f1a");
                                            }
                                            else
                                            {
                                                index = spriteSheet.GetIndex("witch_right_idle_f1");
                                            }
                                        }
                                        else
                                        {
                                            if (warnState)
                                            {
                                                index = spriteSheet.GetIndex("witch_left_idle_f1a");
                                            }
                                            else
                                            {
                                                index = spriteSheet.GetIndex("witch_left_idle_f1");
                                            }
                                        }
                                    }
                                    index += ((int)(time * speed)) % frames;
                                    if (((frames - 1) == (int)(time * speed) % frames))
                                    {
                                        objects[whichEnemy].lastAnimationFrame = true;
                                    }
                                    if ((0 == (int)(time * speed) % frames) && objects[whichEnemy].lastAnimationFrame)
                                    {
                                        objects[whichEnemy].lastAction = gameTime.TotalGameTime;
                                        objects[whichEnemy].lastAnimationFrame = false;
                                        objects[whichEnemy].startAnimation = false;
                                        objects[whichEnemy].throwNow = true;
                                        objects[whichEnemy].thrown = true;
                                    }
                                }
                            }
                            else
                            {
                                objects[whichEnemy].thrown = false;
                            }
                        }
                        else
                        {
                            // The fallback compares the sheet index itself: a throw is raised when
                            // the computed index is 1 and the latch is rearmed when it is 0.
                            if (1 == index && !objects[whichEnemy].thrown && !objects[whichEnemy].exploding)
                            {
                                objects[whichEnemy].throwNow = true;
                                objects[whichEnemy].thrown = true;
                            }
                            else if (0 == index)
                            {
                                objects[whichEnemy].thrown = false;
                            }
                        }

                        // Four 45×75 pieces, from frames typeOfObject + "TL", "TR", "BL" and "BR",
                        // move diagonally away from position by explosionOffset. At offset 100 the
                        // top-left piece is drawn at (X - 100, Y - 100).
                        if (objects[whichEnemy].exploding)
                        {
                            sb.Draw(spriteSheet.Texture, new Rectangle((int)(objects[whichEnemy].position.X - objects[whichEnemy].explosionOffset.X),
                                        (int)(objects[whichEnemy].position.Y - objects[whichEnemy].explosionOffset.Y),
                                        45, 75),
                                        spriteSheet.SourceRectangle(spriteSheet.GetIndex(typeOfObject + "TL")), Color.White, 0, new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);

                            sb.Draw(spriteSheet.Texture, new Rectangle((int)(objects[whichEnemy].position.X + objects[whichEnemy].explosionOffset.X),
                                        (int)(objects[whichEnemy].position.Y - objects[whichEnemy].explosionOffset.Y),
                                        45, 75),
                                        spriteSheet.SourceRectangle(spriteSheet.GetIndex(typeOfObject + "TR")), Color.White, 0, new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);

                            sb.Draw(spriteSheet.Texture, new Rectangle((int)(objects[whichEnemy].position.X - objects[whichEnemy].explosionOffset.X),
                                         (int)(objects[whichEnemy].position.Y + objects[whichEnemy].explosionOffset.Y),
                                         45, 75),
                                         spriteSheet.SourceRectangle(spriteSheet.GetIndex(typeOfObject + "BL")), Color.White, 0, new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);

                            sb.Draw(spriteSheet.Texture, new Rectangle((int)(objects[whichEnemy].position.X + objects[whichEnemy].explosionOffset.X),
                                         (int)(objects[whichEnemy].position.Y + objects[whichEnemy].explosionOffset.Y),
                                         45, 75),
                                         spriteSheet.SourceRectangle(spriteSheet.GetIndex(typeOfObject + "BR")), Color.White, 0, new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);

                            // The clamp keeps the byte from wrapping below 0. From 255, 25 draws
                            // bring it to 5 and the 26th sets it to 0.
                            if (objects[whichEnemy].bloodAlpha > (MAXNUMBEROFTEXTURES))
                            {
                                objects[whichEnemy].bloodAlpha -= MAXNUMBEROFTEXTURES;
                            }
                            else
                            {
                                objects[whichEnemy].bloodAlpha = 0;
                            }
                            // The blood is placed from explodingPosition, offset by texture 0's
                            // width / 4.5 and height / 1.5, so it stays where the hit landed while
                            // the pieces fly apart.
                            sb.Draw(bloodSplat[objects[whichEnemy].currentBloodPosition], new Rectangle((int)(objects[whichEnemy].explodingPosition.X + objects[whichEnemy].objectTextures[0].Width / 4.5),
                                         (int)(objects[whichEnemy].explodingPosition.Y - objects[whichEnemy].objectTextures[0].Height / 1.5),
                                         bloodSplat[objects[whichEnemy].currentBloodPosition].Width, bloodSplat[objects[whichEnemy].currentBloodPosition].Height),
                                         new Color(254, 254, 254, (int)objects[whichEnemy].bloodAlpha));
                        }
                        else
                        {
                          // All three branches pass the same arguments, so facing changes the
                          // picture only through index. With origin (0, Height) the sprite hangs
                          // above position, as the box Y in the update methods assumes.
                          if (-1 == objects[whichEnemy].facing)
                           {
                               sb.Draw(spriteSheet.Texture, new Rectangle((int)objects[whichEnemy].position.X,
                                                                          (int)objects[whichEnemy].position.Y,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                                                          spriteSheet.SourceRectangle(index), Color.White, objects[whichEnemy].rotation, 
                                                                          new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1); 
                           }
                           else if(1 == objects[whichEnemy].facing)
                           {
                               sb.Draw(spriteSheet.Texture, new Rectangle((int)objects[whichEnemy].position.X,
                                                                          (int)objects[whichEnemy].position.Y,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                                                          spriteSheet.SourceRectangle(index), Color.White, objects[whichEnemy].rotation,
                                                                          new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);
                           }
                           else
                           {
                               sb.Draw(spriteSheet.Texture, new Rectangle((int)objects[whichEnemy].position.X,
                                                                          (int)objects[whichEnemy].position.Y,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width,
                                                                          objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                                                          spriteSheet.SourceRectangle(index), Color.White, objects[whichEnemy].rotation,
                                                                          new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height), SpriteEffects.None, 1);
                           }
                        }
                    }
                    else
                    {
                        if (typeOfObject == objectType.weapon3.ToString())
                        {
                            // With the origin at the texture centre, weapon3 spins about its
                            // middle and position marks its centre rather than its bottom-left
                            // corner.
                            sb.Draw(objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture],
                                    new Rectangle((int)objects[whichEnemy].position.X,
                                                  (int)objects[whichEnemy].position.Y,
                                                  objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width,
                                                  objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                    null, Color.White, objects[whichEnemy].rotation,
                                    new Vector2(objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width / 2, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height / 2),
                                                                                                                                                                SpriteEffects.None, 1);
                        }
                        else
                        {
                            // Textures drawn without a sheet get no animation, no throw flags and
                            // no explosion pieces, only the current texture at position with
                            // rotation.
                            sb.Draw(objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture],
                                    new Rectangle((int)objects[whichEnemy].position.X,
                                                  (int)objects[whichEnemy].position.Y,
                                                  objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Width,
                                                  objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                    null, Color.White, objects[whichEnemy].rotation,
                                    new Vector2(0, objects[whichEnemy].objectTextures[objects[whichEnemy].whichTexture].Height),
                                                                                                                                                                SpriteEffects.None, 1);
                        }
                    }
                }
            }
        }
        
        #endregion
    }
}
