namespace ELVIVEX.Common.Interface
{
    /// <summary>
    /// Screen base types: BASE.ShowMessage message types, used with an (int) cast.
    /// </summary>
    public class IBase
    {
        /// <summary>
        /// Same numbers as MsgID.WARNING and MsgID.QUESTION, so the (int) cast gives the matching
        /// ShowMessage type.
        /// </summary>
        public enum MessageBoxType
        {
            Warning = -1,
            Question = 1,
        }
    }
}
