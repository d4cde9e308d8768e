// Stands in for Xamarin.Android's manifest attributes ([Activity], [Application], [Service], [IntentFilter]).
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool Debuggable { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		/// <summary>
		/// This stub keeps only the actions; Xamarin.Android's attribute also takes categories and
		/// data settings, and becomes a manifest intent-filter at build.
		/// </summary>
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }
	}
}
