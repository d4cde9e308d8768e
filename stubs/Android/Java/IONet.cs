// Stands in for Xamarin.Android's java.io / java.net bindings the game names: the I/O exception types and URLEncoder.
using System.Text;

namespace Java.IO
{
	public class IOException : Java.Lang.Exception
	{
		public IOException(string message)
			: base(message)
		{
		}
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message)
			: base(message)
		{
		}
	}
}

namespace Java.Net
{
	public class MalformedURLException : Java.IO.IOException
	{
		public MalformedURLException(string message)
			: base(message)
		{
		}
	}

	public static class URLEncoder
	{
		// application/x-www-form-urlencoded in UTF-8: letters, digits and ".-*_" stay, a space becomes '+', other bytes %XX.
		public static string Encode(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
