// Stands in for Xamarin.Android's Android.Runtime JNI plumbing (JNIEnv, JValue, JNINativeWrapper...).
// There is no Java VM here: class, method and object look-ups give zero handles and calls into Java do nothing,
// so the Java SDKs behind the binding code (Renvario, GAN) stay idle.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public RegisterAttribute(string name, string signature, string connector)
			: this(name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public struct JValue
	{
		// the handle or primitive value handed to Java
		public readonly long Value;

		public JValue(IntPtr handle) { Value = (long)handle; }
		public JValue(IJavaObject obj) { Value = obj == null ? 0 : (long)obj.Handle; }
		public JValue(bool value) { Value = value ? 1 : 0; }
		public JValue(int value) { Value = value; }
	}

	public static class JNINativeWrapper
	{
		// Java would call back into these delegates; without a VM they are handed back unchanged.
		public static Delegate CreateDelegate(Delegate dlg)
		{
			return dlg;
		}
	}

	public static class JNIEnv
	{
		public static IntPtr FindClass(string classname) => IntPtr.Zero;

		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass(classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
		public static string GetClassNameFromInstance(IntPtr jobject) => null;
		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

		public static string GetJniName(Type type)
		{
			RegisterAttribute attr = (RegisterAttribute)Attribute.GetCustomAttribute(type, typeof(RegisterAttribute), false);
			return attr != null ? attr.Name : type.FullName.Replace('.', '/');
		}

		public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
		public static void DeleteGlobalRef(IntPtr jobject) { }
		public static void DeleteLocalRef(IntPtr jobject) { }

		public static IntPtr NewString(string text) => IntPtr.Zero;
		public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;

		public static IntPtr NewObject(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;
		public static IntPtr CreateInstance(Type type, string signature, params JValue[] constructorParameters) => IntPtr.Zero;
		public static IntPtr CreateInstance(string jniClassName, string signature, params JValue[] constructorParameters) => IntPtr.Zero;

		public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		public static object GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

		public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => IntPtr.Zero;
		public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr val) { }

		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { }
		public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { }
		public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) { }
		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;
		public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;
		public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;
		public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => false;
		public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => false;
		public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => 0;
		public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => 0;
		public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => 0;
		public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => 0;
	}

	// java.util.List / Collection / Map marshalling: no Java collection exists behind a handle, so both ways give null / zero.
	public class JavaList<T>
	{
		public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
		public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
	}

	public class JavaCollection<T>
	{
		public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
		public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
	}

	public class JavaDictionary<K, V>
	{
		public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
		public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
	}
}
