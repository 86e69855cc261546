namespace ELVIVEX.SmartDevice.ENUM
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class MESSAGE_TYPE
    {
        /// <summary>
        /// Values are the nType codes of BASE.ShowMessage: -1 warning box, 0 sound and panel, 1
        /// Yes/No box, 2 raw text box.
        /// </summary>
        public const int WARNING = -1;
        public const int INFORMATION = 0;
        public const int QUESTION = 1;
        public const int ERROR = 2;
    }
}
