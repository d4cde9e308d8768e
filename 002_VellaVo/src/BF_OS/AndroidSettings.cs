/*
 * Stores key-value settings in an Android SharedPreferences file named settings.dat, opened in
 * private mode when the object is constructed. Each Put method and Clear opens its own editor,
 * makes one change and commits it synchronously, so every call is a separate write to storage. The
 * Get methods read straight from the preferences and return the caller's default when the key is
 * absent.
 */
using System.Text;

using Android.Content;

namespace BF_OS
{
    class AndroidSettings : ISettings
    {
        private const string FILENAME = "settings.dat";

        private ISharedPreferences m_clSharedPreferences;

        public AndroidSettings(Context clContext) 
        {
            m_clSharedPreferences = clContext.GetSharedPreferences(FILENAME, FileCreationMode.Private);
        }

        public override void Clear()
        {
            ISharedPreferencesEditor clEditor = m_clSharedPreferences.Edit();
            // Clear then Commit removes every stored key in a single write.
            clEditor.Clear();
            clEditor.Commit();
        }

        public override void PutBool(string strKey, bool bValue)
        {
            ISharedPreferencesEditor clEditor = m_clSharedPreferences.Edit();
            // Commit blocks until the change is written, so a Get right after returns the new
            // value.
            clEditor.PutBoolean(strKey, bValue);
            clEditor.Commit();
        }

        public override void PutFloat(string strKey, float fValue)
        {
            ISharedPreferencesEditor clEditor = m_clSharedPreferences.Edit();
            clEditor.PutFloat(strKey, fValue);
            clEditor.Commit();
        }

        public override void PutInt(string strKey, int iValue)
        {
            ISharedPreferencesEditor clEditor = m_clSharedPreferences.Edit();
            clEditor.PutInt(strKey, iValue);
            clEditor.Commit();
        }

        public override void PutString(string strKey, string strValue)
        {
            ISharedPreferencesEditor clEditor = m_clSharedPreferences.Edit();
            clEditor.PutString(strKey, strValue);
            clEditor.Commit();
        }

        public override bool GetBool(string strKey, bool bDefault)
        {
            // If the key holds a value of another type, the Android getter throws instead of
            // returning the default.
            return m_clSharedPreferences.GetBoolean(strKey, bDefault);
        }

        public override float GetFloat(string strKey, float fDefault)
        {
            return m_clSharedPreferences.GetFloat(strKey, fDefault);
        }

        public override int GetInt(string strKey, int iDefault)
        {
            return m_clSharedPreferences.GetInt(strKey, iDefault);
        }

        public override string GetString(string strKey, string strDefault)
        {
            return m_clSharedPreferences.GetString(strKey, strDefault);
        }
    }
}
