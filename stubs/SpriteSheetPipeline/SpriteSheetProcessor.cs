// Replacement for the outside SpriteSheet content-pipeline extension (written for this repo, see README.md).
// Input: an XML asset holding a string[] of image files, relative to that XML file. Output: one texture
// holding every image, packed in list order, with each image's rectangle and its file name as sprite name.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace SpriteSheetPipeline
{
    public class SpriteSheetContent
    {
        public Texture2DContent Texture = new Texture2DContent();
        public List<Rectangle> SpriteRectangles = new List<Rectangle>();
        public Dictionary<string, int> SpriteNames = new Dictionary<string, int>();
    }

    [ContentProcessor(DisplayName = "Sprite Sheet Processor")]
    public class SpriteSheetProcessor : ContentProcessor<string[], SpriteSheetContent>
    {
        const int MaxSheetWidth = 2048;

        public override SpriteSheetContent Process(string[] input, ContentProcessorContext context)
        {
            SpriteSheetContent sheet = new SpriteSheetContent();
            List<BitmapContent> images = new List<BitmapContent>();
            string folder = Path.GetDirectoryName(context.SourceIdentity.SourceFilename);

            // Lay the images out left to right in rows, in list order.
            int x = 0, y = 0, rowHeight = 0, width = 0;
            foreach (string file in input)
            {
                TextureContent texture = context.BuildAndLoadAsset<TextureContent, TextureContent>(
                    new ExternalReference<TextureContent>(Path.Combine(folder, file)), "PassThroughProcessor");
                texture.ConvertBitmapType(typeof(PixelBitmapContent<Color>));
                BitmapContent image = texture.Faces[0][0];

                if (x > 0 && x + image.Width > MaxSheetWidth)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                sheet.SpriteNames.Add(Path.GetFileNameWithoutExtension(file), images.Count);
                sheet.SpriteRectangles.Add(new Rectangle(x, y, image.Width, image.Height));
                images.Add(image);
                x += image.Width;
                rowHeight = Math.Max(rowHeight, image.Height);
                width = Math.Max(width, x);
            }

            PixelBitmapContent<Color> packed = new PixelBitmapContent<Color>(width, y + rowHeight);
            for (int i = 0; i < images.Count; i++)
            {
                Rectangle r = sheet.SpriteRectangles[i];
                BitmapContent.Copy(images[i], new Rectangle(0, 0, r.Width, r.Height), packed, r);
            }
            sheet.Texture.Mipmaps.Add(packed);
            return sheet;
        }
    }

    [ContentTypeWriter]
    public class SpriteSheetWriter : ContentTypeWriter<SpriteSheetContent>
    {
        protected override void Write(ContentWriter output, SpriteSheetContent value)
        {
            output.WriteObject(value.Texture);
            output.Write(value.SpriteRectangles.Count);
            foreach (Rectangle r in value.SpriteRectangles)
            {
                output.Write(r.X);
                output.Write(r.Y);
                output.Write(r.Width);
                output.Write(r.Height);
            }
            output.Write(value.SpriteNames.Count);
            foreach (KeyValuePair<string, int> name in value.SpriteNames)
            {
                output.Write(name.Key);
                output.Write(name.Value);
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "SpriteSheetRuntime.SpriteSheetReader, GameStateManagement";
        }
    }
}
