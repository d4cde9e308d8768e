// Stands in for Android's android.util.Log: messages go to the console.
using System;

namespace Android.Util
{
	public static class Log
	{
		public static int Info(string tag, string msg)
		{
			return Write("I", tag, msg);
		}

		public static void Info(string tag, string format, params object[] args)
		{
			Write("I", tag, string.Format(format, args));
		}

		public static int Error(string tag, string msg)
		{
			return Write("E", tag, msg);
		}

		/// <summary>
		/// Returns the printed line's length in characters, prefix included, where Android's Log
		/// returns the number of bytes written.
		/// </summary>
		static int Write(string priority, string tag, string msg)
		{
			string line = priority + "/" + tag + ": " + msg;
			Console.WriteLine(line);
			return line.Length;
		}
	}
}
