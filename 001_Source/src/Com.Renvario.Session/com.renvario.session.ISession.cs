using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Session {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']"
	[global::Android.Runtime.Register ("com/renvario/session/ISession", "", "Com.Renvario.Session.ISessionInvoker")]
	public interface ISession : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Java sees only the registered accessor methods, never the C# property name. IsFirstRun
		/// maps to isFirstRun with "()Z" and has no setter, so it stays read-only through this
		/// interface. Across the interface, Map parameters are IDictionary&lt;string, string&gt; to
		/// match Map&lt;String, String&gt;. RevenueTracking takes a boxed java.lang.Integer, so its
		/// amount may be null. The two GenerateShortUniqueTrackingTag overloads differ only in
		/// their descriptors, as with Enqueue on the queues.
		/// </summary>
		bool IsFirstRun {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='isFirstRun' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isFirstRun", "()Z", "GetIsFirstRunHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
			get;
		}

		/// <summary>
		/// IsStarted is read-only here and exposes no way to change the started state. Start
		/// returns a Java boolean, "()Z", while Stop returns nothing, "()V", so only starting
		/// reports a result to the caller.
		/// </summary>
		bool IsStarted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='isStarted' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isStarted", "()Z", "GetIsStartedHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
			get;
		}

		/// <summary>
		/// The getter and setter register as two separate Java methods, getSenderId and
		/// setSenderId. Each needs its own descriptor and handler, so renaming one side without the
		/// other breaks only that accessor.
		/// </summary>
		string SenderId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='getSenderId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSenderId", "()Ljava/lang/String;", "GetGetSenderIdHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
			get;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='setSenderId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setSenderId", "(Ljava/lang/String;)V", "GetSetSenderId_Ljava_lang_String_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='applicationAdded' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("applicationAdded", "(Ljava/util/Map;)V", "GetApplicationAdded_Ljava_util_Map_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void ApplicationAdded (System.Collections.Generic.IDictionary<string, string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='changeMaxQueueSize' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("changeMaxQueueSize", "(I)V", "GetChangeMaxQueueSize_IHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void ChangeMaxQueueSize (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='currentMaxQueueSize' and count(parameter)=0]"
		[global::Android.Runtime.Register ("currentMaxQueueSize", "()I", "GetCurrentMaxQueueSizeHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		int CurrentMaxQueueSize ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='customEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("customEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "GetCustomEvent_Ljava_lang_String_Ljava_util_Map_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void CustomEvent (string p0, System.Collections.Generic.IDictionary<string, string> p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='generateShortUniqueTrackingTag' and count(parameter)=0]"
		[global::Android.Runtime.Register ("generateShortUniqueTrackingTag", "()Ljava/lang/String;", "GetGenerateShortUniqueTrackingTagHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		string GenerateShortUniqueTrackingTag ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='generateShortUniqueTrackingTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("generateShortUniqueTrackingTag", "(Ljava/lang/String;)Ljava/lang/String;", "GetGenerateShortUniqueTrackingTag_Ljava_lang_String_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		string GenerateShortUniqueTrackingTag (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='generateUniqueTrackingTag' and count(parameter)=0]"
		[global::Android.Runtime.Register ("generateUniqueTrackingTag", "()Ljava/lang/String;", "GetGenerateUniqueTrackingTagHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		string GenerateUniqueTrackingTag ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='heartbeat' and count(parameter)=0]"
		[global::Android.Runtime.Register ("heartbeat", "()V", "GetHeartbeatHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void Heartbeat ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='queueSize' and count(parameter)=0]"
		[global::Android.Runtime.Register ("queueSize", "()I", "GetQueueSizeHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		int QueueSize ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='revenueTracking' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("revenueTracking", "(Ljava/lang/Integer;Ljava/util/Map;)V", "GetRevenueTracking_Ljava_lang_Integer_Ljava_util_Map_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void RevenueTracking (global::Java.Lang.Integer p0, System.Collections.Generic.IDictionary<string, string> p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='sendDeviceInformation' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("sendDeviceInformation", "(Ljava/util/Map;)V", "GetSendDeviceInformation_Ljava_util_Map_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void SendDeviceInformation (System.Collections.Generic.IDictionary<string, string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='setCustomId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCustomId", "(Ljava/lang/String;)V", "GetSetCustomId_Ljava_lang_String_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void SetCustomId (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='start' and count(parameter)=0]"
		[global::Android.Runtime.Register ("start", "()Z", "GetStartHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		bool Start ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='stop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void Stop ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISession']/method[@name='undirectedCommunicationClick' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("undirectedCommunicationClick", "(ZLjava/lang/String;Ljava/util/Map;)V", "GetUndirectedCommunicationClick_ZLjava_lang_String_Ljava_util_Map_Handler:Com.Renvario.Session.ISessionInvoker, ZalteTro")]
		void UndirectedCommunicationClick (bool p0, string p1, System.Collections.Generic.IDictionary<string, string> p2);

	}
}
