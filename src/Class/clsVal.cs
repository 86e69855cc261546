/*
 * Holds process-wide static state shared by every form: login and plant/customer selection,
 * language tables, scanner type, the service client helpers and the message-type constants.
 */
using ELVIVEX.SmartDevice.WCFClient;
using CALLAVIO.Class;

namespace CALLAVIO.Class
{
    class clsVal
    {
        public static string sSystem = "LMS";
        public static string sUserId = "";
        public static System.Data.DataTable tBcdType;
        public static string sLanguage = "KOREAN";
        public static System.Data.DataTable tLanguage;
        public static string sPlant = "";
        public static string sPlantNm = "";
        public static string sCust = "";
        public static string sCustNm = "";
        public static string sScanner = "1D";
        public static string sPath = "";
        public static string sPlatform = "";
        public static string sPCNO = "";

        public static ServiceSettings set = new ServiceSettings();
        public static DatabaseServiceClientHelper dHelper = new DatabaseServiceClientHelper();
        /// <summary>
        /// Starts null; it must be assigned before a form attaches to its ScanEvent, otherwise the
        /// subscription throws.
        /// </summary>
        public static clsScan cScan = null;

        public static string M3Model = "M3U";
        public static int AddPos = 1;

        /// <summary>
        /// Message types of BASE.ShowMessage.
        /// </summary>
        public static class Result
        {
            /// <summary>
            /// PDA_A009 passes these values as literals to ShowMessage: -1 for errors, 0 for
            /// information, 2 for caught exceptions.
            /// </summary>
            public const int MSG_ERR = -1;
            public const int MSG_INFORMATION = 0;
            public const int MSG_QUESTION = 1;
            public const int MSG_EXCEPTION = 2;
        }

    }
}
