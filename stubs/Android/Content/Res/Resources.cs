// Stands in for Android's android.content.res: the assets shipped with the app (files under the output folder's
// Assets/), and the device configuration. The device is a phone: touch screen, no hardware keyboard, normal screen size.
using System;
using System.IO;

namespace Android.Content.Res
{
	public class AssetManager : Java.Lang.Object
	{
		public static string RootDirectory => Path.Combine(AppContext.BaseDirectory, "Assets");

		/// <summary>
		/// A missing file throws System.IO exceptions here, whereas Android throws
		/// Java.IO.IOException.
		/// </summary>
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(RootDirectory, fileName));
		}
	}

	public enum HardKeyboardHidden
	{
		Undefined = 0,
		No = 1,
		Yes = 2,
	}

	public enum KeyboardType
	{
		Undefined = 0,
		Nokeys = 1,
		Qwerty = 2,
		Twelvekey = 3,
	}

	[Flags]
	public enum ScreenLayout
	{
		SizeUndefined = 0,
		SizeSmall = 1,
		SizeNormal = 2,
		SizeLarge = 3,
		SizeXlarge = 4,
		SizeMask = 15,
	}

	public class Configuration : Java.Lang.Object
	{
		public HardKeyboardHidden HardKeyboardHidden { get; set; } = HardKeyboardHidden.Yes;
		public KeyboardType Keyboard { get; set; } = KeyboardType.Nokeys;
		public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
	}

	public class Resources : Java.Lang.Object
	{
		public static Resources System { get; } = new Resources();

		public Configuration Configuration { get; } = new Configuration();
	}
}
