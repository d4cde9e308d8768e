/*
 * Managed binding for the Java class ConnectivityTracker, with no members of its own. The Java
 * class reference is found by name and kept in java_class_handle. Instances only wrap a Java
 * object that already exists, through the handle constructor.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Connectivity {
	[global::Android.Runtime.Register ("com/renvario/connectivity/ConnectivityTracker", DoNotGenerateAcw=true)]
	public class ConnectivityTracker : global::Java.Lang.Object {
		/// <summary>
		/// Filled by FindClass on first lookup and reused by every later class_ref access.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/renvario/connectivity/ConnectivityTracker", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectivityTracker); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes ownership of
		/// that JNI reference.
		/// </summary>
		protected ConnectivityTracker (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}
	}
}
