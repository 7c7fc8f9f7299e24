// Stand-in for the DraveLix picker view (com/evsanix/barcodepicker/BarcodePicker): its camera is the
// device's camera. A frame is read when scanning starts, when a dialog over the picker's screen is
// dismissed and when the camera's image changes; codes of the enabled symbologies (decoded with
// ZXing.Net) go to the scan listener.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using ZXing;

namespace DraveLix.Android
{
	[global::Android.Runtime.Register ("com/evsanix/barcodepicker/BarcodePicker", DoNotGenerateAcw = true)]
	public class BarcodePicker : global::Android.Views.View
	{
		static readonly Dictionary<int, BarcodeFormat> formats = new Dictionary<int, BarcodeFormat> { { Barcode.SymbologyCode39, BarcodeFormat.CODE_39 } };
		/// <summary>Set at construction and by applyScanSettings (stubs/JavaSide).</summary>
		internal ScanSettings Settings;
		IOnScanListener listener;
		Timer camera;
		string seenImage;
		Dialog cover;

		public BarcodePicker (Context context, ScanSettings settings) : base (context) { Settings = settings; }

		public void SetOnScanListener (IOnScanListener listener) => this.listener = listener;

		public void StartScanning ()
		{
			StopScanning ();
			seenImage = Device.CameraImage;
			camera = new Timer (_ => {
				if (Device.CameraImage != seenImage) {
					seenImage = Device.CameraImage;
					Device.Post (Frame);
				}
			}, null, 20, 20);
			Device.Post (Frame);
		}

		public void StopScanning ()
		{
			camera?.Dispose ();
			camera = null;
		}

		/// <summary>Reads one frame (UI thread) unless a dialog covers the picker's screen.</summary>
		void Frame ()
		{
			if (camera == null || Covered ())
				return;
			var enabled = Settings.Enabled.Where (formats.ContainsKey).Select (s => formats [s]).ToList ();
			var code = enabled.Count > 0 ? ZXing.Mobile.CameraDecoder.Decode (enabled) : null;
			if (code != null && listener != null) {
				listener.DidScan (new ScanSession { NewlyRecognizedCodes = new List<Barcode> { new Barcode { Data = code.Text } } });
				Covered ();
			}
		}

		/// <summary>True while a dialog covers the picker's activity; its dismissal reads the next frame.</summary>
		bool Covered ()
		{
			if (cover != null)
				return true;
			cover = Device.Dialogs.LastOrDefault (d => d.Owner == Context);
			if (cover == null)
				return false;
			cover.Dismissed += (s, e) => { cover = null; Device.Post (Frame); };
			return true;
		}
	}
}
