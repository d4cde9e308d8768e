// Stands in for Android's android.os.Build: the device is this machine (manufacturer: its OS platform, model: its CPU
// architecture, release: its OS version).
using System;
using System.Runtime.InteropServices;

namespace Android.OS
{
	public static class Build
	{
		public static string Manufacturer => Environment.OSVersion.Platform.ToString();

		public static string Model => RuntimeInformation.OSArchitecture.ToString();

		public static class VERSION
		{
			public static string Release => Environment.OSVersion.Version.ToString();
		}
	}
}
