/*
 * Adapts Facebook login dialog results to SessionEvents: completion reports success, while
 * Facebook errors, dialog errors and cancellation all report a login error with a message.
 */
using System;
using System.Runtime.Serialization.Json;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Facebook;
using Android.Text;
using Android.Util;
using Android.Text.Method;

using Com.Facebook.Android;


namespace VellaVo
{		
	// Listeners for result
	//
	class LoginDialogListener : Java.Lang.Object, Facebook.IDialogListener
	{  
		public void OnComplete( Bundle clValues )
		{
			SessionEvents.OnLoginSuccess();
		}
		
		public void OnFacebookError( FacebookError clError )
		{
			SessionEvents.OnLoginError( clError.Message );
		}
		
		public void OnError( DialogError clError )
		{    	
			SessionEvents.OnLoginError( clError.Message );
		}
		
		/// <summary>
		/// Cancellation has no error object, so a fixed message is passed and it is treated as a
		/// failed login.
		/// </summary>
		public void OnCancel()
		{
			SessionEvents.OnLoginError( "Action Canceled" );
		}
	}
}
