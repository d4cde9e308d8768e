// Stands in for Xamarin.Android's Android.Database.Sqlite bindings (only what the Renvario binding code derives from).
using System;
using Android.Runtime;

namespace Android.Database.Sqlite
{
	public class SQLiteDatabase : Java.Lang.Object
	{
	}

	public abstract class SQLiteOpenHelper : Java.Lang.Object
	{
		protected SQLiteOpenHelper(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public abstract void OnCreate(SQLiteDatabase db);

		public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);
	}
}
