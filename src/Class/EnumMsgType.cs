namespace CALLAVIO.Class
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class EnumMsgType
    {
        /// <summary>
        /// Values match the nType argument of BASE.ShowMessage: -1 warning box, 0 sound and panel,
        /// 1 Yes/No box, 2 raw text box.
        /// </summary>
        public const int Warning = -1;
        public const int Information = 0;
        public const int Question = 1;
        public const int Error = 2;
    }
}
