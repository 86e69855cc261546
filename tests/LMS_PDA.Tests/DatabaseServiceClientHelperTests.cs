/*
 * Exercises DatabaseServiceClientHelper against the local DatabaseService, on port 8101 over HTTP
 * and 8102 over the socket protocol, through helpers built by App.Helper. The tests check
 * procedure results, refusal with a wrong service password, failure when a socket server never
 * replies, and plain SQL execution. The last test changes a seed row in LMS.USERS, and that change
 * remains for the rest of the run because App reloads the database only once.
 */
using System.Net;
using System.Net.Sockets;
using ELVIVEX.SmartDevice.WCFClient;
using Xunit;

namespace LMS_PDA.Tests
{
    public class DatabaseServiceClientHelperTests
    {
        [Fact]
        public void ExecuteProc_OverHttpAndSocket()
        {
            DatabaseServiceClientHelper http = App.Helper();
            // HTTP binds parameters by name through SpParam, while the socket call below sends its
            // SocketParam values in order.
            http.SpParam.Add("A_BARCODE", "PL000123");
            ReturnDataStructure result = http.ExecuteProc("PKGPDA_COMM.GET_BARCODETYPE", 1);
            Assert.Equal(0, result.ReturnInt);
            // ReturnString carries the barcode kind: PALLET is expected for PL000123 and SERIAL
            // for SN000123.
            Assert.Equal("PALLET", result.ReturnString);

            DatabaseServiceClientHelper socket = App.Helper(ProtocolKind.Socket);
            socket.SocketParam.Add("SN000123");
            result = socket.ExecuteProc("PKGPDA_COMM.GET_BARCODETYPE", 1);
            Assert.Equal(0, result.ReturnInt);
            Assert.Equal("SERIAL", result.ReturnString);
        }

        [Fact]
        public void ExecuteProc_WrongServicePassword_IsRefused()
        {
            DatabaseServiceClientHelper helper = App.Helper(ProtocolKind.Http, "wrong");
            // A wrong service password does not throw; the call comes back with ReturnInt -1, a
            // fixed message and no DataSet.
            ReturnDataStructure result = helper.ExecuteProc("PKGPDA_COMM.GET_INIT", 1);
            Assert.Equal(-1, result.ReturnInt);
            Assert.Equal("Using the service authentication failure.", result.ReturnString);
            Assert.Null(result.ReturnDataSet);

            // the other calls report the refusal with the same failure code
            Assert.Equal(-1, helper.ExecuteProcNoReturnDataSet("PKGPDA_COMM.GET_INIT", 1).ReturnInt);
            helper.Sql.Append("SELECT 1");
            Assert.Equal(-1, helper.ExecuteQuery().ReturnInt);
            Assert.Equal(-1, helper.ExecuteQueryReturnDataSet().ReturnInt);
        }

        [Fact]
        public void ExecuteProc_SocketServerThatNeverAnswers_IsAFailure()
        {
            // Port 0 lets the system choose a free port. The listener is started but never
            // accepts, reads or replies, so the call can only end by failing, which must show as a
            // negative ReturnInt.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                DatabaseServiceClientHelper helper = App.Helper(ProtocolKind.Socket);
                helper.DatabaseServiceSettings.Port = ((IPEndPoint)server.LocalEndpoint).Port;
                Assert.True(helper.ExecuteProc("PKGPDA_COMM.GET_INIT").ReturnInt < 0);
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void ExecuteProcNoReturnDataSet_AndQueries()
        {
            DatabaseServiceClientHelper helper = App.Helper();
            ReturnDataStructure result = helper.ExecuteProcNoReturnDataSet("PKGPDA_COMM.GET_INIT", 1);
            Assert.Equal(0, result.ReturnInt);
            Assert.Null(result.ReturnDataSet);

            // ExecuteQuery reports the affected row count in ReturnInt, which is 1 for the single
            // viewer row.
            Assert.Equal(1, App.Exec("UPDATE LMS.USERS SET EHR_NM = 'Viewer Lee' WHERE USER_ID = 'viewer' AND EHR_NM <> 'x'"));
            Assert.Equal("Viewer Lee", App.Sql("SELECT EHR_NM FROM LMS.USERS WHERE USER_ID = 'viewer'").Rows[0]["EHR_NM"]);
        }
    }
}
