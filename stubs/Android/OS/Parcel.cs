// Stands in for Android's android.os.Parcel / IParcelable: an in-memory parcel. Values are read back in the order
// they were written, which is all an AIDL proxy and the Binder answering it need within one process.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	public enum ParcelableWriteFlags
	{
		None = 0,
	}

	public interface IParcelable : Android.Runtime.IJavaObject
	{
		void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : Android.Runtime.IJavaObject
	{
		Java.Lang.Object CreateFromParcel(Parcel source);
	}

	public sealed class Parcel : Java.Lang.Object
	{
		readonly List<object> m_values = new List<object>();
		int m_readPosition;

		Parcel()
		{
		}

		public static Parcel Obtain() => new Parcel();

		public void Recycle()
		{
			m_values.Clear();
			m_readPosition = 0;
		}

		internal void WriteValue(object value) => m_values.Add(value);

		internal object ReadValue()
		{
			if (m_readPosition >= m_values.Count)
				throw new InvalidOperationException("Parcel read past its end");
			return m_values[m_readPosition++];
		}

		public void WriteInt(int value) => WriteValue(value);
		public int ReadInt() => (int)ReadValue();

		public void WriteString(string value) => WriteValue(value);
		public string ReadString() => (string)ReadValue();

		public void WriteInterfaceToken(string interfaceName) => WriteString(interfaceName);

		public void EnforceInterface(string interfaceName)
		{
			string token = ReadString();
			if (token != interfaceName)
				throw new Java.Lang.Exception("Binder invocation to an incorrect interface: " + token);
		}

		// A null bundle is written as a 0 marker, as the AIDL proxies do by hand.
		public void WriteBundle(Bundle value)
		{
			if (value == null)
			{
				WriteInt(0);
				return;
			}
			WriteInt(1);
			value.WriteToParcel(this, ParcelableWriteFlags.None);
		}

		public Bundle ReadBundle() => ReadInt() != 0 ? (Bundle)Bundle.Creator.CreateFromParcel(this) : null;

		public void WriteNoException() => WriteInt(0);

		public void ReadException()
		{
			if (ReadInt() != 0)
				throw new Java.Lang.Exception(ReadString());
		}
	}
}
