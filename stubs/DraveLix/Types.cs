// Stand-in for the DraveLix barcode picker library (Java-side classes com/evsanix/barcodepicker/*):
// the picker types that the DraveLix.Android binding names in its signatures and that ScanItController calls.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace DraveLix.Android
{
	/// <summary>Called with the scan session when the picker recognized codes.</summary>
	[Register ("com/evsanix/barcodepicker/OnScanListener", DoNotGenerateAcw = true)]
	public interface IOnScanListener : IJavaObject
	{
		void DidScan (IScanSession p0);
	}

	/// <summary>Called with each camera frame the picker processed.</summary>
	[Register ("com/evsanix/barcodepicker/ProcessFrameListener", DoNotGenerateAcw = true)]
	public interface IProcessFrameListener : IJavaObject { }

	/// <summary>Called when a picker property changes.</summary>
	[Register ("com/evsanix/barcodepicker/PropertyChangeListener", DoNotGenerateAcw = true)]
	public interface IPropertyChangeListener : IJavaObject { }

	/// <summary>The codes a scan found.</summary>
	[Register ("com/evsanix/barcodepicker/ScanSession", DoNotGenerateAcw = true)]
	public interface IScanSession : IJavaObject
	{
		IList<Barcode> NewlyRecognizedCodes { get; }
	}

	/// <summary>The licence key (kept only: no key is made or checked here).</summary>
	public static class ScanditLicense
	{
		public static string AppKey { get; set; }
	}

	/// <summary>A recognized code.</summary>
	public class Barcode : Java.Lang.Object
	{
		public const int SymbologyCode39 = 8;

		public Barcode () { }
		public Barcode (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public string Data { get; internal set; }
	}

	/// <summary>Which symbologies the picker looks for.</summary>
	[Register ("com/evsanix/barcodepicker/ScanSettings", DoNotGenerateAcw = true)]
	public class ScanSettings : Java.Lang.Object
	{
		internal readonly HashSet<int> Enabled = new HashSet<int> ();

		public ScanSettings () { }
		public ScanSettings (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static ScanSettings Create () => new ScanSettings ();

		public virtual void SetSymbologyEnabled (int symbology, bool enabled)
		{
			if (enabled) Enabled.Add (symbology); else Enabled.Remove (symbology);
		}
	}

	/// <summary>The overlay drawn over the camera preview.</summary>
	[Register ("com/evsanix/barcodepicker/ScanOverlay", DoNotGenerateAcw = true)]
	public class ScanOverlay : Java.Lang.Object
	{
		public ScanOverlay () { }
		public ScanOverlay (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	class ScanSession : Java.Lang.Object, IScanSession
	{
		public IList<Barcode> NewlyRecognizedCodes { get; set; }
	}
}

namespace DraveLix.Android.Recognition
{
	/// <summary>The recognition engine's error (com/evsanix/recognition/ContextStatusException).</summary>
	[Register ("com/evsanix/recognition/ContextStatusException", DoNotGenerateAcw = true)]
	public class ContextStatusException : Java.Lang.Object
	{
		public ContextStatusException () { }
		public ContextStatusException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
