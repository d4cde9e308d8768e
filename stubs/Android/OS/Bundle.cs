// Stands in for Android's android.os.Bundle: a string-keyed map of values that can be written to and read from a Parcel.
using System.Collections.Generic;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object, IParcelable
	{
		readonly Dictionary<string, object> m_values;

		public Bundle()
		{
			m_values = new Dictionary<string, object>();
		}

		Bundle(Dictionary<string, object> values)
		{
			m_values = values;
		}

		public static IParcelableCreator Creator { get; } = new BundleCreator();

		public int Size() => m_values.Count;

		public bool ContainsKey(string key) => m_values.ContainsKey(key);

		public void PutInt(string key, int value) => m_values[key] = value;
		public void PutString(string key, string value) => m_values[key] = value;
		public void PutStringArrayList(string key, IList<string> value) => m_values[key] = value == null ? null : new List<string>(value);
		public void PutParcelable(string key, IParcelable value) => m_values[key] = value;

		public int GetInt(string key) => GetInt(key, 0);
		public int GetInt(string key, int defaultValue) => m_values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		public string GetString(string key) => m_values.TryGetValue(key, out object value) ? value as string : null;
		public IList<string> GetStringArrayList(string key) => m_values.TryGetValue(key, out object value) ? value as IList<string> : null;
		public Java.Lang.Object GetParcelable(string key) => m_values.TryGetValue(key, out object value) ? value as Java.Lang.Object : null;

		// The value as a Java object, boxed as Android's Bundle.get does.
		public Java.Lang.Object Get(string key)
		{
			if (!m_values.TryGetValue(key, out object value))
				return null;
			switch (value)
			{
				case int i:
					return new Java.Lang.Integer(i);
				case string s:
					return new Java.Lang.String(s);
				default:
					// A string list is no Java.Lang.Object, so it gives null here, where Android's
					// get returns the list.
					return value as Java.Lang.Object;
			}
		}

		public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
		{
			// Values such as lists stay shared with the bundle read back, where Android copies
			// them through the parcel.
			dest.WriteValue(new Dictionary<string, object>(m_values));
		}

		sealed class BundleCreator : Java.Lang.Object, IParcelableCreator
		{
			public Java.Lang.Object CreateFromParcel(Parcel source)
			{
				return new Bundle((Dictionary<string, object>)source.ReadValue());
			}
		}
	}
}
