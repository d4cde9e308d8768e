using System.Linq;
using System.Text;
using BF_OS;

namespace VellaVo
{
	/// <summary>
	/// Settings of the game.
	/// </summary>
	static class GameSettings
	{
		#region Class functions

		/// <summary>
		/// Initializes the game settings stuff.
		/// </summary>
		/// <param name="clContext">Android context.</param>
		public static void Init( Android.Content.Context clContext )
		{
			// Wraps Android persistent settings. Every other member dereferences this field, so
			// Init must come first.
			s_clSettings = new AndroidSettings( clContext );
		}

		/// <summary>
		/// Removes all entries from the settings.
		/// </summary>
		public static void Clear()
		{
			// Removing all entries also resets FirstAppStart, so the next start counts as a first
			// start again.
			s_clSettings.Clear();
		}

		/// <summary>
		/// The ISO 3166 name of the server region.
		/// </summary>
		/// <returns>The ISO 3166 name of the server region.</returns>
		public static string GetServerRegionISO3166()
		{
			return s_clSettings.GetString( "ServerRegionISO3166", "" );
		}

		/// <summary>
		/// Sets the ISO 3166 name of the server region.
		/// </summary>
		/// <param name="strRegion">ISO 3166 name of the server region.</param>
		public static void SetServerRegionISO3166( string strRegion )
		{
			s_clSettings.PutString( "ServerRegionISO3166", strRegion );
		}

		/// <summary>
		/// Gets the language.
		/// </summary>
		/// <returns>The language.</returns>
		public static Translations.ELanguage GetLanguage()
		{
			// The default NUM_LANGUAGES lies outside the real languages and signals that no
			// language has been chosen yet.
			return (Translations.ELanguage)s_clSettings.GetInt( "Language", (int)Translations.ELanguage.NUM_LANGUAGES );
		}

		/// <summary>
		/// Sets the language.
		/// </summary>
		/// <param name="eLanguage">Language.</param>
		public static void SetLanguage( Translations.ELanguage eLanguage )
		{
			s_clSettings.PutInt( "Language", (int)eLanguage );
		}

		/// <summary>
		/// Gets the login email address.
		/// </summary>
		/// <returns>The login email address.</returns>
		public static string GetLoginEMailAddress()
		{
			return s_clSettings.GetString( "LoginEMailAddress", "" );
		}

		/// <summary>
		/// Sets the login email address.
		/// </summary>
		/// <param name="strLoginEMailAddress">Login email address, or empty string.</param>
		public static void SetLoginEMailAddress( string strLoginEMailAddress )
		{
			s_clSettings.PutString( "LoginEMailAddress", strLoginEMailAddress );
		}

		/// <summary>
		/// Gets the server address.
		/// </summary>
		/// <returns>The server address.</returns>
		public static string GetServerAddress()
		{
			return s_clSettings.GetString( "ServerAddress", "" );
		}

		/// <summary>
		/// Sets the server address.
		/// </summary>
		/// <param name="strServerAddress">Server address.</param>
		public static void SetServerAddress( string strServerAddress )
		{
			s_clSettings.PutString( "ServerAddress", strServerAddress );
		}

		/// <summary>
		/// Gets the server ID.
		/// </summary>
		/// <returns>The server ID.</returns>
		public static string GetServerID()
		{
			return s_clSettings.GetString( "ServerID", "" );
		}

		/// <summary>
		/// Sets the server ID.
		/// </summary>
		/// <param name="strServerID">Server ID.</param>
		public static void SetServerID( string strServerID )
		{
			s_clSettings.PutString( "ServerID", strServerID );
		}

		/// <summary>
		/// Enables/disables the sound effects.
		/// </summary>
		/// <param name="bEnabled">Set true to enable sound effects, false to disable it.</param>
		public static void SetSoundEffectsEnabled( bool bEnabled )
		{
			s_clSettings.PutBool( "SoundEffectsEnabled", bEnabled );
		}

		/// <summary>
		/// Gets if sound effects are enabled.
		/// </summary>
		/// <returns>True if sound effects are enabled, false if sound effects are disabled.</returns>
		public static bool GetSoundEffectsEnabled()
		{
			// Sound effects stay off until a value has been stored.
			return s_clSettings.GetBool( "SoundEffectsEnabled", false );
		}

		/// <summary>
		/// Enables/disables the remembering of the password.
		/// </summary>
		/// <param name="bEnabled">Set true to remember the password, false to forget it.</param>
		public static void SetRememberPasswordEnabled( bool bEnabled )
		{
			s_clSettings.PutBool( "RememberPasswordEnabled", bEnabled );
		}

		/// <summary>
		/// Gets if password is remembered.
		/// </summary>
		/// <returns>True if password is remembered, false if password is not remembered.</returns>
		public static bool GetRememberPasswordEnabled()
		{
			return s_clSettings.GetBool( "RememberPasswordEnabled", false );
		}

		/// <summary>
		/// Sets a remembered password.
		/// </summary>
		/// <param name="strPasswordHash">The password hash.</param>
		public static void SetRememberedPasswordHash( string strPasswordHash )
		{
			s_clSettings.PutString( "RememberedPasswordHash", strPasswordHash );
		}


		/// <summary>
		/// Gets the remembered password.
		/// </summary>
		/// <returns>The remembered password.</returns>
		public static string GetRememberedPasswordHash()
		{
			// Returns an empty string when nothing has been remembered.
			return s_clSettings.GetString( "RememberedPasswordHash", "" );
		}

		/// <summary>
		/// Gets the server name.
		/// </summary>
		/// <returns>The server name.</returns>
		public static string GetServerName()
		{
			return s_clSettings.GetString( "ServerName", "" );
		}

		/// <summary>
		/// Sets the server name.
		/// </summary>
		/// <param name="strServerName">Server name.</param>
		public static void SetServerName( string strServerName )
		{
			s_clSettings.PutString( "ServerName", strServerName );
		}

		/// <summary>
		/// Gets the server number.
		/// </summary>
		/// <returns>The server number.</returns>
		public static int GetServerNumber()
		{
			// Server number 1 is assumed when none has been stored.
			return s_clSettings.GetInt( "ServerNumber", 1 );
		}

		/// <summary>
		/// Sets the server number.
		/// </summary>
		/// <param name="iServerNumber">Server number.</param>
		public static void SetServerNumber( int iServerNumber )
		{
			s_clSettings.PutInt( "ServerNumber", iServerNumber );
		}

		/// <summary>
		/// Gets if first app start.
		/// </summary>
		/// <returns>True if first app start.</returns>
		public static bool IsFirstAppStart()
		{
			// A missing key means the app has never stored the flag, so it is treated as the first
			// start.
			return s_clSettings.GetBool( "FirstAppStart", true );
		}

		/// <summary>
		/// Sets the first app start.
		/// </summary>
		/// <param name="bFirstAppStart">Set true if this was the first app start, false otherwise.</param>
		public static void SetFirstAppStart( bool bFirstAppStart )
		{
			s_clSettings.PutBool( "FirstAppStart", bFirstAppStart );
		}

		/// <summary>
		/// Gets if start game via Facebook.
		/// </summary>
		/// <returns>True if start via Facebook.</returns>
		public static bool IsFacebookQuickstart()
		{
			return s_clSettings.GetBool( "FacebookQuickstart", false );
		}

		/// <summary>
		/// Sets the Facebook quickstart.
		/// </summary>
		/// <param name="bFacebookQuickstart">Set true if the game was start via Facebook, false otherwise.</param>
		public static void SetFacebookQuickstart( bool bFacebookQuickstart )
		{
			s_clSettings.PutBool( "FacebookQuickstart", bFacebookQuickstart );
		}

		/// <summary>
		/// Gets if display the video ad info screen.
		/// </summary>
		/// <returns>True if display the video ad info screen.</returns>
		public static bool DisplayVideoAdInfoScreen()
		{
			// The info screen is shown until it is explicitly disabled.
			return s_clSettings.GetBool( "DisplayVideoAdInfoScreen", true );
		}

		/// <summary>
		/// Sets display of the video ad info screen.
		/// </summary>
		public static void SetDisplayVideoAdInfoScreen( bool bDisplay )
		{
			s_clSettings.PutBool( "DisplayVideoAdInfoScreen", bDisplay );
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Settings file.
		/// </summary>
		private static ISettings s_clSettings;

		#endregion
	}
}
