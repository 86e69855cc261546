namespace CALLAVIO.Class
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class MsgType
    {
        /// <summary>
        /// Same numbering as BASE.ShowMessage: -1 warning box, 0 sound and panel, 1 Yes/No, 2 raw
        /// text.
        /// </summary>
        public const int WARNING = -1;
        public const int INFO = 0;
        public const int QUESTION = 1;
        public const int FATAL_ERROR = 2;
    }
}
