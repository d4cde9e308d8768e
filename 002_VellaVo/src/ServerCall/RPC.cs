/*
 * Sends a remote procedure call to the game server as a synchronous form POST and returns the raw
 * response text, and offers JSON helpers for turning that text into objects. Each call names an
 * interface, a function and string parameters, and adds an MD5 hash built from the stored salt,
 * build and version strings together with those same values. One shared cookie container is
 * reused, so cookies from earlier responses go out with later calls. Server address, mobile
 * version and timeout are static settings that must be set before calling. Failures inside the
 * request raise OnCallInterfaceFailed and yield null instead of throwing.
 */
using System;
using System.IO;
using System.Net;

using System.Text;
using System.Threading;
using Android.Util;


using Java.Net;

using System.Security.Cryptography;
using System.Diagnostics;

using Newtonsoft.Json;




namespace ServerCall {
    static class RPC {
        /**********************************
        * Variables
        **********************************/

        public static readonly int DEFAULT_CONNECTION_TIMEOUT_MS = 6000;

        /// <summary>
        /// Shared by every request, so server cookies carry over from one call to the next for the
        /// life of the process.
        /// </summary>
        private static CookieContainer m_cCookieJar = new CookieContainer();

        private static string m_strSaltID = "SALT_PLACEHOLDER";
        private static string m_strBuildID = "BUILD_ID_PLACEHOLDER";

        private static string m_strServerAddress = "";
        private static string m_strServerID = "";
        private static string m_strServerName = "";
        private static int m_iServerNumber = -1;

        private static string m_strMobileVersion = "";

        /// <summary>
        /// Restarted at the start of each call and used only to log how long the call took.
        /// </summary>
        private static Stopwatch m_clStopwatch = new Stopwatch();

        private static int m_iConnectionTimeoutMs = DEFAULT_CONNECTION_TIMEOUT_MS;



        /**********************************
        * Public
        **********************************/

        public delegate void OnCallInterfaceFailedEvent();
        /// <summary>
        /// Raised from the catch block of CallInterface, on the calling thread, before null is
        /// returned.
        /// </summary>
        public static event OnCallInterfaceFailedEvent OnCallInterfaceFailed;


        public static string ServerAddress {
            get {
                return (m_strServerAddress);
            }

            set {
                m_strServerAddress = value;
            }
        }

        public static string ServerID {
            get {
                return (m_strServerID);
            }

            set {
                m_strServerID = value;
            }
        }

        public static string ServerName {
            get {
                return (m_strServerName);
            }

            set {
                m_strServerName = value;
            }
        }

        public static int ServerNumber {
            get {
                return (m_iServerNumber);
            }

            set {
                m_iServerNumber = value;
            }
        }

        public static string MobileVersion {
            get {
                return (m_strMobileVersion);
            }

            set {
                m_strMobileVersion = value;
            }
        }

        public static int ConnectionTimeoutMs {
            get {
                return (m_iConnectionTimeoutMs);
            }

            set {
                m_iConnectionTimeoutMs = value;
            }
        }


        public static String GetBuildID() {
            return (m_strBuildID);
        }

        /// <summary>
        /// Blocks the calling thread until the response is read or the timeout expires. The path is
        /// appended directly to ServerAddress, and the Uri is built before the try block, so an
        /// address that does not form a valid absolute URI throws to the caller instead of raising
        /// the event.
        /// </summary>
        public static String CallInterface(String interfaceName, String functionName, params String[] parameters) {
            m_clStopwatch.Restart();

            // Clears the process-wide default proxy and the 100-continue handshake, so requests go
            // direct and send their body without waiting for an interim reply.
            WebRequest.DefaultWebProxy = null;
            ServicePointManager.Expect100Continue = false;

            HttpWebRequest clReq = (HttpWebRequest)WebRequest.Create(new Uri(m_strServerAddress + "/rpc/interface_mobile.php"));
            clReq.Method = "POST";
            clReq.ContentType = "application/x-www-form-urlencoded";

            clReq.CookieContainer = m_cCookieJar;
            clReq.Proxy = null;
            clReq.KeepAlive = false;
            // The same limit covers waiting for the response and each read or write on the
            // streams.
            clReq.Timeout = m_iConnectionTimeoutMs;
            clReq.ReadWriteTimeout = m_iConnectionTimeoutMs;

            try {
                // The hash input joins salt, build ID, mobile version, the literal request id 0,
                // interface, function and each raw, unencoded parameter, with no separators; the 0
                // here must match request_id in the body below.
                StringBuilder sbParamHashString = new StringBuilder();
                sbParamHashString.Append(m_strSaltID);
                sbParamHashString.Append(m_strBuildID);
                sbParamHashString.Append(m_strMobileVersion);
                sbParamHashString.Append("0");
                sbParamHashString.Append(interfaceName);
                sbParamHashString.Append(functionName);

                for (int i = 0; i < parameters.GetLength(0); i++) {
                    sbParamHashString.Append(parameters[i]);
                }

                String hashInputString = sbParamHashString.ToString();
                HashMD5(ref hashInputString);

                StringBuilder pms = new StringBuilder();

                // Parameters become param0, param1 and so on in call order, each URL-encoded, so
                // ("a b", "c") gives "&param0=a+b&param1=c"; the interface and function names go
                // into the body as given.
                for (int i = 0; i < parameters.GetLength(0); i++) {
                    pms.Append("&");
                    pms.Append(String.Format("param{0}={1}", i, URLEncoder.Encode(parameters[i])));
                }

                Log.Info("------------------------------------------", "Calling {0}::{1}", interfaceName, functionName);

                String postData = "interface=" + interfaceName + "&function=" + functionName + pms.ToString() + "&request_id=0&hash=" + hashInputString + "&version=" + m_strMobileVersion;

                Log.Info("------------------------------------------", String.Format("Server: {0}", m_strServerAddress));

                ASCIIEncoding ascii = new ASCIIEncoding();
                // The body is ASCII-encoded; the URL-encoded parameters are already ASCII.
                byte[] postBytes = ascii.GetBytes(postData);

                clReq.ContentLength = postBytes.Length;
                using (Stream reqStream = clReq.GetRequestStream()) {
                    reqStream.Write(postBytes, 0, postBytes.Length);

                    using (HttpWebResponse resp = (HttpWebResponse)clReq.GetResponse()) {
                        using (Stream stream = resp.GetResponseStream()) {
                            // The reply is decoded with the en-US ANSI code page, not UTF-8.
                            StreamReader reader = new StreamReader(stream, System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.GetCultureInfo("en-US").TextInfo.ANSICodePage));

                            String received = reader.ReadToEnd();
                            reader.Close();

                            Log.Info("VellaVo", "------------------------------------------ dt: {0:n0} ms , Server call result: {1}", m_clStopwatch.ElapsedMilliseconds, received);

                            return (received);
                        }
                    }
                }
            }
            catch (Exception e) {
                if(OnCallInterfaceFailed != null) {
                    OnCallInterfaceFailed();
                }

                Log.Info("VellaVo", "------------------------------------------ dt: {0:n0} ms , Server call failed! -> Exception: {1}", m_clStopwatch.ElapsedMilliseconds, e.ToString());
                // Any exception thrown inside the try block ends here, including timeouts and the
                // WebException that GetResponse throws for HTTP error statuses.
                return (null);
            }
        }

        /**********************************
        * Web Service
        **********************************/
        private static void HashMD5(ref string strStringToHash) {
            // Replaces the string in place with the lowercase hex form of the MD5 of its UTF-8
            // bytes, always 32 characters because the digest is 16 bytes.
            System.Security.Cryptography.MD5 hasher = System.Security.Cryptography.MD5.Create();

            byte[] hash = hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strStringToHash));

            StringBuilder hashString = new StringBuilder();

            for (int i = 0; i < hash.Length; i++) {
                hashString.Append(hash[i].ToString("x2"));
            }

            strStringToHash = hashString.ToString();
        }

        /// <summary>
        /// Thin wrapper over Json.NET; unlike Populate, a malformed string throws to the caller.
        /// </summary>
        public static T Deserialise<T>(String strJsonValues) {
            return (JsonConvert.DeserializeObject<T>(strJsonValues));
        }

        /// <summary>
        /// Fills fields of an existing object from JSON, with type-name handling off so any type
        /// hints in the text are not used to choose types.
        /// </summary>
        public static void Populate(String strJsonToken, object obj) {
            JsonSerializerSettings clSettings = new JsonSerializerSettings();
            clSettings.TypeNameHandling = TypeNameHandling.None;

            try {
                JsonConvert.PopulateObject(strJsonToken, obj, clSettings);
            }
            catch (Exception ex) {
                // On a parse error a MethodCall is flagged with CallFailed; for any other object
                // the exception is dropped.
                MethodCall mc1 = obj as MethodCall;
                if (mc1 != null) {
                    Log.Info("MethodCall", "Exception: " + ex.ToString());
                    mc1.CallFailed = true;
                }
            }
        }
    }
}
