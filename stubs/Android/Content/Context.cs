// Stands in for Android's android.content.Context: preferences kept for the process, system services, the package
// (name, version "1.0"), assets read from the output folder's Assets/, resources, and binding to services in this process.
using System;
using System.Linq;
using System.Reflection;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Views.InputMethods;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";
		public const string InputMethodService = "input_method";

		public virtual string PackageName => GetType().Namespace?.ToLowerInvariant() ?? "app";

		public virtual PackageManager PackageManager => new PackageManager();

		public virtual AssetManager Assets => new AssetManager();

		public virtual Resources Resources => Resources.System;

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return SharedPreferences.Get(name);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case ConnectivityService:
					return new ConnectivityManager();
				case InputMethodService:
					return new InputMethodManager();
				default:
					return null;
			}
		}

		// Android opens the activity that handles the intent; here none is installed besides the game.
		public virtual void StartActivity(Intent intent)
		{
			Console.WriteLine("StartActivity: " + intent);
		}

		// Finds the service declared for the intent's action ([Service] class with a matching [IntentFilter]) in the
		// loaded assemblies, binds it and reports the binder to the connection on the main thread, as Android does.
		public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => typeof(Android.App.Service).IsAssignableFrom(t) && !t.IsAbstract
					&& t.GetCustomAttributes<Android.App.IntentFilterAttribute>().Any(f => f.Actions.Contains(service.Action)));
			if (type == null)
				return false;
			Android.App.Service instance = (Android.App.Service)Activator.CreateInstance(type);
			instance.OnCreate();
			IBinder binder = instance.OnBind(service);
			ComponentName name = new ComponentName(PackageName, type.FullName);
			MainThread.Post(() => conn.OnServiceConnected(name, binder));
			return true;
		}

		public virtual void UnbindService(IServiceConnection conn)
		{
		}
	}

	public enum Bind
	{
		AutoCreate = 1,
	}

	public interface IServiceConnection : Android.Runtime.IJavaObject
	{
		void OnServiceConnected(ComponentName name, IBinder service);
		void OnServiceDisconnected(ComponentName name);
	}

	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName(string pkg, string cls)
		{
			PackageName = pkg;
			ClassName = cls;
		}

		public string PackageName { get; }
		public string ClassName { get; }
	}
}
