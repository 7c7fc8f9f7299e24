using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Jobs 17-21: the VIN detail screen and the ways a VIN is entered or scanned.</summary>
	public class VinTests
	{
		/// <summary>Signed on, load 7001, its first vehicle (90011) open in VIN detail.</summary>
		internal const string VinDetail = Phone.SignOn + "item LoadListViewSwipe 0\nitem expandableListView 0\nclick viewDetailButton\n";

		/// <summary>A Code 39 barcode of text, as a PNG in the phone's folder (what the camera will see).</summary>
		internal static string Barcode (Phone phone, string text)
		{
			var writer = new ZXing.BarcodeWriterPixelData {
				Format = ZXing.BarcodeFormat.CODE_39,
				Options = new ZXing.Common.EncodingOptions { Width = 700, Height = 160, Margin = 20 },
			};
			var data = writer.Write (text);
			using var bitmap = new SKBitmap (new SKImageInfo (data.Width, data.Height, SKColorType.Bgra8888, SKAlphaType.Premul));
			Marshal.Copy (data.Pixels, 0, bitmap.GetPixels (), data.Pixels.Length);
			return Save (phone, bitmap, text + ".png", SKEncodedImageFormat.Png);
		}

		/// <summary>A small photo (a JPEG) in the phone's folder.</summary>
		internal static string Photo (Phone phone)
		{
			using var bitmap = new SKBitmap (80, 60);
			bitmap.Erase (SKColors.SteelBlue);
			return Save (phone, bitmap, "photo.jpg", SKEncodedImageFormat.Jpeg);
		}

		static string Save (Phone phone, SKBitmap bitmap, string name, SKEncodedImageFormat format)
		{
			string path = Path.Combine (phone.Home, name);
			using (var data = bitmap.Encode (format, 90))
				File.WriteAllBytes (path, data.ToArray ());
			return path;
		}

		internal static JsonNode Vehicle (Phone phone, int id) => phone.Portal ["Vehicles"].AsArray ().First (v => (int) v ["Id"] == id);

		[Fact]
		public void VinDetailShowsTheVehicleEditsTheUnitAndLogsOut ()
		{
			var phone = new Phone ();
			string screen = phone.Run (VinDetail + "menu action_add_vin\ndialog positive\nscreen\ndialog positive\n"
				+ "menu action_edit_unit\ntype EditText U-778\ndialog positive\nscreen\n"
				+ "click noteInPic\nscreen\nback\nmenu action_logout\nscreen\n");
			Assert.Contains ("activity VINDetailController 'VIN Details'", screen);
			foreach (var field in new [] { "vin TextView '1HGCM82633A004352'", "year TextView '2019'", "make TextView 'Honda'", "model TextView 'Accord'", "weight TextView '3190'" })
				Assert.Contains (field, screen);
			Assert.Contains ("dialog 'No Camera'", screen);
			Assert.Contains ("bay TextView 'U-778'", screen);
			Assert.Equal ("U-778", (string) Vehicle (phone, 90011) ["Bay"]);
			Assert.Contains ("activity CrossPlatformNotePictureController", screen);
			Assert.Contains ("activity RootPageController", screen);
		}

		/// <summary>Job 18 and its rule: a VIN is sent only with exactly 17 characters.</summary>
		[Fact]
		public void EnteredVinNeedsExactlySeventeenCharacters ()
		{
			var phone = new Phone ();
			string refused = "";
			foreach (var vin in new [] { "1HGCM82633A00999", "1HGCM82633A0099999", "" })
				refused += "type vinInput " + vin + "\nclick submitVin\nscreen\ndialog positive\n";
			string screen = phone.Run (VinDetail + "menu action_add_vin\ndialog negative\n" + refused + "type vinInput 1HGCM82633A009999\nclick submitVin\nscreen\n"
				// offline the send fails: the screen closes and the app lives on to show No Internet
				+ "menu action_add_vin\ndialog negative\ntype vinInput 1HGCM82633A008888\nnetwork off\nclick submitVin\nscreen\n");
			Assert.Contains ("activity NoInternetController", screen);
			Assert.Equal (3, Regex.Matches (screen, "dialog 'VIN Format Error'").Count);
			Assert.DoesNotContain ("1HGCM82633A0099999", phone.Portal.ToJsonString ());
			Assert.Contains ("vin TextView '1HGCM82633A009999'", screen);
			Assert.Equal ("1HGCM82633A009999", (string) Vehicle (phone, 90011) ["Vin"]);
		}

		[Fact]
		public void MwbScanAsksForTheCameraAndSendsTheScannedVin ()
		{
			var phone = new Phone ();
			string code = Barcode (phone, "I1HGCM82633A007777");
			// Denied once: the next scan explains why the camera is needed and asks again.
			string screen = phone.Run (VinDetail + "camera " + code + "\nmenu action_add_vin\ndialog positive\npermission deny\nscreen\nback\n"
				+ "menu action_add_vin\ndialog positive\nscreen\ndialog positive\npermission allow\nscreen\nclick scan_btn\nscreen\n");
			Assert.Contains ("permission request: android.permission.CAMERA", screen);
			Assert.Contains ("toast 'Camera permission denied'", screen);
			Assert.Contains ("dialog 'Camera permission'", screen);
			Assert.Contains ("vin_str EditText '1HGCM82633A007777'", screen);
			Assert.Contains ("vin TextView '1HGCM82633A007777'", screen);
			Assert.Equal ("1HGCM82633A007777", (string) Vehicle (phone, 90011) ["Vin"]);
		}

		[Fact]
		public void BarCodeScannerSendsTheDecodedVin ()
		{
			var phone = new Phone ();
			string code = Barcode (phone, "1HGCM82633A005555");
			phone.Run (VinDetail + "camera " + code + "\nstart BarCodeScannerController\n");
			Assert.Equal ("1HGCM82633A005555", (string) Vehicle (phone, 90011) ["Vin"]);
		}

		[Fact]
		public void ScanItConfirmsRescansAndSends ()
		{
			var phone = new Phone ();
			string first = Barcode (phone, "I1HGCM82633A001111"), second = Barcode (phone, "I1HGCM82633A002222");
			string screen = phone.Run (VinDetail + "camera " + first + "\nstart ScanItController\nscreen\ncamera " + second + "\ndialog negative\nscreen\ndialog positive\nscreen\n");
			Assert.Contains ("message 'VIN: 1HGCM82633A001111'", screen);
			Assert.Contains ("message 'VIN: 1HGCM82633A002222'", screen);
			Assert.Contains ("vin TextView '1HGCM82633A002222'", screen);
			Assert.Equal ("1HGCM82633A002222", (string) Vehicle (phone, 90011) ["Vin"]);
		}

		/// <summary>Rule: a relaunched app that opens a vehicle screen directly restores the vehicle the driver
		/// chose, from the position saved in the load screen's list (sorted by status).</summary>
		[Fact]
		public void RelaunchedVehicleScreensRestoreTheChosenVehicle ()
		{
			var phone = new Phone ();
			// Row 4 of load 7001's list is 1N4AL3AP8JC231234 (90018); the fifth vehicle the server sends is another.
			phone.Run (Phone.SignOnRemembered + "item LoadListViewSwipe 0\nitem expandableListView 4\nclick viewDetailButton\n");
			Assert.Contains ("vin TextView '1N4AL3AP8JC231234'", phone.Run ("start VINDetailController\nscreen\n"));
			phone.Run ("start VINInputController\ntype vinInput 1N4AL3AP8JC239999\nclick submitVin\n");
			Assert.Equal ("1N4AL3AP8JC239999", (string) Vehicle (phone, 90018) ["Vin"]);
		}

		/// <summary>Rule: the e-mail address check, as the ePOD screen's add-address dialog and the document
		/// screen apply it.</summary>
		[Fact]
		public void EmailAddressesAreChecked ()
		{
			string [] valid = { "ops@fleet.example", "first.last+tag@mail.dealer-one.example", "user@[10.0.0.1]", "o'brien@harbor.example", "UPPER@CASE.EXAMPLE" };
			string [] invalid = { "plainaddress", "a..b@x.example", ".a@x.example", "a.@x.example", "a@b", "@x.example", "a@x.c", "a b@x.example", "" };
			string commands = Phone.SignOn + "item LoadListViewSwipe 0\nstart EmailSelectlistController WORKFLOW=DROPOFF TYPE=DEALER CODE=DLR-100\n";
			foreach (var address in valid.Concat (invalid))
				commands += "menu addDealer\ntype dealerEmailEditText " + address + "\nclick addOtherButton\n";
			commands += "screen\nstart EmailListController\n";
			foreach (var address in invalid)
				commands += "type editDocumentEmail " + address + "\nclick submitButton\nscreen\ndialog positive\n";
			string screen = new Phone ().Run (commands);
			var toasts = Regex.Matches (screen, "^toast '(.*)'$", RegexOptions.Multiline).Select (m => m.Groups [1].Value);
			Assert.Equal (valid.Select (a => a + " has been addded").Concat (invalid.Select (a => "Please enter a valid email")), toasts);
			Assert.Equal (invalid.Length, Regex.Matches (screen, "dialog 'Invalid Email'").Count);
		}
	}
}
