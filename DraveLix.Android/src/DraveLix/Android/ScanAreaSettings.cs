/*
 * Exposes a Java scan-area settings object to C# through JNI, so C# code can read and change its
 * area rectangles and int constraints, clone it, or create it. Each property reads or writes a
 * Java instance field by a field ID that is looked up on first use and then cached in a static.
 * Methods and constructors are called the same way, by cached method IDs. Every lookup resolves
 * against class_ref, which finds the Java class once. GetCloneHandler and n_Clone carry calls from
 * Java back into a C# Clone override.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace DraveLix.Android
{
    [global::Android.Runtime.Register ("com/evsanix/barcodepicker/ScanAreaSettings", DoNotGenerateAcw = true)]
	public class ScanAreaSettings : global::Java.Lang.Object
	{    
        /// <summary>
        /// Class reference cache filled by JNIEnv.FindClass through its ref parameter; it stays
        /// zero until class_ref is first read.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; transfer states whether
        /// this wrapper takes over the given reference.
        /// </summary>
        protected ScanAreaSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// FindClass fills java_class_handle on the first call and returns the cached value after
		/// that, so every field and method ID below is resolved against one shared class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/evsanix/barcodepicker/ScanAreaSettings", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are compared against the runtime type in Clone to
		/// choose between a virtual and a nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ScanAreaSettings); }
		}

        /// <summary>
        /// Zero means the field ID has not been looked up yet. An ID stays valid for the class, so
        /// one cached value serves every instance.
        /// </summary>
        static IntPtr searchArea_jfieldId;
        [Register ("searchArea")]
        public global::Android.Graphics.RectF SearchArea {
            get {
                if (searchArea_jfieldId == IntPtr.Zero)
                    searchArea_jfieldId = JNIEnv.GetFieldID (class_ref, "searchArea", "Landroid/graphics/RectF;");
                // GetObjectField returns a local reference. TransferLocalRef hands it to the
                // returned wrapper, which releases it, and a null Java field comes back as null.
                IntPtr __ret = JNIEnv.GetObjectField (Handle, searchArea_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (searchArea_jfieldId == IntPtr.Zero)
                    searchArea_jfieldId = JNIEnv.GetFieldID (class_ref, "searchArea", "Landroid/graphics/RectF;");
                // The value is passed to Java as a local handle. Once SetField has stored it in
                // the field, that local handle is no longer needed, so the finally block deletes
                // it even if SetField throws, which keeps local references from piling up.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, searchArea_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        static IntPtr squareCodeLocationArea_jfieldId;
        [Register ("squareCodeLocationArea")]
        public global::Android.Graphics.RectF SquareCodeLocationArea {
            get {
                if (squareCodeLocationArea_jfieldId == IntPtr.Zero)
                    squareCodeLocationArea_jfieldId = JNIEnv.GetFieldID (class_ref, "squareCodeLocationArea", "Landroid/graphics/RectF;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, squareCodeLocationArea_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (squareCodeLocationArea_jfieldId == IntPtr.Zero)
                    squareCodeLocationArea_jfieldId = JNIEnv.GetFieldID (class_ref, "squareCodeLocationArea", "Landroid/graphics/RectF;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, squareCodeLocationArea_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        static IntPtr squareCodeLocationConstraint_jfieldId;
        [Register ("squareCodeLocationConstraint")]
        public int SquareCodeLocationConstraint {
            get {
                if (squareCodeLocationConstraint_jfieldId == IntPtr.Zero)
                    squareCodeLocationConstraint_jfieldId = JNIEnv.GetFieldID (class_ref, "squareCodeLocationConstraint", "I");
                return JNIEnv.GetIntField (Handle, squareCodeLocationConstraint_jfieldId);
            }
            set {
                if (squareCodeLocationConstraint_jfieldId == IntPtr.Zero)
                    squareCodeLocationConstraint_jfieldId = JNIEnv.GetFieldID (class_ref, "squareCodeLocationConstraint", "I");
                try {
                    JNIEnv.SetField (Handle, squareCodeLocationConstraint_jfieldId, value);
                } finally {
                }
            }
        }

        static IntPtr wideCodeLocationArea_jfieldId;
        [Register ("wideCodeLocationArea")]
        public global::Android.Graphics.RectF WideCodeLocationArea {
            get {
                if (wideCodeLocationArea_jfieldId == IntPtr.Zero)
                    wideCodeLocationArea_jfieldId = JNIEnv.GetFieldID (class_ref, "wideCodeLocationArea", "Landroid/graphics/RectF;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, wideCodeLocationArea_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (wideCodeLocationArea_jfieldId == IntPtr.Zero)
                    wideCodeLocationArea_jfieldId = JNIEnv.GetFieldID (class_ref, "wideCodeLocationArea", "Landroid/graphics/RectF;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, wideCodeLocationArea_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        static IntPtr wideCodeLocationConstraint_jfieldId;
        [Register ("wideCodeLocationConstraint")]
        public int WideCodeLocationConstraint {
            get {
                if (wideCodeLocationConstraint_jfieldId == IntPtr.Zero)
                    wideCodeLocationConstraint_jfieldId = JNIEnv.GetFieldID (class_ref, "wideCodeLocationConstraint", "I");
                return JNIEnv.GetIntField (Handle, wideCodeLocationConstraint_jfieldId);
            }
            set {
                if (wideCodeLocationConstraint_jfieldId == IntPtr.Zero)
                    wideCodeLocationConstraint_jfieldId = JNIEnv.GetFieldID (class_ref, "wideCodeLocationConstraint", "I");
                try {
                    JNIEnv.SetField (Handle, wideCodeLocationConstraint_jfieldId, value);
                } finally {
                }
            }
        }

		/// <summary>
		/// Cached method ID of the Java clone method, shared by every instance.
		/// </summary>
		static IntPtr id_clone;
        [global::Android.Runtime.RegisterAttribute ("clone", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;", "GetCloneHandler")]
        public virtual unsafe global::DraveLix.Android.ScanAreaSettings Clone ()
        {
            if (id_clone == IntPtr.Zero)
                id_clone = JNIEnv.GetMethodID (class_ref, "clone", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;");
            try {
                // An exact ScanAreaSettings calls clone virtually. A C# subclass instead calls the
                // Java class's own clone nonvirtually. A virtual call from a subclass would
                // dispatch through n_Clone back into the C# Clone override, and calling base.Clone
                // from there would recurse without end.
                if (((object) this).GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::DraveLix.Android.ScanAreaSettings> (JNIEnv.CallObjectMethod  (Handle, id_clone), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::DraveLix.Android.ScanAreaSettings> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clone", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;")), JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        static IntPtr id_createDefaultLandscapeSettings;
        [Register ("createDefaultLandscapeSettings", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;", "")]
        public static unsafe global::DraveLix.Android.ScanAreaSettings CreateDefaultLandscapeSettings ()
        {
            if (id_createDefaultLandscapeSettings == IntPtr.Zero)
                id_createDefaultLandscapeSettings = JNIEnv.GetStaticMethodID (class_ref, "createDefaultLandscapeSettings", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;");
            try {

                return global::Java.Lang.Object.GetObject<global::DraveLix.Android.ScanAreaSettings> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createDefaultLandscapeSettings), JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        static IntPtr id_createDefaultPortraitSettings;
        [Register ("createDefaultPortraitSettings", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;", "")]
        public static unsafe global::DraveLix.Android.ScanAreaSettings CreateDefaultPortraitSettings ()            
        {
            if (id_createDefaultPortraitSettings == IntPtr.Zero)
                id_createDefaultPortraitSettings = JNIEnv.GetStaticMethodID (class_ref, "createDefaultPortraitSettings", "()Lcom/evsanix/barcodepicker/ScanAreaSettings;");
            try {
                return global::Java.Lang.Object.GetObject<global::DraveLix.Android.ScanAreaSettings> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createDefaultPortraitSettings), JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        static IntPtr id_ctor;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.barcodepicker']/class[@name='ScanAreaSettings']/constructor[@name='ScanAreaSettings' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe ScanAreaSettings () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java instance exists, so returning here avoids
            // creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // For a C# subclass, StartCreateInstance is given the C# type, so the Java
                // instance is made from the Java type registered for that subclass rather than
                // from the base class_ref. This lets Java calls reach the subclass's overrides.
                if (GetType () != typeof (ScanAreaSettings)) {
                    SetHandle (
                            JNIEnv.StartCreateInstance (GetType (), "()V"),
                            JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "()V");
                    return;
                }
                // Only an exact ScanAreaSettings reaches this point, and it uses the cached
                // no-argument constructor ID on class_ref.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                SetHandle (
                        JNIEnv.StartCreateInstance (class_ref, id_ctor),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
            } finally {
            }
        }

        /// <summary>
        /// Holds the delegate so that every call to GetCloneHandler returns the same instance.
        /// </summary>
        static Delegate cb_clone;
#pragma warning disable 0169
        /// <summary>
        /// The name GetCloneHandler is given in the Register attribute on Clone, and the runtime
        /// calls it to get the native callback for clone.
        /// </summary>
        static Delegate GetCloneHandler ()
        {
            if (cb_clone == null)
                cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
            return cb_clone;
        }

        /// <summary>
        /// Entry point for a Java call to clone. DoNotTransfer is used because native__this still
        /// belongs to the Java caller. The result goes back to Java as a local handle, through the
        /// overridable C# Clone.
        /// </summary>
        static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
        {
            global::DraveLix.Android.ScanAreaSettings __this = global::Java.Lang.Object.GetObject<global::DraveLix.Android.ScanAreaSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Clone ());
        }
#pragma warning restore 0169
    }
}
