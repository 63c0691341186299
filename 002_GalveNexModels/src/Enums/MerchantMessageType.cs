namespace GalveNex.Enums
{
    /// <summary>
    /// The commands the platform sends to a station over the chat link.
    /// </summary>
    public enum MerchantMessageType
    {
        PRINT,
        GETWEIGHT,
        BROWSE_FILE,
        SAVEA_FILE,
        GET_INTEGRATION,
        UPDATE_INTEGRATION
    }
}
