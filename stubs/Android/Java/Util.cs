// Stands in for Xamarin.Android's java.util.Observable / java.util.Observer bindings.
using Android.Runtime;

namespace Java.Util
{
	public class Observable : Java.Lang.Object
	{
	}

	public interface IObserver : IJavaObject
	{
		void Update(Observable observable, Java.Lang.Object data);
	}
}
