/*
 * Lets managed code and Java code call each other through two Java interfaces of a barcode picker.
 * One interface controls scanning, settings, listeners, torch, zoom and an overlay view, and the
 * other receives scan state callbacks. Each interface has an invoker class that wraps a Java
 * object implementing it. For a managed call, the invoker looks up a Java method ID against the
 * object's runtime class on first use, packs the arguments into a stack JValue array and calls
 * into Java. Calls from Java arrive at the static n_ methods, which the Register strings reach
 * through cached delegates; they wrap the JNI handles without taking ownership and forward to the
 * managed implementation.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;
using DraveLix.Android;

namespace Com.Evsanix.Barcodepicker.Internal
{

	[Register ("com/evsanix/barcodepicker/internal/BarcodePickerInterface", "", "Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker")]
	public partial interface IBarcodePickerInterface : IJavaObject
	{
		/// <summary>
		/// Only a getter is registered, so Java sees getOverlayView and no setter. The third
		/// Register string names the handler method, the invoker type and the assembly. Renaming
		/// GetGetOverlayViewHandler or the invoker without updating this string breaks the link.
		/// </summary>
		global::DraveLix.Android.ScanOverlay OverlayView {
			[Register ("getOverlayView", "()Lcom/evsanix/barcodepicker/ScanOverlay;", "GetGetOverlayViewHandler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")] get;
		}

		/// <summary>
		/// The descriptor lists ScanSettings before Runnable and returns void, and the managed
		/// parameters keep that order. The Runnable is handed to the Java side unchanged, and when
		/// or whether it runs depends on the Java implementation.
		/// </summary>
		[Register ("applyScanSettings", "(Lcom/evsanix/barcodepicker/ScanSettings;Ljava/lang/Runnable;)V", "GetApplyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void ApplyScanSettings (global::DraveLix.Android.ScanSettings p0, global::Java.Lang.IRunnable p1);

		/// <summary>
		/// Takes and returns an android.graphics.Point. On the managed-to-Java path the returned
		/// reference is wrapped with TransferLocalRef, so the resulting Point wrapper owns it.
		/// </summary>
		[Register ("convertPointToPickerCoordinates", "(Landroid/graphics/Point;)Landroid/graphics/Point;", "GetConvertPointToPickerCoordinates_Landroid_graphics_Point_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		global::Android.Graphics.Point ConvertPointToPickerCoordinates (global::Android.Graphics.Point p0);

		/// <summary>
		/// pauseScanning, resumeScanning and stopScanning share the same (Runnable)V shape, so
		/// their invoker code differs only in names and method IDs.
		/// </summary>
		[Register ("pauseScanning", "(Ljava/lang/Runnable;)V", "GetPauseScanning_Ljava_lang_Runnable_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void PauseScanning (global::Java.Lang.IRunnable p0);

		/// <summary>
		/// Like pause, the Runnable is the only argument. A null value reaches Java as a null
		/// reference.
		/// </summary>
		[Register ("resumeScanning", "(Ljava/lang/Runnable;)V", "GetResumeScanning_Ljava_lang_Runnable_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void ResumeScanning (global::Java.Lang.IRunnable p0);

		/// <summary>
		/// The three listener setters each take one listener object and return nothing. The managed
		/// parameter types are DraveLix.Android interfaces that stand for the
		/// com/evsanix/barcodepicker types in the descriptors.
		/// </summary>
		[Register ("setOnScanListener", "(Lcom/evsanix/barcodepicker/OnScanListener;)V", "GetSetOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void SetOnScanListener (global::DraveLix.Android.IOnScanListener p0);

		/// <summary>
		/// Z in the descriptor is the JNI boolean, which maps to a C# bool in both directions.
		/// </summary>
		[Register ("setPinchToZoomEnabled", "(Z)V", "GetSetPinchToZoomEnabled_ZHandler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void SetPinchToZoomEnabled (bool p0);

		[Register ("setProcessFrameListener", "(Lcom/evsanix/barcodepicker/ProcessFrameListener;)V", "GetSetProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void SetProcessFrameListener (global::DraveLix.Android.IProcessFrameListener p0);

		[Register ("setPropertyChangeListener", "(Lcom/evsanix/barcodepicker/PropertyChangeListener;)V", "GetSetPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void SetPropertyChangeListener (global::DraveLix.Android.IPropertyChangeListener p0);

		/// <summary>
		/// The flag comes first and the Runnable second, matching (ZLjava/lang/Runnable;)V. What
		/// the flag does is decided by the Java implementation.
		/// </summary>
		[Register ("startScanning", "(ZLjava/lang/Runnable;)V", "GetStartScanning_ZLjava_lang_Runnable_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void StartScanning (bool p0, global::Java.Lang.IRunnable p1);

		[Register ("stopScanning", "(Ljava/lang/Runnable;)V", "GetStopScanning_Ljava_lang_Runnable_Handler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void StopScanning (global::Java.Lang.IRunnable p0);

		/// <summary>
		/// Takes only a boolean and returns void, the same shape as setPinchToZoomEnabled.
		/// </summary>
		[Register ("switchTorchOn", "(Z)V", "GetSwitchTorchOn_ZHandler:Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterfaceInvoker, DraveLix.Android")]
		void SwitchTorchOn (bool p0);
	}

	[Register ("com/evsanix/barcodepicker/internal/ScanStateUpdateCallback", "", "Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker")]
	public partial interface IScanStateUpdateCallback : IJavaObject
	{
		/// <summary>
		/// Unlike the other types here, the Java exception type lives in the
		/// com/evsanix/recognition package and binds to the DraveLix.Android.Recognition namespace.
		/// </summary>
		[Register ("onError", "(Lcom/evsanix/recognition/ContextStatusException;)V", "GetOnError_Lcom_evsanix_recognition_ContextStatusException_Handler:Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker, DraveLix.Android")]
		void OnError (global::DraveLix.Android.Recognition.ContextStatusException p0);

		/// <summary>
		/// The descriptor names the Java class ScanSession, while the managed parameter is the
		/// IScanSession interface. The wrapper created for the handle must therefore implement that
		/// interface.
		/// </summary>
		[Register ("onFrameCompleted", "(Lcom/evsanix/barcodepicker/ScanSession;)V", "GetOnFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_Handler:Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker, DraveLix.Android")]
		void OnFrameCompleted (global::DraveLix.Android.IScanSession p0);

		/// <summary>
		/// onNoCameraAccess and onOrientationChange take no arguments. Their descriptor is ()V, and
		/// nothing beyond the receiver is marshaled.
		/// </summary>
		[Register ("onNoCameraAccess", "()V", "GetOnNoCameraAccessHandler:Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker, DraveLix.Android")]
		void OnNoCameraAccess ();

		[Register ("onOrientationChange", "()V", "GetOnOrientationChangeHandler:Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker, DraveLix.Android")]
		void OnOrientationChange ();

		/// <summary>
		/// The state is a plain Java int. Which values it takes is set by the Java side and is not
		/// checked here.
		/// </summary>
		[Register ("onScanStateChanged", "(I)V", "GetOnScanStateChanged_IHandler:Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallbackInvoker, DraveLix.Android")]
		void OnScanStateChanged (int p0);
	}

	[Register("com/evsanix/barcodepicker/internal/BarcodePickerInterface", DoNotGenerateAcw = true)]
	internal partial class IBarcodePickerInterfaceInvoker : Java.Lang.Object, IBarcodePickerInterface
	{
		/// <summary>
		/// Looked up once when the type is initialized and used only by Validate to check handles.
		/// It is never released, so it lives as long as the process.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass("com/evsanix/barcodepicker/internal/BarcodePickerInterface");
		/// <summary>
		/// Global ref to the wrapped object's runtime class, set in the constructor and cleared in
		/// Dispose. Every method ID of this invoker is resolved against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Validate runs before the base constructor takes the handle. A handle of the wrong Java
		/// type therefore throws InvalidCastException before any wrapper is registered for it.
		/// </summary>
		public IBarcodePickerInterfaceInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate(handle), transfer)
		{
			// Method IDs are resolved against the runtime class of this instance, not the static
			// interface class. The local ref is promoted to a global ref so it stays valid beyond
			// the current JNI frame. It is then deleted at once, so repeated construction does not
			// fill the local reference table.
			var lref = JNIEnv.GetObjectClass(Handle);
			class_ref = JNIEnv.NewGlobalRef(lref);
			JNIEnv.DeleteLocalRef(lref);
		}

		/// <summary>
		/// The runtime compares ThresholdClass and ThresholdType to decide whether a call goes
		/// straight to Java or through a managed override. Both must describe this invoker.
		/// </summary>
		protected override IntPtr ThresholdClass {
			// Returns IntPtr.Zero once Dispose has cleared class_ref.
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IBarcodePickerInterfaceInvoker); }
		}

		/// <summary>
		/// Hides the base GetObject so callers get the interface type back. Ownership follows the
		/// transfer argument.
		/// </summary>
		public static new IBarcodePickerInterface GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// The generic overload does the lookup or wrapping. This method only fixes the return
			// type to IBarcodePickerInterface.
			return GetObject<IBarcodePickerInterface> (handle, transfer);
		}

		/// <summary>
		/// Both a null handle and a handle to an unrelated class fail the IsInstanceOf test and end
		/// up in the throw.
		/// </summary>
		static IntPtr Validate(IntPtr handle)
		{
			// java_class_ref is the interface class, so any Java object whose class implements
			// BarcodePickerInterface passes, whatever its concrete type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				        JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.barcodepicker.internal.BarcodePickerInterface"));
			// On success the handle comes back unchanged, so it can feed straight into the base
			// constructor call.
			return handle;
		}
			
		/// <summary>
		/// The global class ref is freed before base disposal and then zeroed. Zeroing makes a
		/// second Dispose skip DeleteGlobalRef instead of freeing the same ref twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			// The base disposal runs even when class_ref was already zero, so a second Dispose
			// still reaches the base class.
			base.Dispose (disposing);
		}

		
		/// <summary>
		/// The method ID starts as IntPtr.Zero and is resolved on first access, then reused for
		/// this instance. The descriptor must match the Java signature exactly, or GetMethodID
		/// fails.
		/// </summary>
		public unsafe ScanOverlay OverlayView {
			get {
				if (id_getOverlayView == IntPtr.Zero)
					id_getOverlayView = JNIEnv.GetMethodID (class_ref, "getOverlayView", "()Lcom/evsanix/barcodepicker/ScanOverlay;");
				// The returned local ref passes to the wrapper with TransferLocalRef, so the
				// wrapper releases it. A null return from Java yields null.
				return Java.Lang.Object.GetObject<ScanOverlay> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getOverlayView), JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Each Java-to-managed handler is built once and cached in a static field. Because of
		/// this, every instance shares the same delegate and it is not collected while Java may
		/// still call it.
		/// </summary>
		static Delegate cb_getOverlayView;
#pragma warning disable 0169
		/// <summary>
		/// The runtime reaches this method by the name given in the Register attribute.
		/// Func&lt;IntPtr, IntPtr, IntPtr&gt; matches a JNI call with env, receiver and an object
		/// result.
		/// </summary>
		static Delegate GetGetOverlayViewHandler ()
		{
			// CreateDelegate wraps the static n_ method in a delegate that the runtime can expose
			// to Java as the native implementation.
			if (cb_getOverlayView == null)
				cb_getOverlayView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOverlayView);
			return cb_getOverlayView;
		}

		/// <summary>
		/// Called from Java with its own env and receiver. DoNotTransfer is used because the JNI
		/// caller owns these refs for the duration of the call.
		/// </summary>
		static IntPtr n_GetOverlayView (IntPtr jnienv, IntPtr native__this)
		{
			// The receiver is the Java object being called. GetObject returns its managed peer
			// typed as the interface, so the call reaches whatever managed type implements it.
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a fresh local ref to the result, or IntPtr.Zero when the
			// result is null.
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.OverlayView);
		}
#pragma warning restore 0169


		
		/// <summary>
		/// Cached delegate for the applyScanSettings handler. It is static, so one delegate serves
		/// every instance.
		/// </summary>
		static Delegate cb_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate takes env, receiver and two object handles, matching the two reference
		/// parameters in the descriptor.
		/// </summary>
		static Delegate GetApplyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_Handler ()
		{
			if (cb_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_ == null)
				cb_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ApplyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_);
			return cb_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Parameter order follows the JNI descriptor. Here that is ScanSettings and then Runnable,
		/// so p0 and p1 must not be swapped.
		/// </summary>
		static void n_ApplyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ScanSettings is a class rather than an interface, so the handle is wrapped directly
			// as that type.
			ScanSettings p0 = global::Java.Lang.Object.GetObject<ScanSettings> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Runnable arrives as a plain handle. A null handle gives a null p1, which is
			// passed on unchanged.
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Any exception thrown by the managed implementation leaves this method uncaught;
			// nothing here handles it.
			__this.ApplyScanSettings (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Managed-to-Java direction: the caller's arguments go to the wrapped Java object's
		/// applyScanSettings.
		/// </summary>
		public unsafe void ApplyScanSettings (global::DraveLix.Android.ScanSettings p0, global::Java.Lang.IRunnable p1)
		{
			// The first call pays for the GetMethodID lookup, and later calls on this instance
			// reuse the cached ID.
			if (id_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "applyScanSettings", "(Lcom/evsanix/barcodepicker/ScanSettings;Ljava/lang/Runnable;)V");
			// Two slots, one per parameter, in descriptor order. stackalloc memory lasts only
			// until this method returns, which is enough because CallVoidMethod finishes before
			// returning.
			JValue* __args = stackalloc JValue [2];
			// A JValue built from a Java object stores that object's handle, and a null object
			// becomes a null reference.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Handle is the wrapped Java object, so the call runs that object's own implementation
			// of applyScanSettings.
			JNIEnv.CallVoidMethod (Handle, id_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_, __args);
		}
	
		
		static Delegate cb_convertPointToPickerCoordinates_Landroid_graphics_Point_;
#pragma warning disable 0169
		/// <summary>
		/// Func&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; means env, receiver and the point handle in,
		/// and a result handle out.
		/// </summary>
		static Delegate GetConvertPointToPickerCoordinates_Landroid_graphics_Point_Handler ()
		{
			if (cb_convertPointToPickerCoordinates_Landroid_graphics_Point_ == null)
				cb_convertPointToPickerCoordinates_Landroid_graphics_Point_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ConvertPointToPickerCoordinates_Landroid_graphics_Point_);
			return cb_convertPointToPickerCoordinates_Landroid_graphics_Point_;
		}

		/// <summary>
		/// The point is wrapped without taking ownership. The converted point goes back as a new
		/// local ref owned by the Java caller.
		/// </summary>
		static IntPtr n_ConvertPointToPickerCoordinates_Landroid_graphics_Point_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null point handle gives a null p0, which is handed to the implementation as is.
			global::Android.Graphics.Point p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ConvertPointToPickerCoordinates (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call: puts the point into an argument slot, calls Java and wraps the Point that
		/// comes back.
		/// </summary>
		public unsafe global::Android.Graphics.Point ConvertPointToPickerCoordinates (global::Android.Graphics.Point p0)
		{
			if (id_convertPointToPickerCoordinates_Landroid_graphics_Point_ == IntPtr.Zero)
				id_convertPointToPickerCoordinates_Landroid_graphics_Point_ = JNIEnv.GetMethodID (class_ref, "convertPointToPickerCoordinates", "(Landroid/graphics/Point;)Landroid/graphics/Point;");
			// One slot for the single Point argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The same ownership rule as the OverlayView getter applies here: the returned Point
			// wrapper owns the local ref, so this method does not delete it.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (JNIEnv.CallObjectMethod (Handle, id_convertPointToPickerCoordinates_Landroid_graphics_Point_, __args), JniHandleOwnership.TransferLocalRef);
		}

		
		static Delegate cb_pauseScanning_Ljava_lang_Runnable_;
#pragma warning disable 0169
		/// <summary>
		/// Action&lt;IntPtr, IntPtr, IntPtr&gt;, because the Java method takes one object and
		/// returns void.
		/// </summary>
		static Delegate GetPauseScanning_Ljava_lang_Runnable_Handler ()
		{
			if (cb_pauseScanning_Ljava_lang_Runnable_ == null)
				cb_pauseScanning_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PauseScanning_Ljava_lang_Runnable_);
			return cb_pauseScanning_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Java calls land here. The Runnable handle is wrapped as IRunnable and forwarded to the
		/// managed PauseScanning.
		/// </summary>
		static void n_PauseScanning_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PauseScanning (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound counterpart that sends the Runnable, or a null reference, to the Java
		/// pauseScanning.
		/// </summary>
		public unsafe void PauseScanning (global::Java.Lang.IRunnable p0)
		{
			if (id_pauseScanning_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_pauseScanning_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "pauseScanning", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The method ID must have been resolved against class_ref by the check above before
			// this call can use it.
			JNIEnv.CallVoidMethod (Handle, id_pauseScanning_Ljava_lang_Runnable_, __args);
		}

		
		static Delegate cb_resumeScanning_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetResumeScanning_Ljava_lang_Runnable_Handler ()
		{
			if (cb_resumeScanning_Ljava_lang_Runnable_ == null)
				cb_resumeScanning_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ResumeScanning_Ljava_lang_Runnable_);
			return cb_resumeScanning_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Mirrors the pause handler; only the method name and the implementation method differ.
		/// </summary>
		static void n_ResumeScanning_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ResumeScanning (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same single-argument pattern as PauseScanning, against the resumeScanning method ID.
		/// </summary>
		public unsafe void ResumeScanning (global::Java.Lang.IRunnable p0)
		{
			if (id_resumeScanning_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_resumeScanning_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "resumeScanning", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_resumeScanning_Ljava_lang_Runnable_, __args);
		}

		
		/// <summary>
		/// Cached delegate for setOnScanListener, shared across all instances.
		/// </summary>
		static Delegate cb_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_;
#pragma warning disable 0169
		static Delegate GetSetOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_Handler ()
		{
			if (cb_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_ == null)
				cb_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_);
			return cb_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_;
		}

		/// <summary>
		/// The listener arrives as a handle to a Java interface object. The managed setter receives
		/// whatever wrapper GetObject yields for it.
		/// </summary>
		static void n_SetOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::DraveLix.Android.IOnScanListener p0 = global::Java.Lang.Object.GetObject<global::DraveLix.Android.IOnScanListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnScanListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the listener's handle to Java. Whether Java keeps or replaces an earlier listener
		/// is decided there.
		/// </summary>
		public unsafe void SetOnScanListener (global::DraveLix.Android.IOnScanListener p0)
		{
			if (id_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_ == IntPtr.Zero)
				id_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_ = JNIEnv.GetMethodID (class_ref, "setOnScanListener", "(Lcom/evsanix/barcodepicker/OnScanListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_, __args);
		}



		
		static Delegate cb_setPinchToZoomEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// The third type argument is bool to match the Z in (Z)V. Declaring it as IntPtr would not
		/// match the JNI signature.
		/// </summary>
		static Delegate GetSetPinchToZoomEnabled_ZHandler ()
		{
			if (cb_setPinchToZoomEnabled_Z == null)
				cb_setPinchToZoomEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPinchToZoomEnabled_Z);
			return cb_setPinchToZoomEnabled_Z;
		}

		/// <summary>
		/// The JNI boolean is marshaled straight to a C# bool. No handle lookup is needed for the
		/// argument.
		/// </summary>
		static void n_SetPinchToZoomEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPinchToZoomEnabled (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The outbound call puts the bool into a JValue, which JNI reads as a jboolean.
		/// </summary>
		public unsafe void SetPinchToZoomEnabled (bool p0)
		{
			if (id_setPinchToZoomEnabled_Z == IntPtr.Zero)
				id_setPinchToZoomEnabled_Z = JNIEnv.GetMethodID (class_ref, "setPinchToZoomEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setPinchToZoomEnabled_Z, __args);
		}
		
		
		static Delegate cb_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate for setProcessFrameListener, with the same env, receiver and one-handle shape
		/// as the other listener setters.
		/// </summary>
		static Delegate GetSetProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_Handler ()
		{
			if (cb_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_ == null)
				cb_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_);
			return cb_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_;
		}

		/// <summary>
		/// Wraps the frame listener handle without taking ownership and forwards it to the managed
		/// setter.
		/// </summary>
		static void n_SetProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::DraveLix.Android.IProcessFrameListener p0 = global::Java.Lang.Object.GetObject<global::DraveLix.Android.IProcessFrameListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetProcessFrameListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call for the frame listener, built the same way as SetOnScanListener.
		/// </summary>
		public unsafe void SetProcessFrameListener (global::DraveLix.Android.IProcessFrameListener p0)
		{
			if (id_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_ == IntPtr.Zero)
				id_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_ = JNIEnv.GetMethodID (class_ref, "setProcessFrameListener", "(Lcom/evsanix/barcodepicker/ProcessFrameListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_, __args);
		}

		
		static Delegate cb_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_;
#pragma warning disable 0169
		static Delegate GetSetPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_Handler ()
		{
			if (cb_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_ == null)
				cb_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_);
			return cb_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_;
		}

		/// <summary>
		/// Handler for the property change listener, borrowing handles just as the other listener
		/// setters do.
		/// </summary>
		static void n_SetPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::DraveLix.Android.IPropertyChangeListener p0 = global::Java.Lang.Object.GetObject<global::DraveLix.Android.IPropertyChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetPropertyChangeListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call. A null listener is passed to Java as a null reference.
		/// </summary>
		public unsafe void SetPropertyChangeListener (global::DraveLix.Android.IPropertyChangeListener p0)
		{
			if (id_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_ == IntPtr.Zero)
				id_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_ = JNIEnv.GetMethodID (class_ref, "setPropertyChangeListener", "(Lcom/evsanix/barcodepicker/PropertyChangeListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_, __args);
		}
		
		static Delegate cb_startScanning_ZLjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetStartScanning_ZLjava_lang_Runnable_Handler ()
		{
			if (cb_startScanning_ZLjava_lang_Runnable_ == null)
				cb_startScanning_ZLjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr>) n_StartScanning_ZLjava_lang_Runnable_);
			return cb_startScanning_ZLjava_lang_Runnable_;
		}

		/// <summary>
		/// The descriptor is Z then Ljava/lang/Runnable;, so the bool comes before the handle in
		/// the delegate type: Action&lt;IntPtr, IntPtr, bool, IntPtr&gt;.
		/// </summary>
		static void n_StartScanning_ZLjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Only p1 needs a GetObject lookup, because the bool p0 arrives already marshaled.
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.StartScanning (p0, p1);
		}
#pragma warning restore 0169

		public unsafe void StartScanning (bool p0, global::Java.Lang.IRunnable p1)
		{
			if (id_startScanning_ZLjava_lang_Runnable_ == IntPtr.Zero)
				id_startScanning_ZLjava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "startScanning", "(ZLjava/lang/Runnable;)V");
			// Two slots: the flag goes in the first and the Runnable in the second, matching the
			// descriptor order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_startScanning_ZLjava_lang_Runnable_, __args);
		}
		
		static Delegate cb_stopScanning_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetStopScanning_Ljava_lang_Runnable_Handler ()
		{
			if (cb_stopScanning_Ljava_lang_Runnable_ == null)
				cb_stopScanning_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StopScanning_Ljava_lang_Runnable_);
			return cb_stopScanning_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Same borrowed-handle pattern as pause and resume, here for stopScanning.
		/// </summary>
		static void n_StopScanning_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StopScanning (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound stopScanning. Like the other methods, its method ID is cached on first use.
		/// </summary>
		public unsafe void StopScanning (global::Java.Lang.IRunnable p0)
		{
			if (id_stopScanning_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_stopScanning_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "stopScanning", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_stopScanning_Ljava_lang_Runnable_, __args);
		}
		
		static Delegate cb_switchTorchOn_Z;
#pragma warning disable 0169
		static Delegate GetSwitchTorchOn_ZHandler ()
		{
			if (cb_switchTorchOn_Z == null)
				cb_switchTorchOn_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SwitchTorchOn_Z);
			return cb_switchTorchOn_Z;
		}

		/// <summary>
		/// The torch state goes through as a bool exactly like the pinch-to-zoom flag.
		/// </summary>
		static void n_SwitchTorchOn_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IBarcodePickerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SwitchTorchOn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call with one boolean slot, shaped like SetPinchToZoomEnabled.
		/// </summary>
		public unsafe void SwitchTorchOn (bool p0)
		{
			if (id_switchTorchOn_Z == IntPtr.Zero)
				id_switchTorchOn_Z = JNIEnv.GetMethodID (class_ref, "switchTorchOn", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_switchTorchOn_Z, __args);
		}

		/// <summary>
		/// These IDs are per-instance fields, not statics, because each is resolved against this
		/// instance's class_ref. IntPtr.Zero means the ID has not been looked up yet.
		/// </summary>
		IntPtr id_getOverlayView;
		IntPtr id_applyScanSettings_Lcom_evsanix_barcodepicker_ScanSettings_Ljava_lang_Runnable_;
		IntPtr id_convertPointToPickerCoordinates_Landroid_graphics_Point_;
		IntPtr id_pauseScanning_Ljava_lang_Runnable_;
		IntPtr id_resumeScanning_Ljava_lang_Runnable_;
		IntPtr id_setOnScanListener_Lcom_evsanix_barcodepicker_OnScanListener_;
		IntPtr id_setPinchToZoomEnabled_Z;
		IntPtr id_setProcessFrameListener_Lcom_evsanix_barcodepicker_ProcessFrameListener_;
		IntPtr id_setPropertyChangeListener_Lcom_evsanix_barcodepicker_PropertyChangeListener_;
		IntPtr id_startScanning_ZLjava_lang_Runnable_;
		IntPtr id_stopScanning_Ljava_lang_Runnable_;
		IntPtr id_switchTorchOn_Z;
	}

	[Register("com/evsanix/barcodepicker/internal/ScanStateUpdateCallback", DoNotGenerateAcw=true)]
	internal partial class IScanStateUpdateCallbackInvoker : Java.Lang.Object, IScanStateUpdateCallback
	{
		/// <summary>
		/// Same pattern as the interface class ref above: resolved once at type initialization and
		/// used only to validate handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass("com/evsanix/barcodepicker/internal/ScanStateUpdateCallback");
		/// <summary>
		/// Holds this instance's class ref for the callback method IDs. It is zero after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Validate again runs before the base constructor, so a mismatched handle is rejected
		/// before it is wrapped.
		/// </summary>
		public IScanStateUpdateCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class ref is held globally for method-ID lookups, and the temporary local ref is
			// freed straight away.
			IntPtr lref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (lref);
			JNIEnv.DeleteLocalRef (lref);
		}

		/// <summary>
		/// As in the picker invoker, both threshold values point at this invoker and its class ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override System.Type ThresholdType {
			get { return typeof (IScanStateUpdateCallbackInvoker); }
		}

		/// <summary>
		/// Narrows the return type to IScanStateUpdateCallback; the generic overload does the work.
		/// </summary>
		public static new IScanStateUpdateCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IScanStateUpdateCallback>(handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checks against the callback interface class, so any implementing Java class passes.
			if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.barcodepicker.internal.ScanStateUpdateCallback"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after the delete keeps repeated Dispose calls from freeing the ref
		/// twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			// Runs after class_ref is cleared, whether or not there was a ref to delete.
			base.Dispose (disposing);
		}

		
		/// <summary>
		/// Cached onError delegate, created on first request and shared by every instance.
		/// </summary>
		static Delegate cb_onError_Lcom_evsanix_recognition_ContextStatusException_;
#pragma warning disable 0169
		static Delegate GetOnError_Lcom_evsanix_recognition_ContextStatusException_Handler ()
		{
			if (cb_onError_Lcom_evsanix_recognition_ContextStatusException_ == null)
				cb_onError_Lcom_evsanix_recognition_ContextStatusException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lcom_evsanix_recognition_ContextStatusException_);
			return cb_onError_Lcom_evsanix_recognition_ContextStatusException_;
		}

		/// <summary>
		/// The exception object from Java is wrapped without taking ownership. The Java caller
		/// still owns it after OnError returns.
		/// </summary>
		static void n_OnError_Lcom_evsanix_recognition_ContextStatusException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::DraveLix.Android.Recognition.ContextStatusException p0 = global::Java.Lang.Object.GetObject<global::DraveLix.Android.Recognition.ContextStatusException> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onError that passes the exception object to the Java callback's onError.
		/// </summary>
		public unsafe void OnError (global::DraveLix.Android.Recognition.ContextStatusException p0)
		{
			if (id_onError_Lcom_evsanix_recognition_ContextStatusException_ == IntPtr.Zero)
				id_onError_Lcom_evsanix_recognition_ContextStatusException_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lcom/evsanix/recognition/ContextStatusException;)V");
			JValue* __args = stackalloc JValue [1];
			// The exception wrapper's handle goes into the single slot, and a null exception
			// becomes a null reference.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onError_Lcom_evsanix_recognition_ContextStatusException_, __args);
		}

		/// <summary>
		/// The onError method ID sits next to its method rather than at the end of the class. It
		/// stays IntPtr.Zero until first use.
		/// </summary>
		IntPtr id_onError_Lcom_evsanix_recognition_ContextStatusException_;
		
		static Delegate cb_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_;
#pragma warning disable 0169
		static Delegate GetOnFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_Handler ()
		{
			if (cb_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_ == null)
				cb_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_);
			return cb_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_;
		}

		/// <summary>
		/// The session handle is borrowed only for the duration of the callback and is not owned by
		/// the wrapper.
		/// </summary>
		static void n_OnFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped as the IScanSession interface to match the managed parameter type.
			global::DraveLix.Android.IScanSession p0 = global::Java.Lang.Object.GetObject<global::DraveLix.Android.IScanSession> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFrameCompleted (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onFrameCompleted, with the session as its single argument.
		/// </summary>
		public unsafe void OnFrameCompleted (global::DraveLix.Android.IScanSession p0)
		{
			if (id_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_ == IntPtr.Zero)
				id_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_ = JNIEnv.GetMethodID (class_ref, "onFrameCompleted", "(Lcom/evsanix/barcodepicker/ScanSession;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_, __args);
		}

		/// <summary>
		/// Method ID for onFrameCompleted, filled in lazily per instance.
		/// </summary>
		IntPtr id_onFrameCompleted_Lcom_evsanix_barcodepicker_ScanSession_;
		
		static Delegate cb_onNoCameraAccess;
#pragma warning disable 0169
		static Delegate GetOnNoCameraAccessHandler ()
		{
			if (cb_onNoCameraAccess == null)
				cb_onNoCameraAccess = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoCameraAccess);
			return cb_onNoCameraAccess;
		}

		/// <summary>
		/// Takes no arguments beyond env and receiver, so the delegate type is Action&lt;IntPtr,
		/// IntPtr&gt;.
		/// </summary>
		static void n_OnNoCameraAccess (IntPtr jnienv, IntPtr native__this)
		{
			// There are no arguments to unwrap, so only the receiver is looked up before the call.
			global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNoCameraAccess ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for onNoCameraAccess. It stays zero until OnNoCameraAccess first runs.
		/// </summary>
		IntPtr id_onNoCameraAccess;
		/// <summary>
		/// The ID is resolved lazily with the "()V" descriptor on first call and reused afterwards.
		/// The call goes straight to the Java object.
		/// </summary>
		public void OnNoCameraAccess ()
		{
			if (id_onNoCameraAccess == IntPtr.Zero)
				id_onNoCameraAccess = JNIEnv.GetMethodID (class_ref, "onNoCameraAccess", "()V");
			// Uses the CallVoidMethod overload without an argument array, because the Java method
			// takes none.
			JNIEnv.CallVoidMethod (Handle, id_onNoCameraAccess);
		}

		
		static Delegate cb_onOrientationChange;
#pragma warning disable 0169
		static Delegate GetOnOrientationChangeHandler ()
		{
			if (cb_onOrientationChange == null)
				cb_onOrientationChange = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnOrientationChange);
			return cb_onOrientationChange;
		}

		/// <summary>
		/// Same shape as n_OnNoCameraAccess: look up the receiver, then call with no arguments.
		/// </summary>
		static void n_OnOrientationChange (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnOrientationChange ();
		}
#pragma warning restore 0169

		IntPtr id_onOrientationChange;
		/// <summary>
		/// Same lazy lookup as OnNoCameraAccess, with the same no-argument, void descriptor.
		/// </summary>
		public void OnOrientationChange ()
		{
			if (id_onOrientationChange == IntPtr.Zero)
				id_onOrientationChange = JNIEnv.GetMethodID (class_ref, "onOrientationChange", "()V");
			// Like OnNoCameraAccess, this call passes no argument array.
			JNIEnv.CallVoidMethod (Handle, id_onOrientationChange);
		}

		
		static Delegate cb_onScanStateChanged_I;
#pragma warning disable 0169
		static Delegate GetOnScanStateChanged_IHandler ()
		{
			// Action<IntPtr, IntPtr, int> carries the int as a plain value, like the bool flags
			// elsewhere.
			if (cb_onScanStateChanged_I == null)
				cb_onScanStateChanged_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnScanStateChanged_I);
			return cb_onScanStateChanged_I;
		}

		/// <summary>
		/// The state arrives as a raw JNI int and is forwarded as is, with no mapping to a managed
		/// enum.
		/// </summary>
		static void n_OnScanStateChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Barcodepicker.Internal.IScanStateUpdateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnScanStateChanged (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call: the int is stored in a JValue and read by Java as a jint.
		/// </summary>
		public unsafe void OnScanStateChanged (int p0)
		{
			if (id_onScanStateChanged_I == IntPtr.Zero)
				id_onScanStateChanged_I = JNIEnv.GetMethodID (class_ref, "onScanStateChanged", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onScanStateChanged_I, __args);
		}

		/// <summary>
		/// Method ID for onScanStateChanged, filled in lazily and kept per instance like the
		/// others.
		/// </summary>
		IntPtr id_onScanStateChanged_I;
	}
}
