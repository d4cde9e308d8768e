/*
 * Binds a Java class so C# code can create an instance and call its isRunning, addHeader,
 * cancelRequests and setUserAgent methods and its overloaded get, post, put and delete methods
 * through JNI. Each bound member follows the same path: look up and cache a JNI method ID against
 * the cached class reference, turn any C# string arguments into temporary Java strings, pack the
 * arguments into a JValue array, and call virtually or nonvirtually depending on whether the
 * instance is a C# subclass. For calls coming from Java, each bound method and the property also
 * has a cached delegate and a static n_ method that the Android runtime can register when a C#
 * subclass overrides that member. All cached IDs, delegates and the class handle are static, start
 * empty, and are filled by the first call that needs them.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Lang;

namespace Com.Renvario.Network.Asynchttpclient
{
    /// <summary>
    /// Ties this C# type to the named Java class. DoNotGenerateAcw set to true stops the build from
    /// producing a Java wrapper class for this type, because the Java class it binds already exists
    /// and is used as is.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/renvario/network/asynchttpclient/AsyncHttpClient", DoNotGenerateAcw=true)]
    public class AsyncHttpClient : global::Java.Lang.Object {
        
        /// <summary>
        /// Cached JNI class reference for the bound Java class. It stays zero until class_ref is
        /// first read, and is shared by every instance and every method lookup in this class. The
        /// new modifier hides the base class field of the same name.
        /// </summary>
        internal static new IntPtr java_class_handle;
        
        /// <summary>
        /// Every member that needs the Java class reads this property. FindClass uses the ref field
        /// as its cache: the first read looks the class up by name and stores the reference, and
        /// later reads return the stored value without another lookup.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                // The class name here must match the one in the Register attribute on the type, or
                // method lookups run against the wrong class or fail.
                return JNIEnv.FindClass("com/renvario/network/asynchttpclient/AsyncHttpClient", ref java_class_handle);
            }
        }
        
        /// <summary>
        /// The Java class that the nonvirtual branches call into. It returns the same cached
        /// reference as class_ref, so a nonvirtual call runs this class's own Java implementation
        /// even when the object's runtime Java class is a subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return AsyncHttpClient.class_ref;
            }
        }
        
        /// <summary>
        /// The exact managed type that marks an instance as having no C# subclass. Each bound
        /// member compares GetType() to this value to choose between virtual and nonvirtual
        /// dispatch.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get {
                return typeof(AsyncHttpClient);
            }
        }
        
        /// <summary>
        /// Used to wrap a Java object that already exists instead of making a new one. The transfer
        /// value tells the wrapper what to do with the incoming reference: for example,
        /// TransferLocalRef means the wrapper takes over the local reference and releases it, while
        /// DoNotTransfer leaves the caller's reference untouched.
        /// </summary>
        protected AsyncHttpClient(IntPtr javaReference, JniHandleOwnership transfer) : 
                base(javaReference, transfer) {
        }
        
        /// <summary>
        /// Method ID of the Java no-argument constructor. It is looked up only when this exact type
        /// is constructed from C#, and is never needed for subclasses, which take the
        /// CreateInstance path instead.
        /// </summary>
        private static IntPtr id_ctor;
        /// <summary>
        /// Maps this constructor to the Java constructor with descriptor "()V", meaning no
        /// parameters and no return value.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public AsyncHttpClient() : 
                base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // The base call passes a zero handle, so a non-zero handle here means a Java peer was
            // already attached while this object was being built. Returning keeps one C# object
            // from ending up with two Java objects.
            if ((this.Handle != IntPtr.Zero)) {
                return;
            }
            // For a C# subclass the Java object has to be an instance of that subclass's own Java
            // wrapper class, so that Java calls to overridden methods are routed back into C#.
            // NewObject on this class's reference would create a plain instance, and overrides
            // would never be reached from Java.
            if ((this.GetType() != typeof(AsyncHttpClient))) {
                // CreateInstance resolves the Java class from the managed subclass type and calls
                // its "()V" constructor with an empty argument array. The returned local reference
                // is handed to SetHandle, which takes it over.
                this.SetHandle(JNIEnv.CreateInstance(this.GetType(), "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef);
                return;
            }
            // The ID is fetched once per process and reused by later constructions of this exact
            // type.
            if ((id_ctor == IntPtr.Zero)) {
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            }
            // NewObject returns a local reference that is only valid on this thread for the
            // current call. TransferLocalRef lets SetHandle turn it into the wrapper's own
            // long-lived reference and release the local one, so nothing leaks and the handle
            // stays valid after the constructor returns.
            this.SetHandle(JNIEnv.NewObject(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
        }
        
        /// <summary>
        /// Cached delegate that Java uses to call into a C# override of IsRunning. It is null until
        /// GetIsRunningHandler first runs.
        /// </summary>
        private static Delegate cb_isRunning;
        #pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on the IsRunning getter. The runtime calls it by that
        /// name when it registers native methods for a C# subclass, which is why no code in this
        /// class calls it directly and why unused-member warnings are turned off around it.
        /// </summary>
        private static Delegate GetIsRunningHandler() {
            if ((cb_isRunning == null)) {
                // CreateDelegate wraps n_IsRunning so that an exception thrown in C# is caught at
                // the JNI boundary and handed back to Java instead of unwinding through native
                // frames. The wrapper is built once and the same delegate is returned on later
                // requests.
                cb_isRunning = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_IsRunning));
            }
            return cb_isRunning;
        }
        
        /// <summary>
        /// Entry point for Java calls to isRunning on a C# subclass. jnienv is the calling thread's
        /// JNI environment and is not used here; native__this is the Java object, and the bool
        /// return matches the "Z" in "()Z".
        /// </summary>
        private static bool n_IsRunning(IntPtr jnienv, IntPtr native__this) {
            // Finds or creates the C# wrapper for the Java object. DoNotTransfer is used because
            // the reference belongs to the current JNI call frame and is freed by Java when the
            // call returns.
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // Reading the virtual property runs the subclass override if there is one, which is
            // the whole point of routing the Java call here.
            return __this.IsRunning;
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the Java isRunning method. It starts as zero and is filled on the first
        /// read of IsRunning.
        /// </summary>
        private static IntPtr id_isRunning;
        public virtual bool IsRunning {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.network.asynchttpclient']/class[@name='AsyncHttpClient']/method[@name='isRunning' and count(parameter)=0]"
            [global::Android.Runtime.RegisterAttribute("isRunning", "()Z", "GetIsRunningHandler")]
            get {
                // Looked up by name and descriptor: "()Z" means no parameters and a boolean
                // result. A descriptor that does not match the Java method makes the lookup fail.
                if ((id_isRunning == IntPtr.Zero)) {
                    id_isRunning = JNIEnv.GetMethodID(class_ref, "isRunning", "()Z");
                }
                // Chooses the dispatch mode. Suppose a C# class Foo derives from this one,
                // overrides IsRunning, and calls base.IsRunning. Then GetType() is Foo, not
                // ThresholdType, so the nonvirtual branch runs the Java class's own isRunning. A
                // virtual call there would reach Foo's Java wrapper, come back through
                // n_IsRunning, and call Foo.IsRunning again without end.
                if ((this.GetType() == ThresholdType)) {
                    // For an instance that is exactly this type there are no C# overrides, so an
                    // ordinary virtual Java call is used, and it honours any Java-side subclass of
                    // the Java object.
                    return JNIEnv.CallBooleanMethod(this.Handle, id_isRunning);
                }
                else {
                    // Calls isRunning as declared on ThresholdClass, skipping Java's virtual
                    // lookup on the object's runtime class.
                    return JNIEnv.CallNonvirtualBooleanMethod(this.Handle, ThresholdClass, id_isRunning);
                }
            }
        }
        
        /// <summary>
        /// Cached delegate for Java calls to addHeader on a C# subclass. It is filled by the
        /// handler getter named in the Register attribute on AddHeader.
        /// </summary>
        private static Delegate cb_addHeader_Ljava_lang_String_Ljava_lang_String_;
        #pragma warning disable 0169
        /// <summary>
        /// Returned to the runtime when a subclass overriding AddHeader is registered; the delegate
        /// type takes four pointers: environment, this, and one for each of the two string
        /// arguments.
        /// </summary>
        private static Delegate GetAddHeader_Ljava_lang_String_Ljava_lang_String_Handler() {
            if ((cb_addHeader_Ljava_lang_String_Ljava_lang_String_ == null)) {
                // Built once and then reused by every later registration of a subclass.
                cb_addHeader_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_AddHeader_Ljava_lang_String_Ljava_lang_String_));
            }
            return cb_addHeader_Ljava_lang_String_Ljava_lang_String_;
        }
        
        /// <summary>
        /// Receives the two Java strings as raw references, converts them, and forwards the call to
        /// the virtual C# method.
        /// </summary>
        private static void n_AddHeader_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a managed string. DoNotTransfer leaves the
            // argument reference alone, because Java frees argument references itself when the
            // native method returns.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of AddHeader runs.
            __this.AddHeader(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the Java addHeader(String, String) method, cached after first use.
        /// </summary>
        private static IntPtr id_addHeader_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Links AddHeader to the Java method and names the handler getter above. The descriptor
        /// "(Ljava/lang/String;Ljava/lang/String;)V" reads as two String parameters and a void
        /// return.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("addHeader", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAddHeader_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual void AddHeader(string p0, string p1) {
            // Lookup happens only once; later calls reuse the stored ID.
            if ((id_addHeader_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)) {
                id_addHeader_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addHeader", "(Ljava/lang/String;Ljava/lang/String;)V");
            }
            // NewString creates a new Java string and returns a local reference that this method
            // owns and must release.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // Both strings are created before the branch so that either dispatch path can use them
            // and the shared cleanup at the end covers both.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            // Same choice as in IsRunning: a virtual Java call for this exact type, a nonvirtual
            // one for C# subclasses, so that a base call from an override does not loop back into
            // the override.
            if ((this.GetType() == ThresholdType)) {
                // One slot per parameter in the descriptor, in declaration order; swapping the two
                // entries would swap the arguments on the Java side.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                JNIEnv.CallVoidMethod(this.Handle, id_addHeader_Ljava_lang_String_Ljava_lang_String_, __args);
            }
            else {
                // Identical packing to the virtual branch; only the call that follows differs.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                // CallNonvirtualVoidMethod takes ThresholdClass in addition to the object handle,
                // so the Java implementation declared by this class runs.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_addHeader_Ljava_lang_String_Ljava_lang_String_, __args);
            }
            // Local references are released only after the call has finished with them. If a
            // long-running thread kept calling without releasing them, its JNI local reference
            // table would keep growing.
            JNIEnv.DeleteLocalRef(native_p0);
            // The second string gets its own release, since each NewString made a separate
            // reference.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to cancelRequests on a C# subclass.
        /// </summary>
        private static Delegate cb_cancelRequests_Landroid_content_Context_Z;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter named in the Register attribute on CancelRequests. The delegate takes
        /// environment, this, a Context reference and a bool.
        /// </summary>
        private static Delegate GetCancelRequests_Landroid_content_Context_ZHandler() {
            if ((cb_cancelRequests_Landroid_content_Context_Z == null)) {
                // The last delegate parameter is a plain bool, not a pointer, because the Java
                // parameter is a primitive boolean ("Z") and needs no reference handling.
                cb_cancelRequests_Landroid_content_Context_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, bool>(n_CancelRequests_Landroid_content_Context_Z));
            }
            return cb_cancelRequests_Landroid_content_Context_Z;
        }
        
        /// <summary>
        /// Only the Context arrives as a reference; the boolean is already a managed value.
        /// </summary>
        private static void n_CancelRequests_Landroid_content_Context_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // Resolves the Context reference to its C# wrapper without taking ownership, as with
            // the this pointer.
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of CancelRequests runs.
            __this.CancelRequests(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the Java cancelRequests(Context, boolean) method, cached after first use.
        /// </summary>
        private static IntPtr id_cancelRequests_Landroid_content_Context_Z;
        /// <summary>
        /// Descriptor "(Landroid/content/Context;Z)V" means a Context and a boolean, returning
        /// nothing.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("cancelRequests", "(Landroid/content/Context;Z)V", "GetCancelRequests_Landroid_content_Context_ZHandler")]
        public virtual void CancelRequests(global::Android.Content.Context p0, bool p1) {
            // No string arguments, so after this lookup there is nothing to allocate and nothing
            // to release.
            if ((id_cancelRequests_Landroid_content_Context_Z == IntPtr.Zero)) {
                id_cancelRequests_Landroid_content_Context_Z = JNIEnv.GetMethodID(class_ref, "cancelRequests", "(Landroid/content/Context;Z)V");
            }
            // Virtual for this exact type, nonvirtual for subclasses, for the same reason as in
            // IsRunning.
            if ((this.GetType() == ThresholdType)) {
                JValue[] __args = new JValue[2];
                // JValue carries the Context wrapper's existing Java handle. No new reference is
                // created, which is why this method has no DeleteLocalRef step.
                __args[0] = new JValue(p0);
                // The bool becomes a JNI boolean in the second slot, matching "Z" in the
                // descriptor.
                __args[1] = new JValue(p1);
                // Ordinary virtual call; Java picks the implementation from the object's runtime
                // class.
                JNIEnv.CallVoidMethod(this.Handle, id_cancelRequests_Landroid_content_Context_Z, __args);
            }
            else {
                // Same two slots as above, in the same order.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                // Runs the Java class's own cancelRequests, skipping any override reached through
                // a C# subclass's wrapper.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_cancelRequests_Landroid_content_Context_Z, __args);
            }
        }
        
        /// <summary>
        /// Cached delegate for Java calls to the three-argument delete overload (Context, String,
        /// handler) on a C# subclass. The field name encodes the descriptor, with slashes and
        /// semicolons turned into underscores, so each overload gets its own field.
        /// </summary>
        private static Delegate cb_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter named in the Register attribute on the three-argument Delete. The
        /// delegate takes five pointers: environment, this, and the three arguments.
        /// </summary>
        private static Delegate GetDelete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once; later requests return the same delegate.
                cb_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the three Java arguments to C# values and forwards them to the virtual Delete
        /// overload with the same shape.
        /// </summary>
        private static void n_Delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The Context and the handler object are both resolved to existing or new C# wrappers
            // without taking ownership of the references.
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // Only the middle argument is a string, so it is the one copied with GetString.
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Calls the overload with Context first, matching the order the Java arguments arrived
            // in.
            __this.Delete(p0, p1, p2);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the Java delete overload that takes a Context, a String and a handler.
        /// </summary>
        private static IntPtr id_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("delete", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetDelete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Delete(global::Android.Content.Context p0, string p1, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2) {
            // Each overload keeps its own cached ID, because JNI tells overloads apart only by
            // descriptor.
            if ((id_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                // The string pieces join into the same descriptor as the one in the Register
                // attribute. A typo in either place would make this lookup fail.
                id_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "delete", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/Async" +
                        "HttpResponseHandler;)V");
            }
            // The string is the second parameter here, so p1 is the one converted; p0 and p2 are
            // wrapper objects passed by their existing handles.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            if ((this.GetType() == ThresholdType)) {
                // Three slots in descriptor order: Context, String, handler.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                // Same packing; only the dispatch mode differs.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                // Nonvirtual call for C# subclasses, so a base call from an override runs the Java
                // implementation instead of coming back into C#.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_delete_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the one local reference that NewString made; the other two arguments were
            // never allocated here.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to the two-argument delete overload (String, handler) on
        /// a C# subclass.
        /// </summary>
        private static Delegate cb_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the two-argument Delete. The delegate takes four pointers:
        /// environment, this, the string and the handler.
        /// </summary>
        private static Delegate GetDelete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Created on first request and reused afterwards.
                cb_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the string and the handler object and forwards them to the two-argument C#
        /// Delete.
        /// </summary>
        private static void n_Delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // With no Context in this overload, the string is the first argument, so native_p0 is
            // the one read with GetString.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Resolves the handler wrapper without taking over the reference.
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of this overload runs.
            __this.Delete(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the Java delete(String, handler) overload, cached separately from the
        /// Context overload.
        /// </summary>
        private static IntPtr id_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("delete", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetDelete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Delete(string p0, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1) {
            // Looked up only on the first call to this overload.
            if ((id_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "delete", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHa" +
                        "ndler;)V");
            }
            // The string is the first parameter in this overload, so p0 is converted.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Two slots: string then handler, as the descriptor lists them.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Nonvirtual call through ThresholdClass for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_delete_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the local string reference after the Java call returns.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to get(Context, String, handler) on a C# subclass; it is
        /// one of four get overloads, each with its own delegate field.
        /// </summary>
        private static Delegate cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the three-argument Get with a Context. Its delegate shape, five
        /// pointers, matches the three-argument Delete.
        /// </summary>
        private static Delegate GetGet_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and then reused.
                cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the Context, the string and the handler and forwards them to the matching C#
        /// Get overload.
        /// </summary>
        private static void n_Get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The string sits in the middle, so native_p1 is the argument converted with
            // GetString.
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Virtual call; with three arguments of these types, C# overload resolution picks the
            // Context overload and not the (String, RequestParams, handler) one.
            __this.Get(p0, p1, p2);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java get(Context, String, handler), cached after first use.
        /// </summary>
        private static IntPtr id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("get", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetGet_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Get(global::Android.Content.Context p0, string p1, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2) {
            // The lookup runs once per process for this overload.
            if ((id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                // The joined descriptor must equal the one in the Register attribute above.
                id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "get", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/Asyn" +
                        "cHttpResponseHandler;)V");
            }
            // Only the string argument needs a new Java object; the Context and the handler
            // already have handles.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            if ((this.GetType() == ThresholdType)) {
                // Three slots in descriptor order.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                // Nonvirtual call for C# subclasses, so the Java class's own get runs.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Frees the string created for this call.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to the four-argument get overload (Context, String,
        /// RequestParams, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the four-argument Get. The delegate takes six pointers: environment,
        /// this and four arguments.
        /// </summary>
        private static Delegate GetGet_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // The Action has six IntPtr type arguments because every Java argument in this
                // overload is an object reference.
                cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Resolves each of the four references and forwards them, in order, to the four-argument
        /// Get.
        /// </summary>
        private static void n_Get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The string is the second argument, as in the other Context overloads.
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            // The RequestParams object is resolved the same way as the Context and the handler:
            // wrapped without ownership.
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p2, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p3, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of this overload runs.
            __this.Get(p0, p1, p2, p3);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the four-argument Java get, cached after first use.
        /// </summary>
        private static IntPtr id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("get", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetGet_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Get(global::Android.Content.Context p0, string p1, global::Com.Renvario.Network.Asynchttpclient.RequestParams p2, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3) {
            // Looked up once; the descriptor spans three joined pieces below.
            if ((id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "get", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchtt" +
                        "pclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponse" +
                        "Handler;)V");
            }
            // One string to convert, at index 1.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            if ((this.GetType() == ThresholdType)) {
                // Four slots, one for each descriptor parameter: Context, String, RequestParams,
                // handler.
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                // Same four slots for the nonvirtual path.
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Nonvirtual call so a base call from a C# override reaches the Java
                // implementation.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_get_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Frees the local string reference; the other three arguments were never allocated
            // here.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to get(String, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the two-argument Get; the delegate shape matches the two-argument
        /// Delete.
        /// </summary>
        private static Delegate GetGet_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the string and the handler and forwards them to the two-argument Get.
        /// </summary>
        private static void n_Get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The string is first here, so native_p0 is read with GetString.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override runs.
            __this.Get(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java get(String, handler), cached after first use.
        /// </summary>
        private static IntPtr id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("get", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetGet_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Get(string p0, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1) {
            // Separate from the other three get IDs because its descriptor differs.
            if ((id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "get", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHand" +
                        "ler;)V");
            }
            // The string is the first parameter, so p0 is converted.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Two slots: string, handler.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string created above.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to get(String, RequestParams, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the three-argument Get without a Context. It shares the delegate
        /// shape of the Context overload, but Java still tells the two apart by descriptor.
        /// </summary>
        private static Delegate GetGet_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the string, the RequestParams and the handler and forwards them to the matching
        /// Get.
        /// </summary>
        private static void n_Get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // Here the string comes first, unlike the three-argument Context overload where it is
            // second.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p2, JniHandleOwnership.DoNotTransfer);
            // With arguments of types (string, RequestParams, handler), this resolves to the
            // overload without a Context.
            __this.Get(p0, p1, p2);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java get(String, RequestParams, handler).
        /// </summary>
        private static IntPtr id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("get", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetGet_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Get(string p0, global::Com.Renvario.Network.Asynchttpclient.RequestParams p1, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2) {
            // Looked up on first use of this overload only.
            if ((id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "get", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestPar" +
                        "ams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V");
            }
            // The string is converted from p0, the first parameter.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Three slots: string, RequestParams, handler.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_get_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the local string reference.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to post(Context, String, RequestParams, handler) on a C#
        /// subclass. The post overloads mirror three of the get overloads one to one.
        /// </summary>
        private static Delegate cb_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the four-argument Post; the delegate takes six pointers.
        /// </summary>
        private static Delegate GetPost_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Resolves four references and forwards them to the four-argument Post.
        /// </summary>
        private static void n_Post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The string is the second argument, so native_p1 is converted.
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p2, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p3, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of this overload runs.
            __this.Post(p0, p1, p2, p3);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the four-argument Java post, cached after first use.
        /// </summary>
        private static IntPtr id_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("post", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPost_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Post(global::Android.Content.Context p0, string p1, global::Com.Renvario.Network.Asynchttpclient.RequestParams p2, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3) {
            // Looked up once per process.
            if ((id_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "post", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/async" +
                        "httpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpRespon" +
                        "seHandler;)V");
            }
            // Only the string, at index 1, needs a new Java object.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            if ((this.GetType() == ThresholdType)) {
                // Four slots in descriptor order.
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_post_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to post(String, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the two-argument Post.
        /// </summary>
        private static Delegate GetPost_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the string and the handler and forwards them.
        /// </summary>
        private static void n_Post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The string is first in this overload.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override runs.
            __this.Post(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java post(String, handler).
        /// </summary>
        private static IntPtr id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("post", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPost_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Post(string p0, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1) {
            // Looked up on first use.
            if ((id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "post", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHa" +
                        "ndler;)V");
            }
            // Converts p0, the only string argument.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Two slots: string, handler.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to post(String, RequestParams, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the three-argument Post without a Context.
        /// </summary>
        private static Delegate GetPost_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the three arguments and forwards them.
        /// </summary>
        private static void n_Post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The string is first; the other two are wrapper objects.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Resolves to the (string, RequestParams, handler) overload.
            __this.Post(p0, p1, p2);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java post(String, RequestParams, handler).
        /// </summary>
        private static IntPtr id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("post", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPost_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Post(string p0, global::Com.Renvario.Network.Asynchttpclient.RequestParams p1, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2) {
            // Looked up on first use.
            if ((id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "post", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestPa" +
                        "rams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V");
            }
            // Converts p0.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Three slots in descriptor order.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_post_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to put(Context, String, RequestParams, handler) on a C#
        /// subclass. The put overloads use the same three argument shapes as post.
        /// </summary>
        private static Delegate cb_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the four-argument Put.
        /// </summary>
        private static Delegate GetPut_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Resolves four references and forwards them to the four-argument Put.
        /// </summary>
        private static void n_Put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The string is the second argument here.
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p2, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p3, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override runs.
            __this.Put(p0, p1, p2, p3);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of the four-argument Java put.
        /// </summary>
        private static IntPtr id_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("put", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPut_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Put(global::Android.Content.Context p0, string p1, global::Com.Renvario.Network.Asynchttpclient.RequestParams p2, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p3) {
            // Looked up once per process.
            if ((id_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "put", "(Landroid/content/Context;Ljava/lang/String;Lcom/renvario/network/async" +
                        "httpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpRespon" +
                        "seHandler;)V");
            }
            // Converts the string at index 1.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            if ((this.GetType() == ThresholdType)) {
                // Four slots: Context, String, RequestParams, handler.
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_put_Landroid_content_Context_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p1);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to put(String, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the two-argument Put.
        /// </summary>
        private static Delegate GetPut_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the string and the handler and forwards them.
        /// </summary>
        private static void n_Put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The string is first in this overload.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override runs.
            __this.Put(p0, p1);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java put(String, handler).
        /// </summary>
        private static IntPtr id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("put", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPut_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Put(string p0, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p1) {
            // Looked up on first use.
            if ((id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "put", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHa" +
                        "ndler;)V");
            }
            // Converts p0.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Two slots: string, handler.
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to put(String, RequestParams, handler) on a C# subclass.
        /// </summary>
        private static Delegate cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for the three-argument Put without a Context.
        /// </summary>
        private static Delegate GetPut_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler() {
            if ((cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == null)) {
                // Built once and reused.
                cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_));
            }
            return cb_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        }
        
        /// <summary>
        /// Converts the three arguments and forwards them.
        /// </summary>
        private static void n_Put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // The string is first; RequestParams and the handler follow as wrappers.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.RequestParams p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.RequestParams>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Resolves to the (string, RequestParams, handler) overload.
            __this.Put(p0, p1, p2);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java put(String, RequestParams, handler).
        /// </summary>
        private static IntPtr id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_;
        [global::Android.Runtime.RegisterAttribute("put", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestParams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V", "GetPut_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_Handler")]
        public virtual void Put(string p0, global::Com.Renvario.Network.Asynchttpclient.RequestParams p1, global::Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler p2) {
            // Looked up on first use.
            if ((id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ == IntPtr.Zero)) {
                id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_ = JNIEnv.GetMethodID(class_ref, "put", "(Ljava/lang/String;Lcom/renvario/network/asynchttpclient/RequestPa" +
                        "rams;Lcom/renvario/network/asynchttpclient/AsyncHttpResponseHandler;)V");
            }
            // Converts p0.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // Three slots in descriptor order.
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            else {
                JValue[] __args = new JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Nonvirtual call for C# subclasses.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_put_Ljava_lang_String_Lcom_renvario_network_asynchttpclient_RequestParams_Lcom_renvario_network_asynchttpclient_AsyncHttpResponseHandler_, __args);
            }
            // Releases the string reference.
            JNIEnv.DeleteLocalRef(native_p0);
        }
        
        /// <summary>
        /// Cached delegate for Java calls to setUserAgent on a C# subclass.
        /// </summary>
        private static Delegate cb_setUserAgent_Ljava_lang_String_;
        #pragma warning disable 0169
        /// <summary>
        /// Handler getter for SetUserAgent. The delegate takes three pointers: environment, this
        /// and the one string.
        /// </summary>
        private static Delegate GetSetUserAgent_Ljava_lang_String_Handler() {
            if ((cb_setUserAgent_Ljava_lang_String_ == null)) {
                // Built once and reused.
                cb_setUserAgent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetUserAgent_Ljava_lang_String_));
            }
            return cb_setUserAgent_Ljava_lang_String_;
        }
        
        /// <summary>
        /// Converts the single Java string argument and forwards it to the virtual SetUserAgent.
        /// </summary>
        private static void n_SetUserAgent_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0) {
            global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Network.Asynchttpclient.AsyncHttpClient>(native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the text; the argument reference stays owned by the JNI call frame.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override runs.
            __this.SetUserAgent(p0);
        }
        #pragma warning restore 0169
        
        /// <summary>
        /// Method ID of Java setUserAgent(String), cached after first use.
        /// </summary>
        private static IntPtr id_setUserAgent_Ljava_lang_String_;
        /// <summary>
        /// Descriptor "(Ljava/lang/String;)V" means one String parameter and no result.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("setUserAgent", "(Ljava/lang/String;)V", "GetSetUserAgent_Ljava_lang_String_Handler")]
        public virtual void SetUserAgent(string p0) {
            // Looked up once per process.
            if ((id_setUserAgent_Ljava_lang_String_ == IntPtr.Zero)) {
                id_setUserAgent_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setUserAgent", "(Ljava/lang/String;)V");
            }
            // The only argument, so it is the only reference this method has to release.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            if ((this.GetType() == ThresholdType)) {
                // A one-slot array, since the descriptor lists exactly one parameter.
                JValue[] __args = new JValue[1];
                __args[0] = new JValue(native_p0);
                // Virtual call for an instance that is exactly this type.
                JNIEnv.CallVoidMethod(this.Handle, id_setUserAgent_Ljava_lang_String_, __args);
            }
            else {
                JValue[] __args = new JValue[1];
                __args[0] = new JValue(native_p0);
                // Nonvirtual call for C# subclasses, so a base call from an override reaches the
                // Java implementation.
                JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, id_setUserAgent_Ljava_lang_String_, __args);
            }
            // Releases the string after the Java call has returned.
            JNIEnv.DeleteLocalRef(native_p0);
        }
    }
}
