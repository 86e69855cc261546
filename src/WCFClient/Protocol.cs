namespace ELVIVEX.SmartDevice.WCFClient
{
    /// <summary>
    /// Frame characters of the socket protocol (STX message ETX).
    /// </summary>
    public static class Protocol
    {
        /// <summary>
        /// Every message is sent as STX, then the message text, then ETX.
        /// </summary>
        public const string STX = "\x02";
        public const string ETX = "\x03";
    }
}
