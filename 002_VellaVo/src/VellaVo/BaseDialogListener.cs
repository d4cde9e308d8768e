/*
 * Base for Facebook dialog listeners: subclasses supply OnComplete, errors print their stack
 * traces and a cancel does nothing.
 */
using System;
using Android.OS;
using Com.Facebook.Android;

namespace VellaVo
{
	public abstract class BaseDialogListener : Java.Lang.Object, Facebook.IDialogListener
	{
		public abstract void OnComplete( Bundle clBundle );
		
		public void OnFacebookError( FacebookError clFacebookError )
		{
			clFacebookError.PrintStackTrace();
		}
		
		public void OnError( DialogError clDialogError )
		{
			clDialogError.PrintStackTrace();
		}
		
		public void OnCancel()
		{
		}
	}
}
