/*
 * Sends SQL text and stored-procedure calls to a remote database service and copies each reply
 * into a local ReturnDataStructure. A caller fills Sql, SpParam or SocketParam and
 * DatabaseServiceSettings, then calls one of the Execute methods; these fields persist between
 * calls, so they must be cleared or replaced before the next statement or procedure. Every
 * web-service call builds a new proxy at the configured ServiceUri, and every web-service path
 * except the one-argument ExecuteProc first checks UserID and Password, returning ReturnInt -1
 * with a fixed message when that check fails. When Protocol is Socket, the ExecuteProc overloads
 * instead send a delimited text frame through an AsyncSocketClient and parse its reply.
 */
namespace ELVIVEX.SmartDevice.WCFClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class DatabaseServiceClientHelper
    {
        #region Field
        /// <summary>
        /// Stored-procedure parameters by name; ExecuteProcNoReturnDataSet and the web-service
        /// paths of ExecuteProc send every entry, and only SpParamClear or replacing it through
        /// SpParam empties it.
        /// </summary>
        Dictionary<string, object> m_param = new Dictionary<string, object>();

        /// <summary>
        /// SQL text sent as-is by ExecuteQuery and ExecuteQueryReturnDataSet; nothing here resets
        /// it, so the caller must clear it before building the next statement.
        /// </summary>
        StringBuilder m_sql = new StringBuilder();

        int _timeoutminute = 5;

        /// <summary>
        /// Settings read on every call: ServiceUri, UserID and Password for the web service, and
        /// Protocol, IPAddress and Port for the socket path.
        /// </summary>
        ServiceSettings databaseService;

        /// <summary>
        /// Positional values for the socket path only; they are joined with commas into the request
        /// frame in list order.
        /// </summary>
        List<string> mSocketParam = new List<string>();
        #endregion
        /// <summary>
        /// Replaced by a new client on each socket call, so only the most recent one is kept.
        /// </summary>
        AsyncSocketClient mClient = null;
        #region Property
        public List<string> SocketParam
        {
            get { return mSocketParam; }
            set { mSocketParam = value; }
        }

        public Dictionary<string, object> SpParam
        {
            set { m_param = value; }
            get { return m_param; }
        }

        public StringBuilder Sql
        {
            set { m_sql = value; }
            get { return m_sql; }
        }

        public ServiceSettings DatabaseServiceSettings
        {
            set { databaseService = value; }
            get { return databaseService; }
        }     
        #endregion

        #region Method

        public DatabaseServiceClientHelper()
        {
            // Gives the helper a settings object, so DatabaseServiceSettings is not null before a
            // caller assigns one.
            databaseService = new ServiceSettings();
        }

        /// <summary>
        /// Clear all StoreProcedure parameter.
        /// </summary>
        public void SpParamClear()
        {
            m_param.Clear();
        }

        private CALLAVIO.DatabaseService.DatabaseService CreateDatabaseServiceClient()
        {
            // A new proxy per call, pointed at the URI in the current settings, so changes to
            // DatabaseServiceSettings take effect on the next Execute call.
            return new CALLAVIO.DatabaseService.DatabaseService() { Url = databaseService.ServiceUri.ToString() };
        }

        /// <summary>
        /// Execute query
        /// </summary>
        public ReturnDataStructure ExecuteQuery()
        {
            ReturnDataStructure output = new ReturnDataStructure();
            bool Success = false;
            bool Authority = false;

            using (CALLAVIO.DatabaseService.DatabaseService client = CreateDatabaseServiceClient())
            {
                // Authentication runs first; only Success decides whether the query is sent, and
                // Authority is not read.
                client.CheckUserIDAndPassword(
                                            databaseService.UserID,
                                            databaseService.Password,
                                            out Success,
                                            out Authority);

                if (Success)
                {
                    // This variant sends the statement but drops any DataSet the service returns,
                    // leaving ReturnDataSet null; ExecuteQueryReturnDataSet passes the rows on.
                    CALLAVIO.DatabaseService.ReturnDataStructure result = client.ExecuteQuery(m_sql.ToString());
                    output.ReturnInt = result.ReturnInt;
                    output.ReturnString = result.ReturnString;
                    output.ReturnDataSet = null;
                }
                else
                {
                    // -1 marks an authentication failure for callers; the service is not asked to
                    // run anything.
                    output.ReturnInt = -1;
                    output.ReturnString = "Using the service authentication failure.";
                    output.ReturnDataSet = null;
                }
                client.Abort();
                client.Dispose();
            }
            return output;
        }

        public ReturnDataStructure ExecuteQueryReturnDataSet()
        {
            ReturnDataStructure output = new ReturnDataStructure();
            bool Success = false;
            bool Authority = false;

            using (CALLAVIO.DatabaseService.DatabaseService client = CreateDatabaseServiceClient())
            {
                client.CheckUserIDAndPassword(
                                            databaseService.UserID,
                                            databaseService.Password,
                                            out Success,
                                            out Authority);

                if (Success)
                {
                    // Same flow as ExecuteQuery, but the service's DataSet is passed through to
                    // the caller.
                    CALLAVIO.DatabaseService.ReturnDataStructure result = client.ExecuteQueryReturnDataSet(m_sql.ToString());
                    output.ReturnInt = result.ReturnInt;
                    output.ReturnString = result.ReturnString;
                    output.ReturnDataSet = result.ReturnDataSet;
                }
                else
                {
                    output.ReturnInt = -1;
                    output.ReturnString = "Using the service authentication failure.";
                    output.ReturnDataSet = null;
                }
                client.Abort();
                client.Dispose();
            }
            return output;
        }

        /// <summary>
        /// Store Procedure No Return DataSet
        /// </summary>
        /// <param name="procName"></param>
        public ReturnDataStructure ExecuteProcNoReturnDataSet(
                                                string procName,
                                                int overload)
        {
            bool Success = false;
            bool Authority = false;

            ReturnDataStructure output = new ReturnDataStructure();


            using (CALLAVIO.DatabaseService.DatabaseService wcfSave = CreateDatabaseServiceClient())
            {

                wcfSave.CheckUserIDAndPassword(
                                            databaseService.UserID,
                                            databaseService.Password,
                                            out Success,
                                            out Authority);
                if (Success)
                {
                    // Converts the dictionary into the service's key/value array, one element per
                    // entry; an empty dictionary gives an empty array.
                    CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[] keyValueParams = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[m_param.Count];
                    for (int i = 0; i < m_param.Count; i++)
                    {
                        keyValueParams[i] = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType();
                        // A Dictionary's Keys and Values enumerate in the same order, so index i
                        // pairs each name with its own value.
                        keyValueParams[i].Key = m_param.Keys.ElementAt(i);
                        keyValueParams[i].Value = m_param.Values.ElementAt(i);
                    }

                    // The caller's overload number is forwarded unchanged, and no DataSet reaches
                    // the caller even if the service sends one.
                    CALLAVIO.DatabaseService.ReturnDataStructure result = wcfSave.ExecuteProcNoReturnDataSet(procName, overload, true, keyValueParams);
                    output.ReturnInt = result.ReturnInt;
                    output.ReturnString = result.ReturnString;
                    output.ReturnDataSet = null;
                }
                else
                {
                    output.ReturnInt = -1;
                    output.ReturnString = "Using the service authentication failure.";
                    output.ReturnDataSet = null;
                }
                wcfSave.Abort();
            }
            return output;
        }

        /// <summary>
        /// Store Procedure Return DataSet
        /// </summary>
        /// <param name="procName"></param>
        public ReturnDataStructure ExecuteProc(string procName)
        {
            ReturnDataStructure output = new ReturnDataStructure();
            // Any protocol other than Socket takes the web-service path.
            if (databaseService.Protocol != ProtocolKind.Socket)
            {
                using (CALLAVIO.DatabaseService.DatabaseService wcfSave = CreateDatabaseServiceClient())
                {
                    CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[] keyValueParams = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[m_param.Count];
                    for (int i = 0; i < m_param.Count; i++)
                    {
                        keyValueParams[i] = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType();
                        keyValueParams[i].Key = m_param.Keys.ElementAt(i);
                        keyValueParams[i].Value = m_param.Values.ElementAt(i);
                    }
                    // Overload 1 is fixed here; the two-argument ExecuteProc lets the caller
                    // choose another.
                    CALLAVIO.DatabaseService.ReturnDataStructure result = wcfSave.ExecuteProcReturnDataSet(procName, 1, true, keyValueParams);
                    output.ReturnDataSet = result.ReturnDataSet;
                    output.ReturnInt = result.ReturnInt;
                    output.ReturnString = result.ReturnString;
                    wcfSave.Abort();
                    wcfSave.Dispose();
                }
            }
            else
            {
                // The socket path uses SocketParam, not SpParam, and builds a frame such as STX +
                // "P;1;a,b" + ETX for procedure P with parameters a and b.
                mClient = new AsyncSocketClient();
                // The client gets the same ETX marker that closes the outgoing frame.
                mClient.EndOfTag = Protocol.ETX;
                mClient.Port = this.databaseService.Port;
                // IPAddress.Parse throws FormatException on a malformed address, and nothing here
                // catches it.
                mClient.IpAddress = System.Net.IPAddress.Parse(this.databaseService.IPAddress);
                string message = "";
                message += Protocol.STX;
                message += procName + ";";
                message += 1 + ";";
                string tmp = "";
                foreach (string i in mSocketParam)
                {
                    tmp += i + ",";
                }
                // Drops the trailing comma left by the loop; with no parameters the frame ends in
                // "P;1;".
                if (tmp.Length > 0)
                    tmp = tmp.Substring(0, tmp.Length - 1);
                message += tmp;
                message += Protocol.ETX;
                string msgReceive = "";
                // -99 stays in ReturnInt, with the raw reply in ReturnString, when SendToReceive
                // reports failure.
                output.ReturnInt = -99;
                bool tf = mClient.SendToReceive(message, out msgReceive);
                output.ReturnString = msgReceive;
                if (tf)
                {
                    // A reply such as STX + "0;OK" + ETX gives ReturnInt 0 and ReturnString "OK";
                    // a reply without ";" or with a non-numeric first field throws out of this
                    // method.
                    string[] ss = msgReceive.Replace(Protocol.STX, "").Replace(Protocol.ETX, "").Split(';');
                    output.ReturnInt = Convert.ToInt32(ss[0]);
                    output.ReturnString = ss[1];
                }
            }
            return output;
        }

        /// <summary>
        /// Store Procedure Return DataSet
        /// </summary>
        /// <param name="procName"></param>
        public ReturnDataStructure ExecuteProc(string procName, int overload)
        {
            ReturnDataStructure output = new ReturnDataStructure();
            bool Success = false;
            bool Authority = false;
            if (databaseService.Protocol != ProtocolKind.Socket)
            {
                using (CALLAVIO.DatabaseService.DatabaseService wcfSave = CreateDatabaseServiceClient())
                {
                    // Unlike the one-argument overload, this web-service path checks credentials
                    // before running the procedure.
                    wcfSave.CheckUserIDAndPassword(databaseService.UserID, databaseService.Password, out Success, out Authority);
                    if (Success)
                    {
                        // Same parameter conversion as in ExecuteProcNoReturnDataSet, here paired
                        // with the caller's overload instead of 1.
                        CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[] keyValueParams = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType[m_param.Count];
                        for (int i = 0; i < m_param.Count; i++)
                        {
                            keyValueParams[i] = new CALLAVIO.DatabaseService.ArrayOfKeyValueOfstringanyTypeKeyValueOfstringanyType();
                            keyValueParams[i].Key = m_param.Keys.ElementAt(i);
                            keyValueParams[i].Value = m_param.Values.ElementAt(i);
                        }
                        CALLAVIO.DatabaseService.ReturnDataStructure result = wcfSave.ExecuteProcReturnDataSet(procName, overload, true, keyValueParams);
                        output.ReturnDataSet = result.ReturnDataSet;
                        output.ReturnInt = result.ReturnInt;
                        output.ReturnString = result.ReturnString;
                    }
                    else
                    {
                        output.ReturnInt = -1;
                        output.ReturnString = "Using the service authentication failure.";
                        output.ReturnDataSet = null;
                    }
                    wcfSave.Abort();
                    wcfSave.Dispose();
                }
            }
            else
            {
                mClient = new AsyncSocketClient();
                mClient.EndOfTag = Protocol.ETX;
                mClient.Port = this.databaseService.Port;
                mClient.IpAddress = System.Net.IPAddress.Parse(this.databaseService.IPAddress);
                string message = "";
                message += Protocol.STX;

                message += procName + ";";
                // The overload number fills the second field of the frame, e.g. STX + "P;3;a" +
                // ETX for overload 3.
                message += overload + ";";
                string tmp = "";
                foreach (string i in mSocketParam)
                {
                    tmp += i + ",";
                }
                if (tmp.Length > 0)
                    tmp = tmp.Substring(0, tmp.Length - 1);
                message += tmp;
                message += Protocol.ETX;
                string msgReceive = "";
                output.ReturnInt = -99;
                bool tf = mClient.SendToReceive(message, out msgReceive);
                output.ReturnString = msgReceive;
                if (tf)
                {
                    // Parsed the same way as in the one-argument overload, so a malformed reply
                    // throws here too.
                    string[] ss = msgReceive.Replace(Protocol.STX, "").Replace(Protocol.ETX, "").Split(';');
                    output.ReturnInt = Convert.ToInt32(ss[0]);
                    output.ReturnString = ss[1];
                }
                else
                {
                    // On failure ReturnInt remains -99 and ReturnString keeps whatever
                    // SendToReceive returned.
                    output.ReturnString = msgReceive;
                }
            }
            return output;
        }




        #endregion
    }
}
