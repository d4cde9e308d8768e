/*
 * Android launcher activity that hosts the game window in fixed landscape orientation. OnCreate
 * shows the game window, connects its key, device-reset and size events to StateManager, and
 * starts the game. OnStart sets up settings and the RenvarioManager, then reports launch, device,
 * OS and screen events. OnResume starts a RenvarioManager session, and OnStop and OnDestroy stop
 * it. Resume and hardware-keyboard changes are passed on through static events. Activity results
 * go first to BillingManager and then to FacebookManager.
 */
using System;

using Android;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Text;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;

using Microsoft.Xna.Framework;

using VellaVo;

using GameBilling3;

using GameStates;

using ServerCall;
using ServerCall.GameGlobalInterface;

using I18N.West;

using Encoding = System.Text.Encoding;

namespace VellaVo
{
  /// <summary>
  /// Because Orientation, KeyboardHidden and ScreenSize are listed in ConfigurationChanges, Android
  /// does not recreate the activity for these changes. It calls OnConfigurationChanged instead.
  /// </summary>
  [Activity( MainLauncher = true
           , Icon = "@drawable/Icon"
           , Theme = "@style/Theme.Default"
           , ScreenOrientation = ScreenOrientation.Landscape
           , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize
           , WindowSoftInputMode = SoftInput.AdjustResize )]
  public class GameActivity : AndroidGameActivity
  {
    #region attributes

    /// <summary>
    /// These are static, so subscribers are not tied to one activity instance. They are raised only
    /// when at least one handler is attached.
    /// </summary>
    public static event OnActivityResumeEvent OnActivityResume;
    public static event OnHardwareKeyboardStateChangedEvent OnHardwareKeyboardStateChanged;

    #endregion
    #region events

    protected override void OnStart()
    {
      base.OnStart();

      // Settings are set up first, because the next line reads IsFirstAppStart from them.
      GameSettings.Init( this );

      RenvarioManager.Init( this, GameSettings.IsFirstAppStart() );
      // The first-start flag is cleared only after RenvarioManager.Init has read it, so only the
      // very first OnStart passes true.
      GameSettings.SetFirstAppStart( false );

      // These are not exclusive. When Wi-Fi and mobile data are both connected, both launch events
      // are sent.
      if ( IsWifiConnected() )
      {
        RenvarioManager.CustomEvent( "AppLaunchWiFi", "Mobile", "Launch", "", "" );
      }
      if ( IsMobileConnected() )
      {
        RenvarioManager.CustomEvent( "AppLaunchMobile", "Mobile", "Launch", "", "" );
      }
      if ( IsTablet() )
      {
        RenvarioManager.CustomEvent( "AndroidTablet." + Build.Manufacturer + "." + Build.Model, "Mobile", "Device", "", "" );
      }
      else
      {
        RenvarioManager.CustomEvent( "AndroidPhone." + Build.Manufacturer + "." + Build.Model, "Mobile", "Device", "", "" );
      }
      RenvarioManager.CustomEvent( "Android." + Android.OS.Build.VERSION.Release, "Mobile", "OS", "", "" );
      // Sends the default display size as text, e.g. 1280 and 800 give "1280x800".
      RenvarioManager.CustomEvent( "Android", "Mobile", "ScreenResolution", String.Format( "{0}x{1}", WindowManager.DefaultDisplay.Width, WindowManager.DefaultDisplay.Height ), "" );

      // From here on, a failed RPC call sends connection-lost events through
      // OnRPCCallInterfaceFailed.
      RPC.OnCallInterfaceFailed += OnRPCCallInterfaceFailed;
    }
    
    /// <summary>
    /// Called when the application is stopped.
    /// </summary>
    protected override void OnStop()
    {
      base.OnStop();

      RenvarioManager.StopSession();
    }

    /// <summary>
    /// Called when the application is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
      base.OnDestroy();

      RenvarioManager.StopSession();
    }

    /// <summary>
    /// Called when the application is started.
    /// </summary>
    /// <param name="clBundle"></param>
    protected override void OnCreate( Bundle clBundle )
    {      
      CP437 clCP437 = new CP437();//notwendig, damit Austrieb den Typ findet

      base.OnCreate( clBundle );

      // Set before the window and Run are used, so game code can reach this activity.
      Game.Activity = this;

      SetContentView( MiramagiaGame.Instance.Window );

      // The handlers are attached before Run starts the game, so the StateManager receives these
      // window events from the start.
      MiramagiaGame.Instance.Window.KeyPress += StateManager.OnKeyPress;
      MiramagiaGame.Instance.Window.DeviceReset += StateManager.OnDeviceReset;
      MiramagiaGame.Instance.Window.DecorViewSizeChanged += StateManager.OnDecorViewSizeChanged;
      MiramagiaGame.Instance.Run();
    }

    /// <summary>
    /// Called when the application is resumed.
    /// </summary>
    protected override void OnResume()
    {
      base.OnResume();

      // Pairs with the StopSession calls in OnStop and OnDestroy.
      RenvarioManager.StartSession();

      if ( OnActivityResume != null )
      {
        OnActivityResume();
      }
    }

    /// <summary>
    /// Called when the configuration has changed. Invoked to check if the hardware buttons are hidden.
    /// </summary>
    /// <param name="newConfig"></param>
    public override void OnConfigurationChanged( Configuration newConfig )
    {
      // Only HardKeyboardHidden.Yes counts as hidden. No and Undefined both give false.
      bool bHardwareButtonsHidden = newConfig.HardKeyboardHidden == HardKeyboardHidden.Yes;

      if ( OnHardwareKeyboardStateChanged != null )
      {
        // Subscribers are told before the base class handles the new configuration.
        OnHardwareKeyboardStateChanged( bHardwareButtonsHidden );
      }

      base.OnConfigurationChanged( newConfig );
    }

    /// <summary>
    /// Gets the input method manager.
    /// </summary>
    /// <returns>Input method manager inherited from the android system.</returns>
    public InputMethodManager GetInputMethodManager()
    {
      return (InputMethodManager)GetSystemService( InputMethodService );
    }

    public bool IsWifiConnected()
    {
      ConnectivityManager clConnectivityManager = (ConnectivityManager)GetSystemService( ConnectivityService );
      // GetNetworkInfo can return null when the device has no such network type, so the null check
      // comes before IsConnected.
      NetworkInfo clWiFiInfo = clConnectivityManager.GetNetworkInfo( ConnectivityType.Wifi );

      return clWiFiInfo != null && clWiFiInfo.IsConnected;
    }

    public bool IsMobileConnected()
    {
      ConnectivityManager clConnectivityManager = (ConnectivityManager)GetSystemService( ConnectivityService );
      NetworkInfo clMobileInfo = clConnectivityManager.GetNetworkInfo( ConnectivityType.Mobile );

      return clMobileInfo != null && clMobileInfo.IsConnected;
    }

    #endregion

    public delegate void OnActivityResumeEvent();
    public delegate void OnHardwareKeyboardStateChangedEvent( bool bHidden );

    #region AndroidKeyboardNicks

    public enum ESoftInputType
    {
      EMAIL,
      PASSWORD
    }

    public delegate void SoftInputHelperAlertClosedDelegate( bool bApplyChanges, String strText );

    protected override void OnActivityResult( int requestCode, Result resultCode, Intent data )
    {
      // BillingManager gets each result first. Only when it returns false is the result passed to
      // FacebookManager.
      if ( !BillingManager.OnActivityResult( requestCode, resultCode, data ) )
      {
        FacebookManager.Instance.OnActivityResult( requestCode, resultCode, data );
      }
    }

    /// <summary>
    /// Shows a native single-line text dialog for an e-mail address or a password. strText must not
    /// be null, because its Length sets the cursor position. Both buttons pass the current text to
    /// the delegate, with true for OK and false for Cancel.
    /// </summary>
    public void ShowSoftInputHelperAlert( String strText, ESoftInputType eSoftInputType, SoftInputHelperAlertClosedDelegate clSoftInputHelperAlertClosed )
    {
      AlertDialog.Builder clBuilder = new AlertDialog.Builder( this );

      if ( eSoftInputType == ESoftInputType.EMAIL )
      {
        clBuilder.SetTitle( Translations.GetString( "IDS_EMAIL" ) );
        clBuilder.SetIcon( 17301545 );
      }
      else if ( eSoftInputType == ESoftInputType.PASSWORD )
      {
        clBuilder.SetTitle( Translations.GetString( "IDS_PASSWORD" ) );
        clBuilder.SetIcon( 17301601 );
      }

      EditText clEditText = new EditText( this );    
      clEditText.SetSingleLine();
      clEditText.SetText( strText, TextView.BufferType.Editable );
      clEditText.ImeOptions = ImeAction.Done;

      if ( eSoftInputType == ESoftInputType.EMAIL )
      {
        clEditText.InputType = InputTypes.ClassText;
      }
      else if ( eSoftInputType == ESoftInputType.PASSWORD )
      {
        // The password variation masks the typed characters. E-mail uses plain text input.
        clEditText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
      }

      // Puts the cursor after the existing text.
      clEditText.SetSelection( strText.Length );

      LinearLayout clLayout = new LinearLayout( this );
      clLayout.SetPadding( 20, 20, 20, 20 );
      // The field is 70 percent of the display width, e.g. 896 px on a display 1280 px wide.
      clLayout.AddView( clEditText, (int)( WindowManager.DefaultDisplay.Width * 0.7f ), ViewGroup.LayoutParams.FillParent );

      clBuilder.SetView( clLayout );

      clBuilder.SetPositiveButton( Translations.GetString( "IDS_OK" ), delegate ( object sender, DialogClickEventArgs e ) { clSoftInputHelperAlertClosed( true, clEditText.Text ); } );
      clBuilder.SetNegativeButton( Translations.GetString( "IDS_CANCEL" ),  delegate ( object sender, DialogClickEventArgs e ) { clSoftInputHelperAlertClosed( false, clEditText.Text ); } );

      clBuilder.Show();
    }

    /// <summary>
    /// Connected to RPC.OnCallInterfaceFailed in OnStart. It sends a connection-lost event for each
    /// network type that is still connected.
    /// </summary>
    private void OnRPCCallInterfaceFailed()
    {
      if ( IsWifiConnected() )
      {
        RenvarioManager.CustomEvent( "AppLaunchWiFi", "Mobile", "ConnectionLost", "Android_WiFi", "" );
      }
      if ( IsMobileConnected() )
      {
        RenvarioManager.CustomEvent( "AppLaunchMobile", "Mobile", "ConnectionLost", "Android_MobileNetwork", "" );
      }
    }

    /// <summary>
    /// Returns true, if the screen size of the device is large.
    /// </summary>
    public bool IsTablet()
    {
      // Masks out the screen-size bits. Only a size equal to SizeLarge counts, so every other size
      // class returns false.
      return ( ( Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask ) == Android.Content.Res.ScreenLayout.SizeLarge );
    }

    public void OpenGooglePlayStoreAppEntry()
    {
      this.StartActivity( new Intent( Intent.ActionView, global::Android.Net.Uri.Parse( "market://details?id=" + this.PackageName ) ) );
    }

    #endregion
  }
}
