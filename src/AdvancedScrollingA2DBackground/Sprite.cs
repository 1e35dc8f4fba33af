using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AdvancedScrollingA2DBackground
{
    class Sprite
    {
        // our sprites texture
        Texture2D mSpriteTexture;
        /// <summary>
        /// Top-left corner in screen pixels; Update moves it and Draw places the texture here.
        /// </summary>
        public Vector2 Position = new Vector2(0,0);  
       
        float mScale = 1.0f;
        public string AssetName;
        public Rectangle Size;
        public float Scale
        {
            get { return mScale; }
            // Needs the texture loaded first, since Size is rebuilt from its dimensions.
            set
            {
                mScale = value;
                // Truncates to whole pixels; a 100x50 texture at scale 1.5 gives 150x75.
                Size = new Rectangle(0, 0, (int)(mSpriteTexture.Width * Scale), (int)(mSpriteTexture.Height * Scale));
            }
        }
       

        


        /// <summary>
        /// loads our sprites texture using the theAssetName parameter
        /// </summary>
        /// <param name="theContentManager">our local content manager</param>
        /// <param name="theAssetName">name of the asset we want to load</param>
        public void LoadContent(ContentManager theContentManager, string theAssetName, string directory)
        {
            // The directory is joined to the name as given, so it must end in a separator.
            mSpriteTexture = theContentManager.Load<Texture2D>(directory + theAssetName);
            AssetName = theAssetName;
            Size = new Rectangle(0, 0, (int)(mSpriteTexture.Width * Scale), (int)(mSpriteTexture.Height * Scale));
        }

        /// <summary>
        /// update the sprite. the theSpeed and theDirection parameters determine the speed
        /// and direction the sprite will move
        /// </summary>
        /// <param name="theGameTime"></param>
        /// <param name="theSpeed"></param>
        /// <param name="theDirection"></param>
        public void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
        {
            // Speed is in pixels per second per axis, multiplied component-wise by the direction,
            // so motion stays frame-rate independent.
            Position += theDirection * theSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// draws our sprite using the theSpriteBatch parameter.
        /// </summary>
        /// <param name="theSpriteBatch">the local sprite batch that will be used to draw the sprite</param>
        public void Draw(SpriteBatch theSpriteBatch)
        {
                                                                                
            // The source rectangle covers the whole texture, and scaling is applied here rather
            // than through Size.
            theSpriteBatch.Draw(mSpriteTexture, Position, new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height), Color.White,0.0f, Vector2.Zero, Scale, SpriteEffects.None, 0.0f);
        }
    
    
    }
}
