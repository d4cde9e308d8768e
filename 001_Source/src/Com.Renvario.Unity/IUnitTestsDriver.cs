using System;
using Android.Runtime;

namespace Com.Renvario.Unity
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.unity']/interface[@name='IUnitTestsDriver']"
	[Register ("com/renvario/unity/IUnitTestsDriver", "", "Com.Renvario.Unity.IUnitTestsDriverInvoker")]
	public interface IUnitTestsDriver : global::Com.Renvario.Session.ISessionListener {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.unity']/interface[@name='IUnitTestsDriver']/method[@name='run' and count(parameter)=0]"
		[Register ("run", "()V", "GetRunHandler:Com.Renvario.Unity.IUnitTestsDriverInvoker, ZalteTro")]
		void Run ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.unity']/interface[@name='IUnitTestsDriver']/method[@name='setActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("setActivity", "(Landroid/app/Activity;)Lcom/renvario/unity/IUnitTestsDriver;", "GetSetActivity_Landroid_app_Activity_Handler:Com.Renvario.Unity.IUnitTestsDriverInvoker, ZalteTro")]
		Com.Renvario.Unity.IUnitTestsDriver SetActivity (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.unity']/interface[@name='IUnitTestsDriver']/method[@name='setApiKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setApiKey", "(Ljava/lang/String;)Lcom/renvario/unity/IUnitTestsDriver;", "GetSetApiKey_Ljava_lang_String_Handler:Com.Renvario.Unity.IUnitTestsDriverInvoker, ZalteTro")]
		Com.Renvario.Unity.IUnitTestsDriver SetApiKey (string p0);

	}
}
