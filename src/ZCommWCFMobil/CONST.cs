namespace ZCommWCFMobil
{
    /// <summary>
    /// Constants of the screens: message types of BASE.ShowMessage and the ReturnInt of success.
    /// </summary>
    public static class CONST
    {
        public static class METHOD_RESULT
        {
            public const int ERROR = -1;
            public const int INFO = 0;
            public const int EXCEPTION = 2;
        }

        public static class RETURN_VALUE
        {
            /// <summary>
            /// SUCCESS and METHOD_RESULT.INFO are both 0, so a ReturnInt of 0 means success.
            /// </summary>
            public const int SUCCESS = 0;
        }
    }
}
