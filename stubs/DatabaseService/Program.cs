// Plain stand-in for LMS_PDA's back end, the DatabaseService (a WCF service in front of Oracle PL/SQL packages).
// - SOAP 1.1 endpoint http://127.0.0.1:<LMS_SOAP_PORT>/LMS_PDA with the five operations of the web reference;
//   each procedure call "PKG.PROC" runs the MariaDB stored procedure PROC in database PKG, IN parameters bound
//   by name (those not sent are NULL), OUT parameters O_RTN_INT / O_RTN_STR giving ReturnInt / ReturnString,
//   and every result set a table of the DataSet.
// - The socket protocol of AsyncSocketClient (STX proc;overload;p1,p2,... ETX -> STX int;string ETX) on LMS_SOCKET_PORT.
// - The update check's PDA_SETUP/PDA_Version.xml (AppVersion from table LMS.PDA_VERSION) on LMS_UPDATE_PORT.
// Settings are environment variables; the defaults below are what MAIN.WCFSet uses.
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MySqlConnector;

static class Program
{
    const string Tempuri = "http://tempuri.org/";

    static string Setting(string name, string value) => Environment.GetEnvironmentVariable(name) ?? value;

    static readonly string ConnectionString = Setting("LMS_DB", "Server=127.0.0.1;Port=3306;User ID=lms;Password=lms;Database=LMS");
    static readonly string ServiceUser = Setting("LMS_SERVICE_USER", "<USER_ID>");
    static readonly string ServicePassword = Setting("LMS_SERVICE_PASSWORD", "<PASSWORD>");
    static readonly string UpdatePort = Setting("LMS_UPDATE_PORT", "7056");

    static void Main()
    {
        string soapPort = Setting("LMS_SOAP_PORT", "8101");
        int socketPort = int.Parse(Setting("LMS_SOCKET_PORT", "8102"));

        HttpListener http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{soapPort}/");
        http.Prefixes.Add($"http://127.0.0.1:{UpdatePort}/");
        http.Start();

        TcpListener socket = new TcpListener(IPAddress.Loopback, socketPort);
        socket.Start();
        new Thread(() => { while (true) { TcpClient c = socket.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => ServeSocket(c)); } }) { IsBackground = true }.Start();

        Console.WriteLine($"DatabaseService stand-in: SOAP :{soapPort}/LMS_PDA, socket :{socketPort}, update :{UpdatePort}/PDA_SETUP");
        while (true)
        {
            HttpListenerContext ctx = http.GetContext();
            ThreadPool.QueueUserWorkItem(_ => ServeHttp(ctx));
        }
    }

    static void ServeHttp(HttpListenerContext ctx)
    {
        try
        {
            string path = WebUtility.UrlDecode(ctx.Request.RawUrl).Replace('\\', '/');
            if (ctx.Request.LocalEndPoint.Port.ToString() == UpdatePort)
            {
                if (!path.StartsWith("/PDA_SETUP/") || !path.EndsWith("/PDA_Version.xml")) { ctx.Response.StatusCode = 404; return; }
                string version = Convert.ToString(Query("SELECT APP_VERSION FROM PDA_VERSION").Tables[0].Rows[0][0]);
                Write(ctx, "text/xml", $"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<PDA_Version><AppVersion>{version}</AppVersion></PDA_Version>");
                return;
            }
            if (path.TrimEnd('/') != "/LMS_PDA" || ctx.Request.HttpMethod != "POST") { ctx.Response.StatusCode = 404; return; }

            XmlDocument request = new XmlDocument();
            request.Load(ctx.Request.InputStream);
            XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
            string op = call.LocalName;
            string Arg(string name) => call.GetElementsByTagName(name, Tempuri).Count > 0 ? call.GetElementsByTagName(name, Tempuri)[0].InnerText : null;

            Write(ctx, "text/xml; charset=utf-8", Envelope(op, w =>
            {
                if (op == "CheckUserIDAndPassword")
                {
                    bool ok = Arg("userID") == ServiceUser && Arg("password") == ServicePassword;
                    w.WriteElementString("CheckUserIDAndPasswordResult", Tempuri, ok ? "true" : "false");
                    w.WriteElementString("authority", Tempuri, ok ? "true" : "false");
                    return;
                }
                ReturnDataStructure result;
                if (op == "ExecuteProcReturnDataSet" || op == "ExecuteProcNoReturnDataSet")
                {
                    Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (XmlElement kv in call.GetElementsByTagName("KeyValueOfstringanyType", "http://schemas.microsoft.com/2003/10/Serialization/Arrays"))
                    {
                        XmlElement value = (XmlElement)kv.GetElementsByTagName("Value", kv.NamespaceURI)[0];
                        args[kv.GetElementsByTagName("Key", kv.NamespaceURI)[0].InnerText] =
                            value == null || value.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true" ? null : value.InnerText;
                    }
                    result = RunProcedure(Arg("procName"), args, null);
                    if (op == "ExecuteProcNoReturnDataSet") result.ReturnDataSet = null;
                }
                else if (op == "ExecuteQuery" || op == "ExecuteQueryReturnDataSet")
                {
                    result = RunQuery(Arg("sql"), op == "ExecuteQueryReturnDataSet");
                }
                else throw new InvalidOperationException("Unknown operation " + op);
                new XmlSerializer(typeof(ReturnDataStructure), new XmlRootAttribute(op + "Result") { Namespace = Tempuri }).Serialize(w, result);
            }));
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
            ctx.Response.StatusCode = 500;
            Write(ctx, "text/xml; charset=utf-8", Fault(ex.Message));
        }
        finally { ctx.Response.Close(); }
    }

    static string Envelope(string op, Action<XmlWriter> body)
    {
        StringBuilder sb = new StringBuilder();
        using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            w.WriteStartElement("s", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("s", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement(op + "Response", Tempuri);
            body(w);
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
        }
        return sb.ToString();
    }

    static string Fault(string message) =>
        "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Server</faultcode><faultstring>"
        + WebUtility.HtmlEncode(message) + "</faultstring></s:Fault></s:Body></s:Envelope>";

    static void Write(HttpListenerContext ctx, string contentType, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        ctx.Response.ContentType = contentType;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    // STX proc;overload;p1,p2,... ETX -> STX ReturnInt;ReturnString ETX, the values bound to the IN parameters in order.
    static void ServeSocket(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            string reply;
            try
            {
                StringBuilder sb = new StringBuilder();
                byte[] buffer = new byte[1024];
                int n;
                while (sb.ToString().IndexOf('\x03') < 0 && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    sb.Append(Encoding.UTF8.GetString(buffer, 0, n));
                string[] parts = sb.ToString().Trim('\x02', '\x03').Split(';');
                ReturnDataStructure result = RunProcedure(parts[0], null, parts.Length > 2 && parts[2] != "" ? parts[2].Split(',') : new string[0]);
                reply = result.ReturnInt + ";" + result.ReturnString;
            }
            catch (Exception ex) { reply = "-1;" + ex.Message.Replace(";", ","); }
            byte[] bytes = Encoding.UTF8.GetBytes("\x02" + reply + "\x03");
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    // Runs PKG.PROC with the IN parameters by name (args) or in order (ordered).
    static ReturnDataStructure RunProcedure(string procName, Dictionary<string, string> args, string[] ordered)
    {
        string[] name = procName.Split('.');
        using MySqlConnection conn = new MySqlConnection(ConnectionString);
        conn.Open();
        using MySqlCommand cmd = new MySqlCommand($"`{name[0]}`.`{name[1]}`", conn) { CommandType = CommandType.StoredProcedure };

        List<(string Mode, string Name)> parameters = new List<(string, string)>();
        using (MySqlCommand meta = new MySqlCommand("SELECT PARAMETER_MODE, PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = @s AND SPECIFIC_NAME = @p AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", conn))
        {
            meta.Parameters.AddWithValue("@s", name[0]);
            meta.Parameters.AddWithValue("@p", name[1]);
            using MySqlDataReader r = meta.ExecuteReader();
            while (r.Read()) parameters.Add((r.GetString(0), r.GetString(1)));
        }
        if (parameters.Count == 0) throw new InvalidOperationException($"Procedure {procName} does not exist.");
        if (args != null)
            foreach (string key in args.Keys)
                if (!parameters.Exists(p => string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException($"{procName} has no parameter {key}.");

        int position = 0;
        foreach ((string mode, string pname) in parameters)
        {
            MySqlParameter p = cmd.Parameters.Add(new MySqlParameter("@" + pname, MySqlDbType.VarChar));
            if (mode == "IN")
            {
                string value = null;
                if (args != null) args.TryGetValue(pname, out value);
                else if (position < ordered.Length) value = ordered[position];
                position++;
                p.Value = (object)value ?? DBNull.Value;
            }
            else p.Direction = mode == "OUT" ? ParameterDirection.Output : ParameterDirection.InputOutput;
        }

        DataSet ds = new DataSet();
        new MySqlDataAdapter(cmd).Fill(ds);
        return new ReturnDataStructure
        {
            ReturnDataSet = ds,
            ReturnInt = cmd.Parameters.Contains("@O_RTN_INT") && cmd.Parameters["@O_RTN_INT"].Value != DBNull.Value ? Convert.ToInt32(cmd.Parameters["@O_RTN_INT"].Value) : 0,
            ReturnString = cmd.Parameters.Contains("@O_RTN_STR") ? Convert.ToString(cmd.Parameters["@O_RTN_STR"].Value) : "",
        };
    }

    // ExecuteQuery: ReturnInt = rows affected; ExecuteQueryReturnDataSet: the result sets, ReturnInt = rows read.
    static ReturnDataStructure RunQuery(string sql, bool returnDataSet)
    {
        using MySqlConnection conn = new MySqlConnection(ConnectionString);
        conn.Open();
        using MySqlCommand cmd = new MySqlCommand(sql, conn);
        if (!returnDataSet) return new ReturnDataStructure { ReturnInt = cmd.ExecuteNonQuery(), ReturnString = "" };
        DataSet ds = new DataSet();
        int rows = new MySqlDataAdapter(cmd).Fill(ds);
        return new ReturnDataStructure { ReturnDataSet = ds, ReturnInt = rows, ReturnString = "" };
    }

    static DataSet Query(string sql) => RunQuery(sql, true).ReturnDataSet;
}

[XmlType(Namespace = "http://schemas.datacontract.org/2004/07/DatabaseService")]
public class ReturnDataStructure
{
    [XmlElement(IsNullable = true)]
    public DataSet ReturnDataSet;

    public int ReturnInt;

    [XmlElement(IsNullable = true)]
    public string ReturnString;
}
