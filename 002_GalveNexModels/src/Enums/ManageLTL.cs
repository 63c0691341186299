/*
 * Enums for LTL charges: the listed accessorial codes, and whether a charge is a percentage or a
 * flat amount.
 */
namespace GalveNex.Models.Enums
{
    public class ManageLTL
    {
        public enum AccesorialTypes
        {
            FS, RES, RESPU, LG, LGPU, SAT, IN, INPU, TS, TSPU, RA, COD, HAZMAT
        }

        public enum ChargeTypes
        {
            PERCENTAGE,
            FLAT
        }
    }
}
