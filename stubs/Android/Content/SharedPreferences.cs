// Stands in for Android's SharedPreferences (ISharedPreferences / ISharedPreferencesEditor). As on Android, each named
// preferences file is an XML file of the app's own (here under the user's data folder, $XDG_DATA_HOME/VellaVo/shared_prefs,
// ~/.local/share by default), read when it is first opened; an editor's changes apply and are written on Commit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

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
		readonly string m_path;

		SharedPreferences(string path)
		{
			m_path = path;
			if (File.Exists(path))
			{
				foreach (XElement entry in XDocument.Load(path).Root.Elements())
				{
					XAttribute value = entry.Attribute("value");
					// Any tag but int, boolean and float is read as its text, so a long entry
					// Android writes (its value kept in an attribute) loads as an empty string,
					// not a number.
					m_values[(string)entry.Attribute("name")] = entry.Name.LocalName switch
					{
						"int" => (int)value,
						"boolean" => (bool)value,
						"float" => (float)value,
						_ => entry.Value,
					};
				}
			}
		}

		public static SharedPreferences Get(string name)
		{
			lock (s_files)
			{
				if (!s_files.TryGetValue(name, out SharedPreferences prefs))
				{
					string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "VellaVo", "shared_prefs");
					prefs = new SharedPreferences(Path.Combine(folder, name + ".xml"));
					s_files[name] = prefs;
				}
				return prefs;
			}
		}

		// Android's file format: <map><string name="k">v</string><int name="k" value="1" />...</map>
		void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(m_path));
			new XElement("map", m_values.Select(entry => entry.Value is string text
				? new XElement("string", new XAttribute("name", entry.Key), text)
				: new XElement(entry.Value is int ? "int" : entry.Value is bool ? "boolean" : "float", new XAttribute("name", entry.Key), new XAttribute("value", entry.Value)))).Save(m_path);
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

			/// <summary>
			/// Returns true every time, where Android's commit returns false when the file can't be
			/// written; here a failed write throws out of Commit instead.
			/// </summary>
			public bool Commit()
			{
				lock (m_prefs.m_values)
				{
					if (m_clear)
						m_prefs.m_values.Clear();
					foreach (KeyValuePair<string, object> change in m_changes)
						m_prefs.m_values[change.Key] = change.Value;
					m_prefs.Write();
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
