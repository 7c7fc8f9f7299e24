/*
 * Drives the generated barcode-picker binding in process, checking that each wrapper reaches the
 * Java-side object behind its JNI handle. Settings are checked by reading back properties, by
 * Clone, and through a managed subclass. The picker and callback invokers are built from raw
 * handles, so every call crosses JNI and comes back. Listener and Runnable record what the Java
 * side called. The simulated camera image is shared static device state, so the finally block
 * clears it and stops scanning before the remaining invoker calls run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Graphics;
using Android.Runtime;
using Com.Evsanix.Barcodepicker.Internal;
using DraveLix.Android;
using DraveLix.Android.Recognition;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Job 29: 002's binding of the barcode picker, in process: its calls go through JNIEnv handles
	/// to the Java-side objects.</summary>
	public class BindingTests
	{
		/// <summary>
		/// Compares all four edges as one tuple, so a failure shows the whole rectangle and not
		/// just the first edge that differs.
		/// </summary>
		static void AssertArea (RectF area, float left, float top, float right, float bottom)
			=> Assert.Equal ((left, top, right, bottom), (area.Left, area.Top, area.Right, area.Bottom));

		/// <summary>
		/// An empty managed subclass, used to check that a derived settings object still gets a
		/// working Java peer and clone.
		/// </summary>
		class Settings : ScanAreaSettings { }

		[Fact]
		public void ScanAreaSettingsKeepAreasAndConstraintsAndClone ()
		{
			var settings = new ScanAreaSettings ();
			// A fresh settings object searches the whole frame, the unit rectangle from 0,0 to
			// 1,1.
			AssertArea (settings.SearchArea, 0, 0, 1, 1);
			settings.SearchArea = new RectF (0.1f, 0.2f, 0.9f, 0.8f);
			settings.SquareCodeLocationArea = new RectF (0.3f, 0.3f, 0.7f, 0.7f);
			settings.WideCodeLocationArea = new RectF (0, 0.45f, 1, 0.55f);
			settings.SquareCodeLocationConstraint = 2;
			settings.WideCodeLocationConstraint = 1;
			AssertArea (settings.SearchArea, 0.1f, 0.2f, 0.9f, 0.8f);
			AssertArea (settings.WideCodeLocationArea, 0, 0.45f, 1, 0.55f);
			Assert.Equal ((2, 1), (settings.SquareCodeLocationConstraint, settings.WideCodeLocationConstraint));

			var copy = settings.Clone ();
			// Comparing handles rather than values proves Clone produced a second Java object and
			// did not return the same peer.
			Assert.NotEqual (settings.Handle, copy.Handle);
			AssertArea (copy.SquareCodeLocationArea, 0.3f, 0.3f, 0.7f, 0.7f);
			Assert.Equal ((2, 1), (copy.SquareCodeLocationConstraint, copy.WideCodeLocationConstraint));
			// Writing the copy's search area and then reading the original's 0.1, 0.2, 0.9, 0.8
			// shows the two objects keep separate rectangles.
			copy.SearchArea = new RectF (0, 0, 0.5f, 0.5f);
			AssertArea (settings.SearchArea, 0.1f, 0.2f, 0.9f, 0.8f);

			// A managed subclass: its own Java object gets the class's constructor, and Clone calls
			// the Java clone nonvirtually.
			var derived = new Settings { SquareCodeLocationConstraint = 1 };
			// Only the constraint was set, so the square area keeps its default unit rectangle.
			AssertArea (derived.SquareCodeLocationArea, 0, 0, 1, 1);
			Assert.Equal (1, derived.Clone ().SquareCodeLocationConstraint);

			var portrait = ScanAreaSettings.CreateDefaultPortraitSettings ();
			var landscape = ScanAreaSettings.CreateDefaultLandscapeSettings ();
			// Portrait spans 0.2 to 0.8 across and 0.33 to 0.67 down; landscape swaps the two
			// axes.
			AssertArea (portrait.SquareCodeLocationArea, 0.2f, 0.33f, 0.8f, 0.67f);
			AssertArea (landscape.SquareCodeLocationArea, 0.33f, 0.2f, 0.67f, 0.8f);
			Assert.Equal ((1, 1), (portrait.WideCodeLocationConstraint, landscape.SquareCodeLocationConstraint));
		}

		class Listener : Java.Lang.Object, IOnScanListener
		{
			/// <summary>
			/// Recognition finishes asynchronously, so the test blocks on this event instead of
			/// reading Scanned at once.
			/// </summary>
			public readonly ManualResetEventSlim Done = new ManualResetEventSlim ();
			public string Scanned;
			/// <summary>
			/// Keeps only the first newly recognized code of the session, then releases the waiting
			/// test.
			/// </summary>
			public void DidScan (IScanSession session) { Scanned = session.NewlyRecognizedCodes [0].Data; Done.Set (); }
		}

		class Runnable : Java.Lang.Object, Java.Lang.IRunnable
		{
			/// <summary>
			/// Each picker call that takes this runnable runs it once before returning, which is
			/// why the counts can be asserted right after each call.
			/// </summary>
			public int Runs;
			public void Run () => Runs++;
		}

		/// <summary>
		/// Has no members of its own and implements both listener interfaces, so the same object
		/// can be passed to both setters and found in both Java fields.
		/// </summary>
		class FrameListener : Java.Lang.Object, IProcessFrameListener, IPropertyChangeListener { }

		class Callback : Java.Lang.Object, IScanStateUpdateCallback
		{
			/// <summary>
			/// Records calls as text so that one assertion checks the order and the arguments the
			/// invoker forwarded.
			/// </summary>
			public readonly List<string> Calls = new List<string> ();
			public void OnError (ContextStatusException e) => Calls.Add ("error " + (e != null));
			public void OnFrameCompleted (IScanSession session) => Calls.Add ("frame " + session.NewlyRecognizedCodes [0].Data);
			public void OnNoCameraAccess () => Calls.Add ("no camera");
			public void OnOrientationChange () => Calls.Add ("orientation");
			public void OnScanStateChanged (int state) => Calls.Add ("state " + state);
		}

		[Fact]
		public void InvokersForwardToTheJavaObject ()
		{
			var phone = new Phone ();
			string code = VinTests.Barcode (phone, "I5YJ3E1EA7KF317000");
			var settings = ScanSettings.Create ();
			settings.SetSymbologyEnabled (Barcode.SymbologyCode39, true);
			var picker = new BarcodePicker (new global::Android.App.Application (), settings);
			// Wraps the picker's handle as the interface, so the calls below go through the
			// generated invoker rather than the picker's own class; the wrapper takes ownership of
			// the new local reference.
			var pickerInterface = Java.Lang.Object.GetObject<IBarcodePickerInterface> (JNIEnv.ToLocalJniHandle (picker), JniHandleOwnership.TransferLocalRef);
			Assert.IsType<IBarcodePickerInterfaceInvoker> (pickerInterface);

			var listener = new Listener ();
			var started = new Runnable ();
			// From here on the simulated camera returns the barcode image, so a scan can complete.
			global::Android.Device.CameraImage = code;
			try {
				pickerInterface.SetOnScanListener (listener);
				pickerInterface.StartScanning (false, started);
				Assert.Equal (1, started.Runs);
				// Waits up to ten seconds for the listener's DidScan and fails if it never comes.
				Assert.True (listener.Done.Wait (10000));
				Assert.Equal ("I5YJ3E1EA7KF317000", listener.Scanned);
				pickerInterface.StopScanning (started);
				Assert.Equal (2, started.Runs);

				// new settings, then a pause and a resume: the picker reads the camera again with them
				var none = ScanSettings.Create ();
				pickerInterface.ApplyScanSettings (none, started);
				// ApplyScanSettings installs the very object it was given, which is why identity
				// is checked and not equality.
				Assert.Same (none, picker.Settings);
				pickerInterface.ApplyScanSettings (settings, started);
				// Resetting before the pause and resume means the next Wait succeeds only after a
				// fresh scan that uses the restored Code 39 settings.
				listener.Done.Reset ();
				pickerInterface.PauseScanning (started);
				pickerInterface.ResumeScanning (started);
				// Worked count: 1 after start and 2 after stop, then two applies, one pause and
				// one resume, which gives 6.
				Assert.Equal (6, started.Runs);
				Assert.True (listener.Done.Wait (10000));
			} finally {
				global::Android.Device.CameraImage = null;
				picker.StopScanning ();
			}
			// Reads the Java object's fields directly, so the setters are proven to have reached
			// the peer and not only managed state.
			var java = JNIEnv.Of (picker);
			var frameListener = new FrameListener ();
			pickerInterface.SwitchTorchOn (true);
			pickerInterface.SetPinchToZoomEnabled (false);
			pickerInterface.SetProcessFrameListener (frameListener);
			pickerInterface.SetPropertyChangeListener (frameListener);
			Assert.Equal ((true, false), ((bool) java.Fields ["torchOn"], (bool) java.Fields ["pinchToZoomEnabled"]));
			Assert.Same (JNIEnv.Of (frameListener), java.Fields ["processFrameListener"]);
			Assert.Same (JNIEnv.Of (frameListener), java.Fields ["propertyChangeListener"]);
			Assert.NotNull (pickerInterface.OverlayView);
			// Both reads of OverlayView return the same wrapper instance.
			Assert.Same (pickerInterface.OverlayView, pickerInterface.OverlayView);
			var point = pickerInterface.ConvertPointToPickerCoordinates (new Point (12, 34));
			// The point comes back unchanged, 12 and 34.
			Assert.Equal ((12, 34), (point.X, point.Y));

			// Only a Java object of the interface's class can be wrapped.
			Assert.Throws<InvalidCastException> (() => new IBarcodePickerInterfaceInvoker (JNIEnv.ToLocalJniHandle (new ScanAreaSettings ()), JniHandleOwnership.TransferLocalRef));

			var callback = new Callback ();
			// Wraps a managed callback's own handle, so each call goes from the invoker through
			// Java and back into Callback.
			var invoker = new IScanStateUpdateCallbackInvoker (JNIEnv.ToLocalJniHandle (callback), JniHandleOwnership.TransferLocalRef);
			invoker.OnScanStateChanged (2);
			invoker.OnNoCameraAccess ();
			invoker.OnOrientationChange ();
			invoker.OnFrameCompleted (new ScanSession { NewlyRecognizedCodes = new List<Barcode> { new Barcode { Data = "VIN" } } });
			invoker.OnError (new ContextStatusException ());
			// The recorded order matches the call order above, and the exception arrives non-null.
			Assert.Equal (new [] { "state 2", "no camera", "orientation", "frame VIN", "error True" }, callback.Calls);
		}
	}
}
