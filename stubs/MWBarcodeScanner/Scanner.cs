// Stand-in for the MWBarcodeScanner library: its scanner screen is the
// device's camera, decoded with ZXing.Net. MWB_registerSDK is a licence check that always answers -1.
using System.Collections.Generic;
using System.Drawing;
using ZXing;

namespace MWBarcodeScanner
{
	public interface IScanSuccessCallback
	{
		void barcodeDetected (MWResult result);
	}

	public class MWResult
	{
		public string text;
	}

	public static class BarcodeConfig
	{
		public const uint MWB_CODE_MASK_25 = 0x1, MWB_CODE_MASK_39 = 0x2, MWB_CODE_MASK_93 = 0x4, MWB_CODE_MASK_128 = 0x8,
			MWB_CODE_MASK_AZTEC = 0x10, MWB_CODE_MASK_DM = 0x20, MWB_CODE_MASK_EANUPC = 0x40, MWB_CODE_MASK_PDF = 0x80,
			MWB_CODE_MASK_QR = 0x100, MWB_CODE_MASK_CODABAR = 0x200, MWB_CODE_MASK_RSS = 0x400, MWB_CODE_MASK_MAXICODE = 0x800,
			MWB_CODE_MASK_POSTAL = 0x1000;
		public const uint MWB_SCANDIRECTION_HORIZONTAL = 0x1, MWB_SCANDIRECTION_VERTICAL = 0x2;

		/// <summary>Mask -> the ZXing formats it stands for (postal codes: none ZXing reads).</summary>
		static readonly Dictionary<uint, BarcodeFormat []> formats = new Dictionary<uint, BarcodeFormat []> {
			{ MWB_CODE_MASK_25, new [] { BarcodeFormat.ITF } }, { MWB_CODE_MASK_39, new [] { BarcodeFormat.CODE_39 } },
			{ MWB_CODE_MASK_93, new [] { BarcodeFormat.CODE_93 } }, { MWB_CODE_MASK_128, new [] { BarcodeFormat.CODE_128 } },
			{ MWB_CODE_MASK_AZTEC, new [] { BarcodeFormat.AZTEC } }, { MWB_CODE_MASK_DM, new [] { BarcodeFormat.DATA_MATRIX } },
			{ MWB_CODE_MASK_EANUPC, new [] { BarcodeFormat.EAN_13, BarcodeFormat.EAN_8, BarcodeFormat.UPC_A, BarcodeFormat.UPC_E } },
			{ MWB_CODE_MASK_PDF, new [] { BarcodeFormat.PDF_417 } }, { MWB_CODE_MASK_QR, new [] { BarcodeFormat.QR_CODE } },
			{ MWB_CODE_MASK_CODABAR, new [] { BarcodeFormat.CODABAR } }, { MWB_CODE_MASK_RSS, new [] { BarcodeFormat.RSS_14, BarcodeFormat.RSS_EXPANDED } },
			{ MWB_CODE_MASK_MAXICODE, new [] { BarcodeFormat.MAXICODE } },
		};
		static uint activeCodes = uint.MaxValue;
		static readonly Dictionary<uint, int> minLengths = new Dictionary<uint, int> ();

		/// <summary>Licence check: no key is valid here (-1, invalid key).</summary>
		public static int MWB_registerSDK (string key) => -1;

		/// <summary>The stand-in's version, packed as major.minor.release bytes.</summary>
		public static int MWB_getLibVersion () => 0x010000;

		public static void MWB_setActiveCodes (uint codes) => activeCodes = codes;
		public static void MWB_setMinLength (uint code, int length) => minLengths [code] = length;
		// ZXing reads the whole image in every direction at its own effort level.
		public static void MWB_setDirection (uint direction) { }
		public static void MWBsetScanningRect (uint code, RectangleF rect) { }
		public static void MWB_setLevel (int level) { }

		/// <summary>Decodes the camera's image with the active codes; null if none is found.</summary>
		internal static MWResult Decode ()
		{
			var allowed = new List<BarcodeFormat> ();
			foreach (var f in formats)
				if ((activeCodes & f.Key) != 0)
					allowed.AddRange (f.Value);
			var r = ZXing.Mobile.CameraDecoder.Decode (allowed);
			if (r == null)
				return null;
			foreach (var f in formats)
				if (System.Array.IndexOf (f.Value, r.BarcodeFormat) >= 0 && minLengths.TryGetValue (f.Key, out var min) && r.Text.Length < min)
					return null;
			return new MWResult { text = r.Text };
		}
	}

	public static class ScannerActivity
	{
		/// <summary>Result parsers (none here: the result is the code's text).</summary>
		public static void setParserMask (int mask) { }
	}

	/// <summary>Opens the scanner on the device's camera; the result goes to the callback (null: nothing scanned).</summary>
	public class Scanner
	{
		public Scanner (global::Android.Content.Context context) { }

		public void setInterfaceOrientation (string orientation) { }

		public void ScanWithCallback (IScanSuccessCallback callback)
		{
			global::Android.Device.Post (() => callback.barcodeDetected (BarcodeConfig.Decode ()));
		}

		public void onConfigChanged () { }
	}
}
