// Stands in for the Roc.XmlRpc client library: builds an XML-RPC methodCall from the method name and parameters,
// POSTs it to the URL (HTTP basic authentication with the given credentials) and parses the methodResponse.
// A fault answer is thrown as an XmlRpcException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;

namespace Roc.XmlRpc
{
	public class XmlRpcException : Exception
	{
		public XmlRpcException(int faultCode, string faultString)
			: base(faultString)
		{
			FaultCode = faultCode;
		}

		public int FaultCode { get; }
	}

	public class XmlRpcResponse
	{
		readonly XDocument m_document;

		internal XmlRpcResponse(XDocument document)
		{
			m_document = document;
		}

		public override string ToString() => m_document.ToString();
	}

	public class XmlRpcRequest
	{
		readonly string m_url;
		readonly NetworkCredential m_credential;
		readonly int m_timeout;

		// timeout in milliseconds
		public XmlRpcRequest(string url, NetworkCredential credential, int timeout)
		{
			m_url = url;
			m_credential = credential;
			m_timeout = timeout;
		}

		public string MethodName { get; set; }

		public IList<object> Params { get; } = new List<object>();

		public XmlRpcResponse Send()
		{
			XElement parameters = new XElement("params");
			foreach (object value in Params)
				parameters.Add(new XElement("param", ToValue(value)));
			XDocument call = new XDocument(new XDeclaration("1.0", "utf-8", null),
				new XElement("methodCall", new XElement("methodName", MethodName), parameters));

			using HttpClient client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(m_timeout) };
			using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, m_url)
			{
				Content = new StringContent(call.Declaration + call.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml"),
			};
			if (m_credential != null)
				request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
					Convert.ToBase64String(Encoding.UTF8.GetBytes(m_credential.UserName + ":" + m_credential.Password)));
			using HttpResponseMessage response = client.Send(request);
			response.EnsureSuccessStatusCode();
			XDocument answer = XDocument.Parse(response.Content.ReadAsStringAsync().Result);

			XElement fault = answer.Root?.Element("fault");
			if (fault != null)
			{
				Dictionary<string, string> members = new Dictionary<string, string>();
				foreach (XElement member in fault.Descendants("member"))
					members[(string)member.Element("name")] = member.Element("value")?.Value;
				members.TryGetValue("faultCode", out string code);
				members.TryGetValue("faultString", out string text);
				throw new XmlRpcException(int.TryParse(code, out int c) ? c : 0, text);
			}
			return new XmlRpcResponse(answer);
		}

		static XElement ToValue(object value)
		{
			switch (value)
			{
				case int i:
					return new XElement("value", new XElement("int", i.ToString(CultureInfo.InvariantCulture)));
				case bool b:
					return new XElement("value", new XElement("boolean", b ? "1" : "0"));
				case double d:
					return new XElement("value", new XElement("double", d.ToString(CultureInfo.InvariantCulture)));
				// Every other value, arrays and dictionaries included, goes as an XML-RPC string
				// of its Convert.ToString form, though XML-RPC has its own array, struct,
				// dateTime.iso8601 and base64 values.
				default:
					return new XElement("value", new XElement("string", Convert.ToString(value, CultureInfo.InvariantCulture)));
			}
		}
	}
}
