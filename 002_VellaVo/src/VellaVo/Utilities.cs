/*
 * Static helpers shared across the app: SHA-1 hex hashing, XML loading from packaged assets,
 * millisecond Unix timestamp conversion and duration text for display. LoadXMLFromAssets uses the
 * AssetManager given to Init, so Init has to run first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Linq;
using VellaVo;
using Android.Content.Res;
using System.Text;

namespace VellaVo
{
	class Utilities
	{
		private static SHA1 s_clSha1 = new SHA1CryptoServiceProvider();
		private static AssetManager s_clAssetManager = null;
		
		
		public static void Init(AssetManager clAssetManager)
		{
			s_clAssetManager = clAssetManager;
		}
		
		public static string HashSHA1(string strData)
		{
			var arData = Encoding.ASCII.GetBytes(strData);
			
			// Hash bytes become lowercase hex without separators, so BitConverter's "AB-0C" ends
			// as "ab0c". ASCII encoding turns non-ASCII characters into '?' before hashing.
			return BitConverter.ToString(s_clSha1.ComputeHash(arData)).Replace("-", "").ToLower();
		}
		
		public static XDocument LoadXMLFromAssets(string strFilePath)
		{
			var clStream = s_clAssetManager.Open(strFilePath);
			var clStreamReader = new StreamReader(clStream);
			
			return XDocument.Parse(clStreamReader.ReadToEnd());
		}
		
		public static DateTime DateTimeFromUnixTimeStamp(long lUnixTimeStamp)
		{
			var clStartDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// The timestamp is read as milliseconds, so 1500 lands 1.5 seconds after the UTC
			// epoch.
			return clStartDateTime.AddMilliseconds(lUnixTimeStamp);
		}
		
		/// <summary>
		/// Only the largest nonzero unit is shown and the rest is dropped. For example, 1 day 5
		/// hours gives the one-day text and 90 minutes gives the one-hour text. Anything under a
		/// minute, zero included, falls to the seconds branch.
		/// </summary>
		public static string GetTimeUnitString(TimeSpan sTimeSpan)
		{
			if (sTimeSpan.Days >= 1)
			{
				if (sTimeSpan.Days == 1)
				{
					return Translations.GetString("IDS_ONE_DAY");
				}
				else
				{
					return string.Format(Translations.GetString("IDS_X_DAYS"), sTimeSpan.Days);
				}
			}
			else if (sTimeSpan.Hours >= 1)
			{
				if (sTimeSpan.Hours == 1)
				{
					return Translations.GetString("IDS_ONE_HOUR");
				}
				else
				{
					return string.Format(Translations.GetString("IDS_X_HOURS"), sTimeSpan.Hours);
				}
			}
			else if (sTimeSpan.Minutes >= 1)
			{
				if (sTimeSpan.Minutes == 1)
				{
					return Translations.GetString("IDS_ONE_MINUTE");
				}
				else
				{
					return string.Format(Translations.GetString("IDS_X_MINUTES"), sTimeSpan.Minutes);
				}
			}
			else
			{
				if (sTimeSpan.Seconds == 1)
				{
					return Translations.GetString("IDS_ONE_SECOND");
				}
				else
				{
					return string.Format(Translations.GetString("IDS_X_SECONDS"), sTimeSpan.Seconds);
				}
			}
		}
		
		public static string ConvertSecondsToHoursString(long lSeconds)
		{
			// Hours are not wrapped at 24, so 3725 gives "01:02:05" and 90000 gives "25:00:00".
			var lHours = lSeconds / 3600;
			lSeconds -= lHours * 3600;
			
			var lMinutes = lSeconds / 60;
			lSeconds -= lMinutes * 60;
			
			return string.Format("{0:00}:{1:00}:{2:00}", lHours, lMinutes, lSeconds);
		}
	}
}
