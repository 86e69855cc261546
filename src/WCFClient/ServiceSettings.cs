/*
 * Holds the address, credentials, protocol, port, timeout and encryption flag used to reach the
 * service, and builds the service URI from them.
 */
namespace ELVIVEX.SmartDevice.WCFClient
{
    using System;

    /// <summary>
    /// Where and how the DatabaseService is reached (set by MAIN.WCFSet).
    /// </summary>
    public class ServiceSettings
    {
        public string IPAddress { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }

        public ProtocolKind Protocol { get; set; }

        public int Port { get; set; }

        public string ServiceName { get; set; }

        public int TimeoutMinute { get; set; }

        public bool Encryption { get; set; }

        public Uri ServiceUri
        {
            // The scheme is https when Encryption is set and http otherwise; a new Uri is built on
            // each read and throws if the parts do not form a valid URI.
            get { return new Uri(string.Format("{0}://{1}:{2}/{3}", Encryption ? "https" : "http", IPAddress, Port, ServiceName)); }
        }
    }
}
