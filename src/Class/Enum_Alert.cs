namespace CALLAVIO.Class
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class Enum_Alert
    {
        /// <summary>
        /// Same numbering as BASE.ShowMessage: -1 warning box, 0 sound and panel, 1 Yes/No, 2 raw
        /// text.
        /// </summary>
        public const int Alert_Error = -1;
        public const int Alert_Success = 0;
        public const int Alert_Question = 1;
        public const int Alert_Message = 2;
    }
}
