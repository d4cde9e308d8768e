using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Linq;

namespace VellaVo
{
    /// <summary>
    /// Game texts and the culture of the active language. The texts come from the string table shipped with the game
    /// (Assets/data/strings.xml, English); every language falls back to it.
    /// </summary>
    internal static class Translations
    {
        #region ENUMS

        // values are persisted as ints (GameSettings) and iterated as ints (SelectLanguageScreen)
        public enum ELanguage
        {
            GERMAN,
            ENGLISH,
            FRENCH,
            SPANISH,
            ITALIAN,
            DUTCH,
            PORTUGESE,
            BRAZILIAN_PORTUGESE,
            RUSSIAN,
            POLISH,
            NUM_LANGUAGES
        }

        // server regions; II is the international region
        public enum ERegion
        {
            DE,
            GB,
            US,
            II,
            IT,
            FR,
            ES,
            PT,
            BR,
            NL,
            RU,
            PL,
            REGION_NUM_REALMS
        }

        #endregion

        #region ATTRIBUTES

        private const string STRING_TABLE_PATH = "Assets/data/strings.xml";

        // culture of each language, in ELanguage order
        private static readonly string[] s_arCultureNames = { "de-DE", "en-GB", "fr-FR", "es-ES", "it-IT", "nl-NL", "pt-PT", "pt-BR", "ru-RU", "pl-PL" };

        private static readonly Dictionary<string, string> s_dicStrings = LoadStrings();
        private static ELanguage s_eActiveLanguage = ELanguage.ENGLISH;
        private static CultureInfo s_clCulture = CultureInfo.GetCultureInfo(s_arCultureNames[(int)ELanguage.ENGLISH]);

        #endregion

        #region PROPERTIES

        public static ELanguage ActiveLanguage
        {
            get { return s_eActiveLanguage; }
            set
            {
                s_eActiveLanguage = value;
                s_clCulture = CultureInfo.GetCultureInfo(s_arCultureNames[(int)value]);
            }
        }

        /// <summary>
        /// culture of the active language (number and date formats)
        /// </summary>
        public static CultureInfo Culture
        {
            get { return s_clCulture; }
        }

        /// <summary>
        /// culture of the device
        /// </summary>
        public static CultureInfo OSCulture
        {
            get { return CultureInfo.InstalledUICulture; }
        }

        #endregion

        #region PUBLIC METHODS

        public static string GetString(string strID)
        {
            string strText;
            if (s_dicStrings.TryGetValue(strID, out strText))
            {
                return strText;
            }
            return strID;
        }

        public static bool DoesStringExist(string strID)
        {
            return s_dicStrings.ContainsKey(strID);
        }

        /// <summary>
        /// chooses the language of the device's culture (English if the game has no such language)
        /// </summary>
        public static void SetLanguageFromCultureInfo()
        {
            CultureInfo clOSCulture = OSCulture;
            int iLanguage = Array.IndexOf(s_arCultureNames, clOSCulture.Name);
            if (iLanguage < 0)
            {
                iLanguage = Array.FindIndex(s_arCultureNames, strName => strName.StartsWith(clOSCulture.TwoLetterISOLanguageName + "-"));
            }
            ActiveLanguage = (iLanguage < 0) ? ELanguage.ENGLISH : (ELanguage)iLanguage;
        }

        /// <summary>
        /// the calling thread formats with the culture of the active language
        /// </summary>
        public static void UpdateThreadCultureInfo()
        {
            Thread.CurrentThread.CurrentCulture = s_clCulture;
            Thread.CurrentThread.CurrentUICulture = s_clCulture;
        }

        public static string GetTranslatedLanguageName(ELanguage eLanguage)
        {
            return GetString("IDS_LANGUAGE_" + eLanguage.ToString());
        }

        /// <summary>
        /// ISO 3166 region of a culture; the international region for the invariant culture
        /// </summary>
        public static string CalcTwoLetterISO3166RegionName(CultureInfo clCulture)
        {
            if (clCulture.IsNeutralCulture)
            {
                clCulture = CultureInfo.CreateSpecificCulture(clCulture.Name);
            }
            if (clCulture.Name == "")
            {
                return ToRegionISO3166(ERegion.II);
            }
            return new RegionInfo(clCulture.Name).TwoLetterISORegionName;
        }

        public static string ToRegionISO3166(ERegion eRegion)
        {
            return eRegion.ToString();
        }

        #endregion

        #region PRIVATE METHODS

        private static Dictionary<string, string> LoadStrings()
        {
            Dictionary<string, string> dicStrings = new Dictionary<string, string>();
            XDocument clXDoc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, STRING_TABLE_PATH));
            foreach (XElement xeString in clXDoc.Root.Elements("string"))
            {
                dicStrings.Add((string)xeString.Attribute("name"), xeString.Value.Replace("\\n", "\n"));
            }
            return dicStrings;
        }

        #endregion
    }
}
