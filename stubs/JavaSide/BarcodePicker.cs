// Java side of com/evsanix/barcodepicker/BarcodePicker, whose managed peer is DraveLix.Android.BarcodePicker
// (stubs/DraveLix): it implements the internal BarcodePickerInterface. startScanning and stopScanning start
// or stop the peer, then run their Runnable (done); the other methods are the peer's own.
using System;
using System.Runtime.CompilerServices;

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
			c.Methods ["startScanning(ZLjava/lang/Runnable;)V"] = (self, a) => Then (((DraveLix.Android.BarcodePicker) self.Peer).StartScanning, a [1]);
			c.Methods ["stopScanning(Ljava/lang/Runnable;)V"] = (self, a) => Then (((DraveLix.Android.BarcodePicker) self.Peer).StopScanning, a [0]);
		}

		static object Then (Action action, object done)
		{
			action ();
			((Java.Lang.IRunnable) JNIEnv.GetObject ((JObject) done, typeof (Java.Lang.IRunnable)))?.Run ();
			return null;
		}
	}
}
