using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    // The player's data for a particular savegame. This structure doesn't
    // contain any actual code or device specific APIs, so the compiler will
    // let us serialize it using the XmlSerializer.
    public struct SaveGameData
    {
        /// <summary>
        /// A new struct starts at level zero with every flag false.
        /// </summary>
        public int level;
        //extra or die
        public bool e1met;
        public bool e2met;
        public bool e3met;
        public bool e4met;
        public bool e5met;
        public bool e6met;
        public int amountOfMoney;
        //shop
        public bool haveSpeed;
        public bool haveHighJump;
        public bool haveFeatherFall;
        public bool haveLongRange;
        public bool haveGiant;
    }
}
