/*
 * Two small enums prefixed Demo_: an address kind and a load kind, each with two members.
 */
namespace GalveNex.Models.Enums
{
    public class Demo
    {
        public enum Demo_AddressType
        {
            Domestic,
            International
        }

        public enum Demo_LoadType
        {
            Normal,
            Cartonization
        }
    }
}
