/*
 * Drives the phone simulator through command scripts for damage claims, the claims list, the
 * damage web page, and notes with pictures. Each test joins newline-separated commands (screen
 * dumps, clicks, list items, dialog answers) and runs them with Phone.Run. It then checks both the
 * printed screens and the portal's stored JSON. Steps picks one row in each of the four claim
 * pickers, and Activities extracts the activity names so the order of screens can be compared.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Jobs 22-26: damage claims, the claims list and web page, notes and pictures.</summary>
	public class ClaimTests
	{
		/// <summary>
		/// Four choices, alternating rows 1 and 2, each preceded by a screen dump, plus a final
		/// dump of the submit page.
		/// </summary>
		const string Steps = "screen\nitem claimTypeListView 1\nscreen\nitem claimTypeListView 2\nscreen\nitem claimTypeListView 1\nscreen\nitem claimTypeListView 2\nscreen\n";

		/// <summary>The size of the image the server stored for a picture (the 80x60 photo, not a blank page).</summary>
		static (int, int) Stored (Phone phone, System.Text.Json.Nodes.JsonNode picture)
		{
			// Stored pictures live in the phone's data folder under portal-documents. DecodeBounds
			// reads only the image header, which is enough for the width and height.
			var info = SkiaSharp.SKBitmap.DecodeBounds (System.IO.Path.Combine (phone.Data, "portal-documents", (string) picture ["File"]));
			return (info.Width, info.Height);
		}

		/// <summary>
		/// With Multiline the ^ anchors at every line, so each activity line in the output yields
		/// one name, in order.
		/// </summary>
		static string [] Activities (string screen) => Regex.Matches (screen, @"^activity (\w+)", RegexOptions.Multiline).Select (m => m.Groups [1].Value).ToArray ();

		[Fact]
		public void DamageClaimIsSubmittedThenNotesOffered ()
		{
			var phone = new Phone ();
			// without the steps the submit is refused, and again the second time
			string screen = phone.Run (VinTests.VinDetail + "start SubmitClaimViewController\nclick AddDamageButton\ndialog positive\ndialog positive\n"
				+ "click AddDamageButton\ndialog positive\nscreen\ndialog positive\nback\nclick addDamage\n" + Steps
				+ "click AddDamageButton\ndialog positive\nscreen\ndialog negative\nscreen\ndialog positive\nscreen\n");
			Assert.Contains ("activity SubmitClaimViewController 'Submit Claim'\n", screen);
			Assert.Contains ("dialog 'Error'\n  message 'At least one of the properties is not set'", screen);
			// Two claims in total: the seeded claim and the one submitted after the steps were
			// filled.
			Assert.Equal (2, phone.Portal ["Claims"].AsArray ().Count);
			Assert.Contains ("'P) At pick-up'", screen);
			Assert.Contains ("'03) Left front door'", screen);
			Assert.Contains ("'DE) Dent'", screen);
			Assert.Contains ("'3) Severe, over 6 inches'", screen);
			Assert.Contains ("InspcLoc TextView 'In transit'", screen);
			Assert.Contains ("DamSev TextView 'Severe, over 6 inches'", screen);
			Assert.Contains ("dialog 'Damage Submitted'", screen);
			Assert.Contains ("dialog 'Add Notes/Images'", screen);
			Assert.Equal ("NotePictureController", Activities (screen).Last ());
			var claim = phone.Portal ["Claims"].AsArray ().Last ();
			// The stored claim holds short codes (T, 03, DE, 3) rather than the labels shown on
			// screen.
			Assert.Equal (("90011", "T", "03", "DE", "3"), ((string) claim ["VehicleId"], (string) claim ["InspectionLocation"], (string) claim ["DamageArea"], (string) claim ["DamageType"], (string) claim ["DamageSeverity"]));
		}

		/// <summary>Rule: the steps come in order (location, area, type, severity), each once, then the
		/// submit screen; "add more" starts the same order again.</summary>
		[Fact]
		public void ClaimStepsComeInOrderOnceEachThenSubmit ()
		{
			var phone = new Phone ();
			string screen = phone.Run (VinTests.VinDetail + "click addDamage\n" + Steps + "click AddDamageButton\ndialog positive\ndialog positive\n" + Steps
				+ "click AddDamageButton\ndialog positive\n");
			var round = new [] { "InspectionLocationController", "DamageAreaController", "DamageTypeController", "DamageSeverityController", "SubmitClaimViewController" };
			// Exactly two identical rounds of five activities: no step is skipped or repeated, and
			// "add more" restarts at the location step.
			Assert.Equal (round.Concat (round), Activities (screen));
			// Three claims: the seeded one plus the two submitted in this run.
			Assert.Equal (3, phone.Portal ["Claims"].AsArray ().Count);
		}

		[Fact]
		public void ClaimsListShowsEachClaimsLocationTypeAndArea ()
		{
			// 1FTFW1E50KFA12345 (90016), the last vehicle of load 7001, has the seeded claim.
			string screen = new Phone ().Run (Phone.SignOn + "item LoadListViewSwipe 0\nitem expandableListView 7\nclick viewDetailButton\nstart ClaimListTableViewController\nscreen\n");
			Assert.Contains ("titleOne TextView 'At pick-up'", screen);
			Assert.Contains ("subtitle TextView 'ScratchHood'", screen);
		}

		[Fact]
		public void DamageWebPageShowsTheVehiclesDamages ()
		{
			string screen = new Phone ().Run (VinTests.VinDetail + "click viewDamage\nscreen\n");
			// The page address carries the vehicle id 90011 opened by VinDetail and the carrier
			// id.
			Assert.Contains ("webView WebView 'https://images.fleetportal.example/ViewDamages.aspx?vehicleID=90011&carrier=1'", screen);
		}

		[Fact]
		public void NotePictureStoresTheCameraPhotoWithItsNote ()
		{
			var phone = new Phone ();
			string photo = VinTests.Photo (phone);
			string screen = phone.Run (VinTests.VinDetail + "start NotePictureController\nclick takeImageBtn\nscreen\ndialog positive\n"
				+ "camera " + photo + "\nclick takeImageBtn\nscreen\ntype notes Dent on the left door\nmenu action_save\nscreen\n");
			// The first takeImageBtn tap comes before any camera image is set, so it shows the No
			// Camera dialog. The second tap, after the photo is given, succeeds.
			Assert.Contains ("dialog 'No Camera'", screen);
			Assert.Matches ("damageImage ImageView 'image \\d+x\\d+'", screen);
			Assert.Equal ("VINDetailController", Activities (screen).Last ());
			var picture = phone.Portal ["Pictures"].AsArray ().Single ();
			Assert.Equal (90011, (int) picture ["VehicleId"]);
			Assert.Equal ("Dent on the left door", (string) picture ["Note"]);
			// The stored picture's name starts with the vehicle's VIN and an underscore.
			Assert.StartsWith ("1HGCM82633A004352_", (string) picture ["Name"]);
			// 80x60 is the size of the test photo, so the photo itself was stored and not a
			// placeholder.
			Assert.Equal ((80, 60), Stored (phone, picture));

			// offline the picture is not sent, and the screen says so
			screen = phone.Run (VinTests.VinDetail + "start NotePictureController\ncamera " + photo + "\nclick takeImageBtn\nnetwork off\nmenu action_save\nscreen\n");
			Assert.Contains ("activity NotePictureController", screen);
			// Offline, saving keeps the driver on NotePictureController and shows this message.
			Assert.Contains ("message 'Unable to send image'", screen);
		}

		[Fact]
		public void CrossPlatformNotePictureStoresEachPickedPhotoOnce ()
		{
			var phone = new Phone ();
			string photo = VinTests.Photo (phone);
			// One visit to the cross-platform picture screen; {0} becomes the note typed for that
			// visit.
			string visit = "click noteInPic\nclick buttonTakePicture\nscreen\ntype notes {0}\nmenu action_done\n";
			string screen = phone.Run (VinTests.VinDetail + "camera " + photo + "\n" + string.Format (visit, "Scratch on the hood") + string.Format (visit, "Dent") + "screen\n");
			Assert.Contains ("damageImage ImageView 'image 80x60'", screen);
			Assert.Equal ("VINDetailController", Activities (screen).Last ());
			var pictures = phone.Portal ["Pictures"].AsArray ();
			// Exactly two notes, in visit order, shows that each visit stored one picture and that
			// the first was not sent again.
			Assert.Equal (new [] { "Scratch on the hood", "Dent" }, pictures.Select (p => (string) p ["Note"]));
			Assert.StartsWith ("1HGCM82633A004352_", (string) pictures [0] ["Name"]);
			Assert.Equal ((80, 60), Stored (phone, pictures [0]));
		}
	}
}
