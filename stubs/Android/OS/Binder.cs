// Stands in for Android's android.os.Binder / IBinder / IInterface. Within one process a transaction is a direct call:
// Transact hands the parcels to the binder's OnTransact.
using System;

namespace Android.OS
{
	public enum TransactionFlags
	{
		None = 0,
		Oneway = 1,
	}

	public interface IInterface : Android.Runtime.IJavaObject
	{
		IBinder AsBinder();
	}

	public interface IBinder : Android.Runtime.IJavaObject
	{
		IInterface QueryLocalInterface(string descriptor);
		bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags);
	}

	public class Binder : Java.Lang.Object, IBinder
	{
		IInterface m_owner;
		string m_descriptor;

		public Binder()
		{
		}

		public void AttachInterface(IInterface owner, string descriptor)
		{
			m_owner = owner;
			m_descriptor = descriptor;
		}

		public IInterface QueryLocalInterface(string descriptor)
		{
			return m_descriptor != null && m_descriptor == descriptor ? m_owner : null;
		}

		public bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			return OnTransact(code, data, reply, flags);
		}

		protected virtual bool OnTransact(int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			return false;
		}
	}
}
