// Replacement for the outside SpriteSheetRuntime library (written for this repo, see README.md): the sheet
// that stubs/SpriteSheetPipeline builds, read back as one texture with a rectangle and a name per sprite.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    public class SpriteSheet
    {
        Texture2D texture;
        List<Rectangle> spriteRectangles;
        Dictionary<string, int> spriteNames;

        internal SpriteSheet(Texture2D texture, List<Rectangle> spriteRectangles, Dictionary<string, int> spriteNames)
        {
            this.texture = texture;
            this.spriteRectangles = spriteRectangles;
            this.spriteNames = spriteNames;
        }

        public Texture2D Texture
        {
            get { return texture; }
        }

        public Rectangle SourceRectangle(int spriteIndex)
        {
            return spriteRectangles[spriteIndex];
        }

        public int GetIndex(string spriteName)
        {
            return spriteNames[spriteName];
        }
    }

    public class SpriteSheetReader : ContentTypeReader<SpriteSheet>
    {
        protected override SpriteSheet Read(ContentReader input, SpriteSheet existingInstance)
        {
            Texture2D texture = input.ReadObject<Texture2D>();
            int count = input.ReadInt32();
            List<Rectangle> rectangles = new List<Rectangle>(count);
            for (int i = 0; i < count; i++)
                rectangles.Add(new Rectangle(input.ReadInt32(), input.ReadInt32(), input.ReadInt32(), input.ReadInt32()));
            count = input.ReadInt32();
            Dictionary<string, int> names = new Dictionary<string, int>(count);
            for (int i = 0; i < count; i++)
                names.Add(input.ReadString(), input.ReadInt32());
            return new SpriteSheet(texture, rectangles, names);
        }
    }
}
