// Stands in for Xamarin.Android's Android.Runtime JNI plumbing (JNIEnv, JValue, JNINativeWrapper...).
// There is no Java VM here: class, method and object look-ups give zero handles and calls into Java do nothing,
// so the Renvario SDK behind the binding code stays idle. A Java class that has a plain stand-in here (a static class
// marked [Register("java/class/Name")], e.g. the GAN video SDK's GANSdk) is found, and its static void methods run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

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
		// the object handed to Java, for the stand-in Java classes (no VM holds it behind its handle)
		public readonly IJavaObject Object;

		public JValue(IntPtr handle) { Value = (long)handle; Object = null; }
		public JValue(IJavaObject obj) { Value = obj == null ? 0 : (long)obj.Handle; Object = obj; }
		public JValue(bool value) { Value = value ? 1 : 0; Object = null; }
		public JValue(int value) { Value = value; Object = null; }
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
		// the stand-in Java classes found so far and their static methods looked up: handle = index + 1
		static readonly List<Type> s_classes = new List<Type>();
		static readonly List<MethodInfo> s_staticMethods = new List<MethodInfo>();

		public static IntPtr FindClass(string classname)
		{
			Type type = typeof(JNIEnv).Assembly.GetTypes().FirstOrDefault(t => t.IsAbstract && t.IsSealed
				&& t.GetCustomAttribute<RegisterAttribute>()?.Name == classname);
			if (type == null)
				return IntPtr.Zero;
			lock (s_classes)
			{
				if (!s_classes.Contains(type))
					s_classes.Add(type);
				return (IntPtr)(s_classes.IndexOf(type) + 1);
			}
		}

		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass(classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature)
		{
			if (kls == IntPtr.Zero)
				return IntPtr.Zero;
			lock (s_classes)
			{
				MethodInfo method = s_classes[(int)kls - 1].GetMethod(name, BindingFlags.Public | BindingFlags.Static);
				if (method == null)
					return IntPtr.Zero;
				s_staticMethods.Add(method);
				return (IntPtr)s_staticMethods.Count;
			}
		}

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
		public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			if (jmethod == IntPtr.Zero)
				return;
			MethodInfo method;
			lock (s_classes)
				method = s_staticMethods[(int)jmethod - 1];
			method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { parms }, null);
		}

		// For the stand-in Java classes: Java calls the method registered under this name on an object handed to it,
		// which for a managed object is its implementation of the Java interface method.
		public static void CallJavaMethod(IJavaObject obj, string name)
		{
			MethodInfo method = obj.GetType().GetInterfaces().SelectMany(i => i.GetMethods())
				.First(m => m.GetCustomAttribute<RegisterAttribute>()?.Name == name && m.GetParameters().Length == 0);
			method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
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
