/*
 * Checks Translations against the shipped texts: lookups in English and German, ids built at run
 * time, unknown ids coming back as themselves, number formatting by the active language's culture
 * on this thread and on a worker, and the mapping of cultures and regions to two-letter region
 * codes. ActiveLanguage is static, so each test that changes it sets English again in finally and
 * leaves it that way for later tests.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace VellaVo.Tests.Content
{
    public class ContentTranslationsTests
    {
        [Fact]
        public void EveryLanguageShowsTheShippedTextsAndMissingIdsShowThemselves()
        {
            try
            {
                // Both languages are held to the same English strings here.
                foreach (Translations.ELanguage eLanguage in new[] { Translations.ELanguage.ENGLISH, Translations.ELanguage.GERMAN })
                {
                    Translations.ActiveLanguage = eLanguage;
                    Assert.Equal("Start game", Translations.GetString("IDS_START_GAME"));
                    // ids the game builds at run time: seed names, product names, language names
                    Assert.Equal("Carrot", Translations.GetString("IDS_SEED_" + (int)Enums.ResourceTypes.CARROT));
                    Assert.True(Translations.DoesStringExist("IDS_PRODUCT_NAME_" + (int)Enums.ERubiesPacket.PACKET_F));
                    Assert.Equal("Portuguese (Brazil)", Translations.GetTranslatedLanguageName(Translations.ELanguage.BRAZILIAN_PORTUGESE));
                }

                Assert.False(Translations.DoesStringExist("IDS_NO_SUCH_TEXT"));
                // An unknown id comes back unchanged, not empty or null.
                Assert.Equal("IDS_NO_SUCH_TEXT", Translations.GetString("IDS_NO_SUCH_TEXT"));
            }
            finally
            {
                Translations.ActiveLanguage = Translations.ELanguage.ENGLISH;
            }
        }

        [Fact]
        public void TheActiveLanguageDecidesHowNumbersAreFormatted()
        {
            try
            {
                Translations.ActiveLanguage = Translations.ELanguage.GERMAN;
                // German groups thousands with dots, English with commas.
                Assert.Equal("1.234.567", 1234567.ToString("n0", Translations.Culture));
                Translations.ActiveLanguage = Translations.ELanguage.ENGLISH;
                Assert.Equal("1,234,567", 1234567.ToString("n0", Translations.Culture));

                // worker threads that build UI text take over the language's culture
                Translations.ActiveLanguage = Translations.ELanguage.FRENCH;
                string strOnWorker = null;
                // The worker calls UpdateThreadCultureInfo before formatting, so string.Format
                // without a provider uses the French decimal comma.
                Thread clWorker = new Thread(() =>
                {
                    Translations.UpdateThreadCultureInfo();
                    strOnWorker = string.Format("{0:n2}", 1.5);
                });
                clWorker.Start();
                // Join waits for the worker, so its write to strOnWorker has happened before the
                // assert.
                clWorker.Join();
                Assert.Equal("1,50", strOnWorker);
            }
            finally
            {
                Translations.ActiveLanguage = Translations.ELanguage.ENGLISH;
            }
        }

        [Fact]
        public void ServerRegionsMatchTheRegionOfACulture()
        {
            Assert.Equal("DE", Translations.CalcTwoLetterISO3166RegionName(new CultureInfo("de-DE")));
            Assert.Equal("BR", Translations.CalcTwoLetterISO3166RegionName(new CultureInfo("pt-BR")));
            // A neutral culture without a region maps to US.
            Assert.Equal("US", Translations.CalcTwoLetterISO3166RegionName(new CultureInfo("en")));
            // The invariant culture maps to whatever code region II has.
            Assert.Equal(Translations.ToRegionISO3166(Translations.ERegion.II), Translations.CalcTwoLetterISO3166RegionName(CultureInfo.InvariantCulture));
            Assert.Equal("GB", Translations.ToRegionISO3166(Translations.ERegion.GB));
            Assert.Equal("United Kingdom", Translations.GetString("IDS_REGION_" + Translations.ToRegionISO3166(Translations.ERegion.GB)));
        }
    }
}
