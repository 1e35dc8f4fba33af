using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    /// <summary>
    /// Values shared by every screen: progress, money, the shop, the settings and the save device.
    /// </summary>
    static class Global
    {
        /// <summary>
        /// The shop items; each name is also the asset name ShopItems/NAME and ShopItems/NAMEmini.
        /// </summary>
        public enum SHOPITEMS { FEATHERFALL, HIGHJUMP, SPEED, CLEARENEMIES, DIETPILL, LONGRANGE, GIANT };

        public static Dictionary<SHOPITEMS, itemAttributes> attributes = new Dictionary<SHOPITEMS, itemAttributes>();
        public static SHOPITEMS item1InStore;
        public static SHOPITEMS item2InStore;
        public static SHOPITEMS item3InStore;

        public static int currentLevel;
        public static int amountOfMoney;
        public static Vector2 currentCheckPointPosition;

        public static bool e1met;
        public static bool e2met;
        public static bool e3met;
        public static bool e4met;
        public static bool e5met;
        public static bool e6met;

        public static float musicVolume = 0.6f;
        public static float sfxVolume = 0.6f;
        public static bool soundEffectOn = true;
        /// <summary>
        /// GameplayScreen reads the keyboard scheme while this is set; F2 switches to the pad scheme.
        /// </summary>
        public static bool usingKeyBoard = true;

        public static bool gamePurchased;
        public static bool purchaseScreenVisited;
        public static bool transitioningToPurchaseScreen;

        public static StorageDevice theStorageDevice;
        public static bool saveMessageDisplayed;

        /// <summary>
        /// Reads what GameplayScreen.DoSaveGame writes. A missing or unreadable save leaves data as
        /// it was, so a new SaveGameData stays at level 0, which counts as no usable save.
        /// </summary>
        public static void DoLoadGame(StorageDevice device, ref SaveGameData data)
        {
            try
            {
                IAsyncResult result = device.BeginOpenContainer("StorageDemo", null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string filename = "savegame.sav";
                if (container.FileExists(filename))
                {
                    using (Stream stream = container.OpenFile(filename, FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                        data = (SaveGameData)serializer.Deserialize(stream);
                    }
                }
                container.Dispose();
            }
            catch (Exception)
            {
                // Report that the load failed, as DoSaveGame reports a failed save.
                List<string> errorMessage = new List<string>();
                errorMessage.Add("OK");
                Guide.BeginShowMessageBox("Could Not Load",
                    "The saved game could not be read, so the game starts without it.",
                    errorMessage, 0, MessageBoxIcon.Alert, null, null);
            }
        }
    }
}
