// Stands in for Android's SharedPreferences (ISharedPreferences / ISharedPreferencesEditor). The values of each named
// preferences file are kept in memory for the life of the process; an editor's changes apply on Commit.
using System.Collections.Generic;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor Edit();
		bool GetBoolean(string key, bool defValue);
		float GetFloat(string key, float defValue);
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
	}

	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor Clear();
		bool Commit();
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
	}

	class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> s_files = new Dictionary<string, SharedPreferences>();

		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		public static SharedPreferences Get(string name)
		{
			lock (s_files)
			{
				if (!s_files.TryGetValue(name, out SharedPreferences prefs))
				{
					prefs = new SharedPreferences();
					s_files[name] = prefs;
				}
				return prefs;
			}
		}

		public ISharedPreferencesEditor Edit() => new Editor(this);

		T Get<T>(string key, T defValue)
		{
			lock (m_values)
			{
				return m_values.TryGetValue(key, out object value) ? (T)value : defValue;
			}
		}

		public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
		public float GetFloat(string key, float defValue) => Get(key, defValue);
		public int GetInt(string key, int defValue) => Get(key, defValue);
		public string GetString(string key, string defValue) => Get(key, defValue);

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences m_prefs;
			readonly Dictionary<string, object> m_changes = new Dictionary<string, object>();
			bool m_clear;

			public Editor(SharedPreferences prefs)
			{
				m_prefs = prefs;
			}

			public ISharedPreferencesEditor Clear()
			{
				m_clear = true;
				return this;
			}

			public bool Commit()
			{
				lock (m_prefs.m_values)
				{
					if (m_clear)
						m_prefs.m_values.Clear();
					foreach (KeyValuePair<string, object> change in m_changes)
						m_prefs.m_values[change.Key] = change.Value;
				}
				return true;
			}

			ISharedPreferencesEditor Put(string key, object value)
			{
				m_changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
		}
	}
}
