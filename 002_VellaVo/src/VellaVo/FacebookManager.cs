/*
 * Signs the player in through Facebook and then on the game server. Init creates the SDK objects
 * and subscribes to SessionEvents. Login stores the realm address and opens the SDK's
 * authorization, whose activity result GameActivity must pass to OnActivityResult. A successful
 * authorization requests the "me" graph object, and its id drives the server calls in
 * LoginOnServer. Their outcome is written to MiramagiaGame rather than acted on here.
 */
using Android.App;
using Android.Content;
using Android.Util;

using Com.Facebook.Android;

using Newtonsoft.Json.Linq;

using ServerCall;
using ServerCall.UserInterface;

namespace VellaVo
{
	// Facebook login: the SDK's login dialog, then the player's Facebook id ("me") and the game server's facebook_login.
	// The result goes to MiramagiaGame, which acts on it once the assets are reloaded after the dialog.
	class FacebookManager
	{
		const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
		static readonly string[] PERMISSIONS = new string[] { };	// the login needs only the player's Facebook id
		
		/// <summary>
		/// Created on the first read of Instance and kept from then on.
		/// </summary>
		private static FacebookManager s_clInstance;
		
		private GameActivity		m_clActivity;
		private Facebook			m_clFacebook;
		private AsyncFacebookRunner	m_clAsyncRunner;
		/// <summary>
		/// Kept from Login until the asynchronous "me" request completes, because RPC.ServerAddress
		/// is only set then.
		/// </summary>
		private string				m_strServerAddress;
		
		public static FacebookManager Instance
		{
			get
			{
				if( s_clInstance == null )
				{
					s_clInstance = new FacebookManager();
				}
				return s_clInstance;
			}
		}
		
		/// <summary>
		/// Must run before Login and OnActivityResult, which use the SDK objects created here.
		/// </summary>
		public void Init( GameActivity clActivity )
		{
			m_clActivity = clActivity;
			m_clFacebook = new Facebook( FACEBOOK_APP_ID );
			m_clAsyncRunner = new AsyncFacebookRunner( m_clFacebook );
			
			SessionEvents.AuthSucceed += OnAuthSucceed;
			SessionEvents.AuthFail += OnAuthFail;
		}
		
		public void Login( string strServerAddress )
		{
			m_strServerAddress = strServerAddress;
			
			m_clFacebook.Authorize( m_clActivity, PERMISSIONS, new LoginDialogListener() );
		}
		
		public void OnActivityResult( int iRequestCode, Result eResultCode, Intent clData )
		{
			m_clFacebook.AuthorizeCallback( iRequestCode, (int)eResultCode, clData );
		}
		
		private void OnAuthSucceed()
		{
			GenericRequestListener clListener = new GenericRequestListener();
			clListener.OnRequestCompleted += OnMeRequestCompleted;
			// The request runs asynchronously; OnMeRequestCompleted receives the raw JSON
			// response.
			m_clAsyncRunner.Request( "me", clListener );
		}
		
		private void OnAuthFail( string strError )
		{
			Log.Info( "Facebook", "Login failed: " + strError );
		}
		
		private void OnMeRequestCompleted( BaseRequestListener clSender, string strResponse )
		{
			string strFacebookUserID = (string)JObject.Parse( strResponse )["id"];
			
			RPC.ServerAddress = m_strServerAddress;
			
			// The result is stored together with the flag for MiramagiaGame to pick up; nothing
			// here shows any UI.
			MiramagiaGame.Instance.FacebookLoginResult = LoginOnServer( strFacebookUserID );
			MiramagiaGame.Instance.FacebookLoginAfterDeviceReset = true;
		}
		
		private Enums.FacebookLoginResult LoginOnServer( string strFacebookUserID )
		{
			// first Facebook login of a player who has logged in by e-mail: connect that account with the Facebook id
			get_user_by_facebook_id clGetUser = new get_user_by_facebook_id( strFacebookUserID );
			// Each server call is checked for a timeout first, then for failure, and the first
			// problem ends the login with that result.
			if( clGetUser.ConnectionTimeOut ) return Enums.FacebookLoginResult.TIMEOUT;
			if( clGetUser.CallFailed ) return Enums.FacebookLoginResult.SERVER_CALL_FAILED;
			
			// Connecting runs only when the lookup's value is 0 and an e-mail login is stored; it
			// sends that address with the remembered password hash.
			if( clGetUser.result.value == 0 && GameSettings.GetLoginEMailAddress() != "" )
			{
				facebook_connect clConnect = new facebook_connect( GameSettings.GetLoginEMailAddress(), GameSettings.GetRememberedPasswordHash(), strFacebookUserID );
				if( clConnect.ConnectionTimeOut ) return Enums.FacebookLoginResult.TIMEOUT;
				if( clConnect.CallFailed ) return Enums.FacebookLoginResult.SERVER_CALL_FAILED;
			}
			
			facebook_login clLogin = new facebook_login( strFacebookUserID, m_clFacebook.AccessToken );
			if( clLogin.ConnectionTimeOut ) return Enums.FacebookLoginResult.TIMEOUT;
			if( clLogin.CallFailed ) return Enums.FacebookLoginResult.SERVER_CALL_FAILED;
			
			// Reached only when every call succeeded; only then are the Facebook quick start flag,
			// the RPC server name and the logged-in state set.
			GameSettings.SetFacebookQuickstart( true );
			RPC.ServerName = GameSettings.GetServerName();
			CUser.Instance.IsLoggedIn = true;
			
			return Enums.FacebookLoginResult.SUCCESS;
		}
	}
}
