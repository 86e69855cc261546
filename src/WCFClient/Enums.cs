/*
 * Integer-backed enums for status, work step, database, log, protocol and service kinds used by
 * the service client; every member has an explicit value, and error or unknown states are -1.
 */
namespace ELVIVEX.SmartDevice.WCFClient
{
    public enum AsyncSocketServerStatusType : int
    {
        Success = 0,
        Error = -1,
        Information = 1,
        Warning = 2,
    }

    public enum CommunicationStatusTypeEnum : int
    {
        Success = 0,
        Information = 1,
        Error = -1,
    }

    public enum CommunicationWorkTypeEnum : int
    {
        Connect = 0,
        Send = 1,
        Receive = 2,
        /// <summary>
        /// Disconnect is 9, not 3, so code converting integers to this type must use 9.
        /// </summary>
        Disconnect = 9,
    }

    public enum DatabaseKind : int
    {
        Oracle = 0,
        MicrosoftSQLServer = 1,
    }

    public enum LogType : int
    {
        Connect = 0,
        Disconnect = 1,
        Exclamation = 2,
        Read = 3,
        Write = 4,
        Information = 5,
    }

    public enum ProtocolKind : int
    {
        Unknown = -1,
        NetTcp = 0,
        Http = 1,
        Socket = 2,
    }

    public enum ServiceType : int
    {
        ControlService = 0,
        DatabaseService = 1,
    }
}
