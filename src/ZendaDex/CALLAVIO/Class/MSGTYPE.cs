namespace CALLAVIO.Class
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class MSGTYPE
    {
        public const int ERROR = -1;
        public const int SUCCESS = 0;
        public const int QUESTION = 1;
        public const int FATAL = 2;
    }
}
