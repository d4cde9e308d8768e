/*
 * Fetches the list of purchasable packages from a payment service over XML-RPC and keeps the
 * packages whose unit maps to a known resource type in a static list. UpdatePackages builds the
 * game server host from ServerCall.RPC and sends the request through CallInterfaceSAI. It then
 * walks the methodResponse XML with XPath and fills one SPackage per array entry, reading string
 * members through GetStringValue and checking units with GetResourceTypeByUnit. Callers read the
 * results through GetNumPackages and GetPackage. They see only what earlier UpdatePackages calls
 * have added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.Util;
using System.Xml.Linq;
using System.Xml.XPath;
using BF_GUI;
using Newtonsoft.Json;
using Roc.XmlRpc;

namespace VellaVo
{
    public static class SAIManager
    {
        /// <summary>
        /// One package as parsed from the response; each string field stays null when its member is
        /// absent or not a string value, and the resource type keeps the enum's default until a
        /// unit is mapped.
        /// </summary>
        public struct SPackage
        {
            /// <summary>
            /// Only the last dot-separated segment of the packageId is kept, e.g. "a.b.pack5"
            /// becomes "pack5".
            /// </summary>
            public string m_strPackageId;
            public string m_strActive;
            public string m_strUnit;
            public string m_strCredit;
            public Enums.ResourceTypes m_eResourceType;
        }

        private const string GAME_ID = "14";
        private const string SHOP = "Google";

        /// <summary>
        /// Built once in the static constructor and sent with every request made in
        /// CallInterfaceSAI.
        /// </summary>
        private static NetworkCredential m_clNetworkCredential;
        /// <summary>
        /// UpdatePackages appends to this list and GetPackage indexes into it.
        /// </summary>
        private static List<SPackage> m_listPackages;

        // ***********************************************
        static SAIManager()
        {
            char[] ar = "SAI_PASSWORD_PLACEHOLDER".ToCharArray();
            string strPW = new string(ar);

            m_clNetworkCredential = new NetworkCredential("SAI_USERNAME_PLACEHOLDER", strPW);
            m_listPackages = new List<SPackage>();
        }

        // ***********************************************
        public static int GetNumPackages()
        {
            // Zero until an UpdatePackages call has accepted at least one package.
            return m_listPackages.Count;
        }

        // ***********************************************
        public static bool GetPackage(int iIndex, ref SPackage sPackage)
        {
            // When the index is past the end, this returns false and sPackage keeps whatever the
            // caller passed in.
            if (iIndex < m_listPackages.Count)
            {
                sPackage = m_listPackages[iIndex];
                return true;
            }
            return false;
        }

        // ***********************************************
        public static void UpdatePackages()
        {
            string strServerURL = "";
            string strServerPrefix = "http://";
            int iPrefixPos = ServerCall.RPC.ServerAddress.IndexOf(strServerPrefix);
            if (iPrefixPos != -1)
                strServerURL = ServerCall.RPC.ServerAddress.Remove(iPrefixPos, strServerPrefix.Length);

            // The "local" and "ptr" server IDs, and an empty host, are replaced by one fixed host.
            if (ServerCall.RPC.ServerID == "local" || ServerCall.RPC.ServerID == "ptr" || strServerURL.Length == 0)
                strServerURL = "s1.gameserver-de.example";

            // The method name comes first, and the strings after it go into the request as
            // positional parameters in this order.
            string strResult = CallInterfaceSAI("getPackage", "miramagia", GAME_ID, strServerURL, "0", SHOP);

            // CallInterfaceSAI returns an empty string on any failure, so in that case no package
            // is added.
            if (strResult.Length > 0)
            {
                XDocument xmlDoc = XDocument.Parse(strResult);
                foreach (XElement xmlResponseMemberElement in xmlDoc.XPathSelectElements("methodResponse/params/param/value/array/data/value"))
                {
                    SPackage sPackage = new SPackage();
                    // Only an unknown unit sets this flag, so a package with no unit member is
                    // still added, with the default resource type.
                    bool bErrorFound = false;
                    // Members are matched by their name child, and names other than the four below
                    // are ignored.
                    foreach (XElement xmlPackageMemberElement in xmlResponseMemberElement.XPathSelectElements("struct/member"))
                    {
                        XElement clPackageNameElement = xmlPackageMemberElement.Element("name");
                        if (clPackageNameElement != null)
                        {
                            switch (clPackageNameElement.Value)
                            {
                                case "packageId":
                                    string strPackageId = GetStringValue(xmlPackageMemberElement);
                                    if (strPackageId != null)
                                    {
                                        string[] strSplit = strPackageId.Split('.');
                                        sPackage.m_strPackageId = strSplit[strSplit.Length - 1];
                                    }
                                    break;

                                case "active":
                                    string strActive = GetStringValue(xmlPackageMemberElement);
                                    if (strActive != null)
                                        sPackage.m_strActive = strActive;

                                    break;

                                case "unit":
                                    string strUnit = GetStringValue(xmlPackageMemberElement);
                                    if (strUnit != null)
                                    {
                                        sPackage.m_strUnit = strUnit;
                                        if (!GetResourceTypeByUnit(sPackage.m_strUnit, ref sPackage.m_eResourceType))
                                            bErrorFound = true;
                                    }
                                    break;

                                case "credit":
                                    string strCredit = GetStringValue(xmlPackageMemberElement);
                                    if (strCredit != null)
                                        sPackage.m_strCredit = strCredit;
                                    break;
                            }
                        }
                    }

                    if (!bErrorFound)
                        m_listPackages.Add(sPackage);
                }

                // Logs the whole list, including packages added by earlier calls.
                foreach (var sPackage in m_listPackages)                
                    Log.Info("VellaVo", "SAI Package: ID: {0} , {1} {2} , {3}({4})", sPackage.m_strPackageId, sPackage.m_strCredit, sPackage.m_strUnit, sPackage.m_eResourceType.ToString(), (int)sPackage.m_eResourceType);
            }
        }

        // ***********************************************
        static string GetStringValue(XElement clMemberElement)
        {
            // Yields null unless the member has a value element with a string child; e.g.
            // <value><int>5</int></value> gives null, and callers then leave the field unset.
            string result = null;

            XElement clValueElement = clMemberElement.Element("value");
            if (clValueElement != null)
            {
                XElement clStringValueElement = clValueElement.Element("string");
                if (clStringValueElement != null)                
                    result = clStringValueElement.Value;                
            }

            return result;
        }

        // ***********************************************
        static bool GetResourceTypeByUnit(string strUnit, ref Enums.ResourceTypes eResourceType)
        {
            // Only "Rubine" is recognised and maps to PAYMENT; any other unit returns false and
            // leaves eResourceType unchanged.
            switch (strUnit)
            { 
                case "Rubine": eResourceType = Enums.ResourceTypes.PAYMENT; return true;
            }
            return false;
        }

        // ***********************************************
        private static String CallInterfaceSAI(string strFunctionName, params string[] arParameters)
        {
            XmlRpcRequest cmRequest = new XmlRpcRequest("https://sai.payment-api.example/xmlrpcapi/v1", m_clNetworkCredential, 1000);
            cmRequest.MethodName = strFunctionName;
            // Parameters are added in the order they were given, which is the order the remote
            // method receives them.
            for (int i = 0; i < arParameters.Length; ++i)
                cmRequest.Params.Add(arParameters[i]);

            try
            {
                XmlRpcResponse cmResonse = cmRequest.Send();
                string str = cmResonse.ToString();

                // The parse is there to log the response as formatted XML; a response that is not
                // XML throws here and is treated as a failure.
                XDocument xmlDoc = XDocument.Parse(str);
                Log.Info("VellaVo", "SAI Response: " + xmlDoc.ToString());
                
                // The unformatted response text is returned, not the parsed document.
                return cmResonse.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions from sending or parsing are logged and swallowed, and the caller gets
                // an empty string.
                Log.Info("VellaVo", ex.ToString());
            }
            return string.Empty;
        }
    }
}
