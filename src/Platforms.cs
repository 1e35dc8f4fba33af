using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml;

namespace GameStateManagement
{
    /// <summary>
    /// The level's platforms: read from Content\DataFiles\levelN\platformPositionN.xml, moved with the
    /// world scroll and drawn with the platform texture repeated across each platform's width.
    /// </summary>
    class Platforms
    {
        private const int MAXNUMBEROFPLATFORMS = 1000;

        public struct aPlatform
        {
            public Vector2 position;
            public int width;
            // The top edge is what the player lands on.
            public Rectangle boundingRect;
        }

        public aPlatform[] items;
        // Number of platforms loaded; only slots below it are in use.
        public int currentPlatform;
        private Texture2D platformTexture;

        public Platforms(ContentManager device, int level)
        {
            platformTexture = device.Load<Texture2D>("Platforms\\platform");
            items = new aPlatform[MAXNUMBEROFPLATFORMS];
            currentPlatform = 0;
            LoadPlatforms(level);
        }

        // Reads the same fragment form as GameObject.LoadObjects: each Platform holds an XPos, a YPos
        // (the top edge) and a Width.
        private void LoadPlatforms(int level)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            readerSettings.CloseInput = true;

            using (XmlReader reader = XmlReader.Create(TitleContainer.OpenStream("Content\\DataFiles\\" + "level" + level + "\\" + "platformPosition" + level + ".xml"), readerSettings))
            {
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == "Platform")
                    {
                        UpdateBoundingRect(currentPlatform);
                        currentPlatform++;
                    }

                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        string element = reader.Name;
                        if (element == "XPos")
                        {
                            reader.Read();
                            items[currentPlatform].position.X = int.Parse(reader.Value);
                        }
                        else if (element == "YPos")
                        {
                            reader.Read();
                            items[currentPlatform].position.Y = int.Parse(reader.Value);
                        }
                        else if (element == "Width")
                        {
                            reader.Read();
                            items[currentPlatform].width = int.Parse(reader.Value);
                        }
                    }
                }
            }
        }

        private void UpdateBoundingRect(int whichPlatform)
        {
            items[whichPlatform].boundingRect = new Rectangle((int)items[whichPlatform].position.X, (int)items[whichPlatform].position.Y, items[whichPlatform].width, platformTexture.Height);
        }

        // Moves every platform by speed * direction pixels per second, as the world scrolls.
        public void Update(GameTime gameTime, Vector2 speed, Vector2 direction)
        {
            for (int i = 0; i < currentPlatform; i++)
            {
                items[i].position += direction * speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                UpdateBoundingRect(i);
            }
        }

        // Shifts every platform left by positionToLoad.X, as GameObject.SetObjectPositon does.
        public void SetPlatformPositon(Vector2 positionToLoad)
        {
            for (int i = 0; i < currentPlatform; i++)
            {
                items[i].position.X -= positionToLoad.X;
                UpdateBoundingRect(i);
            }
        }

        // The batch must sample with wrap, so the texture repeats across the platform's width.
        public void Draw(SpriteBatch sb)
        {
            for (int i = 0; i < currentPlatform; i++)
            {
                if (items[i].boundingRect.Right > 0 && items[i].boundingRect.Left < 1280)
                {
                    sb.Draw(platformTexture, items[i].boundingRect, new Rectangle(0, 0, items[i].width, platformTexture.Height), Color.White);
                }
            }
        }
    }
}
