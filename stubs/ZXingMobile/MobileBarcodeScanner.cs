// Stand-in for ZXing.Net.Mobile (ZXing.Mobile): the scanner screen is the device's camera; what it sees
// is decoded with the real ZXing.Net package. CameraDecoder is shared with the MWBarcodeScanner and
// DraveLix stand-ins.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		bool cancelled;

		public static void Initialize (global::Android.App.Application app) { }

		public string TopText { get; set; }
		public string CancelButtonText { get; set; }

		/// <summary>Decodes the camera's image; null when cancelled or when the camera shows no code.</summary>
		public async Task<Result> Scan ()
		{
			cancelled = false;
			var result = await Task.Run (() => CameraDecoder.Decode (null));
			return cancelled ? null : result;
		}

		public void Cancel () => cancelled = true;
	}

	/// <summary>Decodes the image file the device's camera sees (Device.CameraImage).</summary>
	static class CameraDecoder
	{
		/// <summary>The code in the camera's image among the formats (null: any), or null (no camera, no code).</summary>
		internal static Result Decode (IList<BarcodeFormat> formats)
		{
			var file = global::Android.Device.CameraImage;
			if (file == null || !File.Exists (file))
				return null;
			using (var image = SKBitmap.Decode (file))
			using (var bgra = image?.Copy (SKColorType.Bgra8888)) {
				if (bgra == null)
					return null;
				var reader = new BarcodeReaderGeneric { AutoRotate = true };
				reader.Options.TryHarder = true;
				reader.Options.PossibleFormats = formats;
				return reader.Decode (bgra.Bytes, bgra.Width, bgra.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
			}
		}
	}
}
