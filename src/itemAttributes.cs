/*
 * Defines shop item records that pair an ownership status with a cost and a description.
 */
namespace GameStateManagement
{
    public enum SHOPITEMSTATUS {DONTHAVE, HAVE, APPLIED};

    public struct itemAttributes
    {
        public SHOPITEMSTATUS status;
        public int cost;
        public string description;
    }
}
