namespace CALLAVIO.Module
{
    /// <summary>
    /// Codes of the screens: the BASE.ShowMessage type for exception text.
    /// </summary>
    public static class CodeClass
    {
        /// <summary>
        /// Same value as MsgID.ERROR.
        /// </summary>
        public const int SHOW_MSG_EXCEPTION = 2;
    }
}
