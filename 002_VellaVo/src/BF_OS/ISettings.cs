/*
 * An abstract settings store: the typed Put methods write a value under a key, Clear removes
 * everything, and the typed Get methods return the stored value or the caller's default.
 * AndroidSettings implements it.
 */
namespace BF_OS
{
    abstract class ISettings
    {
        public abstract void Clear();
        public abstract void PutBool(string strKey, bool bValue);
        public abstract void PutFloat(string strKey, float fValue);
        public abstract void PutInt(string strKey, int iValue);
        public abstract void PutString(string strKey, string strValue);

        public abstract bool GetBool(string strKey, bool bDefault);
        public abstract float GetFloat(string strKey, float fDefault);
        public abstract int GetInt(string strKey, int iDefault);
        public abstract string GetString(string strKey, string strDefault);
    }
}
