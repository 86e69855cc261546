namespace CALLAVIO.Class
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class MsgCode
    {
        /// <summary>
        /// Same numbering as BASE.ShowMessage; -1 warning box, 0 sound and panel, 2 raw text box.
        /// </summary>
        public const int WARNING_MESSAGE = -1;
        public const int SUCCESS_MESSAGE = 0;
        public const int ERROR_MESSAGE = 2;
    }
}
