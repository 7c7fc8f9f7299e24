// Java side of com/evsanix/barcodepicker/BarcodePicker, whose managed peer is DraveLix.Android.BarcodePicker
// (stubs/DraveLix): it implements the internal BarcodePickerInterface. startScanning and resumeScanning
// start the peer's camera, stopScanning and pauseScanning stop it, then each runs its Runnable (done);
// applyScanSettings hands the peer its new settings. The torch, pinch-to-zoom, the listeners and the
// overlay are fields of the Java object; the picker fills its screen, so a point keeps its coordinates.
// setOnScanListener is the peer's own.
using System;
using System.Runtime.CompilerServices;
using Android.Graphics;

namespace Android.Runtime
{
	static partial class JavaSide
	{
		[ModuleInitializer]
		internal static void DefineBarcodePicker ()
		{
			var c = Define ("com/evsanix/barcodepicker/BarcodePicker");
			c.PeerType = "DraveLix.Android.BarcodePicker";
			c.Interfaces = new [] { "com/evsanix/barcodepicker/internal/BarcodePickerInterface" };
			c.Methods ["startScanning(ZLjava/lang/Runnable;)V"] = (self, a) => Then (Picker (self).StartScanning, a [1]);
			c.Methods ["stopScanning(Ljava/lang/Runnable;)V"] = (self, a) => Then (Picker (self).StopScanning, a [0]);
			c.Methods ["pauseScanning(Ljava/lang/Runnable;)V"] = (self, a) => Then (Picker (self).StopScanning, a [0]);
			c.Methods ["resumeScanning(Ljava/lang/Runnable;)V"] = (self, a) => Then (Picker (self).StartScanning, a [0]);
			c.Methods ["applyScanSettings(Lcom/evsanix/barcodepicker/ScanSettings;Ljava/lang/Runnable;)V"] = (self, a) =>
				Then (() => Picker (self).Settings = (DraveLix.Android.ScanSettings) JNIEnv.GetObject ((JObject) a [0], typeof (DraveLix.Android.ScanSettings)), a [1]);
			c.Methods ["switchTorchOn(Z)V"] = (self, a) => self.Fields ["torchOn"] = a [0];
			c.Methods ["setPinchToZoomEnabled(Z)V"] = (self, a) => self.Fields ["pinchToZoomEnabled"] = a [0];
			c.Methods ["setProcessFrameListener(Lcom/evsanix/barcodepicker/ProcessFrameListener;)V"] = (self, a) => self.Fields ["processFrameListener"] = a [0];
			c.Methods ["setPropertyChangeListener(Lcom/evsanix/barcodepicker/PropertyChangeListener;)V"] = (self, a) => self.Fields ["propertyChangeListener"] = a [0];
			c.Methods ["getOverlayView()Lcom/evsanix/barcodepicker/ScanOverlay;"] = (self, a) =>
				self.Fields.TryGetValue ("overlayView", out var overlay) ? overlay : self.Fields ["overlayView"] = JNIEnv.Of (new DraveLix.Android.ScanOverlay ());
			c.Methods ["convertPointToPickerCoordinates(Landroid/graphics/Point;)Landroid/graphics/Point;"] = (self, a) =>
				a [0] is JObject o && o.Peer is Point p ? new Point (p.X, p.Y) : null;
		}

		static DraveLix.Android.BarcodePicker Picker (JObject self) => (DraveLix.Android.BarcodePicker) self.Peer;

		static object Then (Action action, object done)
		{
			action ();
			((Java.Lang.IRunnable) JNIEnv.GetObject ((JObject) done, typeof (Java.Lang.IRunnable)))?.Run ();
			return null;
		}
	}
}
