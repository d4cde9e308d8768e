// Stands in for Xamarin.Android's java.lang bindings (Java.Lang.Object and the few java.lang classes the code names).
// Objects carry a JNI handle as in Xamarin; with no Java VM behind them it stays zero.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject
	{
		IntPtr m_handle;

		public Object()
		{
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			m_handle = handle;
		}

		public IntPtr Handle => m_handle;

		protected virtual IntPtr ThresholdClass => IntPtr.Zero;

		protected virtual Type ThresholdType => typeof(Object);

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			m_handle = value;
		}

		// No Java object exists for a handle to point at, so no handle has a managed peer.
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			m_handle = IntPtr.Zero;
		}

		public static explicit operator int(Object value) => ((Integer)value).IntValue();
	}

	public class Throwable : System.Exception, IJavaObject
	{
		public Throwable()
		{
		}

		public Throwable(string message)
			: base(message)
		{
		}

		public IntPtr Handle => IntPtr.Zero;

		public void Dispose()
		{
		}

		public void PrintStackTrace()
		{
			Console.Error.WriteLine(this);
		}
	}

	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message)
			: base(message)
		{
		}
	}

	public class Class : Object
	{
	}

	public class Thread : Object
	{
		public Thread(IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
	}

	public abstract class Enum : Object
	{
		protected Enum(IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
	}

	public sealed class Long : Object
	{
	}

	public sealed class Integer : Object
	{
		readonly int m_value;

		public Integer(int value)
		{
			m_value = value;
		}

		public int IntValue() => m_value;
	}

	public sealed class Boolean : Object
	{
		readonly bool m_value;

		public Boolean(bool value)
		{
			m_value = value;
		}

		public bool BooleanValue() => m_value;
	}

	public sealed class String : Object
	{
		readonly string m_value;

		public String(string value)
		{
			m_value = value;
		}

		public override string ToString() => m_value;
	}
}
