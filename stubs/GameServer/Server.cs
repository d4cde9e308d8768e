// Stand-in for the game's server (the game's own backend cannot be had): a plain HttpListener that answers the
// client's calls, POST /rpc/interface_mobile.php (interface, function, param0..N), from one player's state in memory,
// and the SAI XML-RPC getPackage call at /xmlrpcapi/v1. Wire rules: gaps/server-calls.md §0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace GameServer
{
    public class Fail : Exception
    {
        public readonly int Code;
        public string Body;                         // a whole answer instead of the XML error

        public Fail(int code, string text) : base(text)
        {
            Code = code;
        }
    }

    public partial class Server
    {
        // the fixed host names the game calls; /etc/hosts points them at 127.0.0.1
        public static readonly string[] HostNames =
        {
            "s1.gameserver-de.example", "s1.gameserver-com.example", "s1.gameserver-fr.example", "s1.gameserver-es.example",
            "s1.gameserver-it.example", "s1.gameserver-nl.example", "s1.gameserver-pt.example", "s1.gameserver-br.example",
            "s1.gameserver-ru.example", "s1.gameserver-pl.example",
            "s1.realm-de.example", "s1.realm-uk.example", "s1.realm-fr.example", "s1.realm-com.example",
            "sai.payment-api.example"
        };

        static readonly HashSet<string> PublicCalls = new HashSet<string>
        {
            "UserInterface/login", "UserInterface/facebook_login", "UserInterface/facebook_connect", "UserInterface/get_user_by_facebook_id"
        };

        readonly HttpListener m_listener = new HttpListener();
        readonly Dictionary<string, Func<string[], object>> m_calls = new Dictionary<string, Func<string[], object>>();
        Thread m_thread;
        string m_host, m_version;

        public Player Player = new Player();
        public TextWriter Log;
        public HashSet<string> Unanswered = new HashSet<string>();          // "Interface/function": no answer (HTTP 503, as from a proxy)
        public Dictionary<string, int> Errors = new Dictionary<string, int>(); // "Interface/function" -> the error code answered
        public int Port { get; }
        public string BaseAddress => "http://127.0.0.1:" + Port;

        // port 0 picks a free one; host names that resolve to this machine are answered too
        public Server(int port, params string[] hostNames)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            m_listener.Prefixes.Add(BaseAddress + "/");
            foreach (string host in hostNames)
            {
                try
                {
                    if (Dns.GetHostAddresses(host).Any(IPAddress.IsLoopback))
                    {
                        m_listener.Prefixes.Add($"http://{host}:{port}/");
                    }
                }
                catch (SocketException)
                {
                }
            }
            RegisterCalls();
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public void Stop()
        {
            m_listener.Close();
            m_thread?.Join();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;     // stopped
                }
                try
                {
                    string request = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = ctx.Request.Url.AbsolutePath, answer = "";
                    if (ctx.Request.HttpMethod != "POST")
                    {
                        ctx.Response.StatusCode = 405;
                    }
                    else if (path == "/rpc/interface_mobile.php")
                    {
                        m_host = ctx.Request.Headers["Host"];
                        System.Collections.Specialized.NameValueCollection form = HttpUtility.ParseQueryString(request);
                        if (Unanswered.Contains(form["interface"] + "/" + form["function"]))
                        {
                            ctx.Response.StatusCode = 503;      // the server cannot be reached: no answer of the game's server
                        }
                        else
                        {
                            answer = Rpc(form);
                        }
                    }
                    else if (path == "/xmlrpcapi/v1")
                    {
                        ctx.Response.ContentType = "text/xml";
                        answer = Sai(XDocument.Parse(request));
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    ctx.Response.Abort();
                }
            }
        }

        string Rpc(System.Collections.Specialized.NameValueCollection form)
        {
            string call = form["interface"] + "/" + form["function"];
            List<string> p = new List<string>();
            for (int i = 0; form["param" + i] != null; i++)
            {
                p.Add(form["param" + i]);
            }
            m_version = form["version"];
            Log?.WriteLine("{0}({1})", call, string.Join(", ", p));
            try
            {
                if (!m_calls.TryGetValue(call, out Func<string[], object> handler))
                {
                    throw new Fail(7, "unknown call " + call);
                }
                if (Errors.TryGetValue(call, out int code))
                {
                    throw new Fail(code, "error set for " + call);
                }
                if (!Player.LoggedIn && !call.StartsWith("RealmInterface/") && !PublicCalls.Contains(call))
                {
                    throw new Fail(16, "not logged in");
                }
                Player.Tick(DateTime.UtcNow);
                object value = handler(p.ToArray());
                return "{\"result\":{\"result_code\":0,\"error_code\":0" + (value == null ? "" : ",\"value\":" + JsonSerializer.Serialize(value, value.GetType())) + "}}";
            }
            catch (Exception e)
            {
                Fail f = e as Fail ?? new Fail(7, "invalid call: " + e.Message);
                return f.Body ?? $"<result><error_code>{f.Code}</error_code><error_description>{SecurityElement.Escape(f.Message)}</error_description></result>";
            }
        }

        // SAI XML-RPC: getPackage(project, game id, server, 0, shop) -> the ruby packages of the shop
        string Sai(XDocument call)
        {
            string method = (string)call.Root.Element("methodName");
            string[] p = call.Root.Descendants("param").Select(e => e.Element("value").Value).ToArray();
            Log?.WriteLine("SAI {0}({1})", method, string.Join(", ", p));
            if (method != "getPackage" || p.Length < 5)
            {
                return "<?xml version=\"1.0\"?><methodResponse><fault><value><struct><member><name>faultCode</name><value><int>1</int></value></member>" +
                       "<member><name>faultString</name><value><string>unknown method</string></value></member></struct></value></fault></methodResponse>";
            }
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?><methodResponse><params><param><value><array><data>");
            foreach (KeyValuePair<int, int> package in p[4] == "Google" ? Player.Packages : new Dictionary<int, int>())
            {
                sb.Append("<value><struct>");
                foreach ((string name, string value) in new[] { ("packageId", $"{p[0]}.rubies.{package.Key}"), ("active", "1"), ("unit", "Rubine"), ("credit", package.Value.ToString()) })
                {
                    sb.Append($"<member><name>{name}</name><value><string>{SecurityElement.Escape(value)}</string></value></member>");
                }
                sb.Append("</struct></value>");
            }
            return sb.Append("</data></array></value></param></params></methodResponse>").ToString();
        }
    }
}
