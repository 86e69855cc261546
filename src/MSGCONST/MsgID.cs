/*
 * Four integer constants from -1 to 2, one per message kind, with no other logic.
 */
namespace ELVIVEX.SmartDevice.Service.Common.MSGCONST
{
    /// <summary>
    /// Message types of BASE.ShowMessage.
    /// </summary>
    public static class MsgID
    {
        public const int WARNING = -1;
        public const int INFORMATION = 0;
        public const int QUESTION = 1;
        public const int ERROR = 2;
    }
}
