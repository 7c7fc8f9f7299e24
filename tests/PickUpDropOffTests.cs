/*
 * Checks pick-up and drop-off: choosing vehicles and the status codes this writes, the customer
 * and driver signature tabs, STI mode, and the driver location fixes sent to the portal. Tests
 * join command scripts for the phone simulator, starting with Load to sign on and open the first
 * load. Screens cuts the output into per-activity dumps. Remove marks a vehicle as removed in the
 * portal, so the tests can check that its switch is locked and its status is left alone.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Jobs 11-14 and 27: pick-up, drop-off, their signatures and the driver's location.</summary>
	public class PickUpDropOffTests
	{
		/// <summary>
		/// Signs on and opens the first load in the swipe list.
		/// </summary>
		const string Load = Phone.SignOn + "item LoadListViewSwipe 0\n";

		/// <summary>The screens printed by `screen`, in order.</summary>
		internal static string [] Screens (string output) => ("\n" + output).Split ("\nactivity ").Skip (1).ToArray ();

		/// <summary>Marks a vehicle removed ("not transporting") on the service.</summary>
		static void Remove (Phone phone, int id)
		{
			var state = phone.Portal;
			// Portal hands back a copy to edit; the change takes effect only when assigned back
			// below.
			state ["Vehicles"].AsArray ().First (v => (int) v ["Id"] == id) ["MobileRemovalFlag"] = 1;
			phone.Portal = state;
		}

		static JsonNode LastEpod (Phone phone) => phone.Portal ["EPODs"].AsArray ().Last ();

		[Fact]
		public void PickUpSetsTheChosenVehiclesToUAndRecordsWhere ()
		{
			var phone = new Phone ();
			var s = Screens (phone.Run (Load + "location 39.27 -76.58\nclick pickUpClickableArea\nscreen\nitem LoadSelectionList 1\nscreen\n"
				// a switch turned on before select all on and off sends nothing, and the driver is told
				+ "click toggleButton1 0\nclick SelectAll\nclick SelectAll\nclick Pickup\nscreen\ndialog positive\nback\nclick pickUpClickableArea\nitem LoadSelectionList 1\n"
				+ "click SelectAll\nclick SelectAll\nclick toggleButton1 0\nclick Pickup\nscreen\n"
				// the origin's other vehicle alone, switched off by hand after select all
				+ "click pickUpClickableArea\nitem LoadSelectionList 1\nclick SelectAll\nclick toggleButton1 0\nclick Pickup\n"));
			Assert.Contains ("'Baltimore Port Terminal'", s [0]);
			Assert.Contains ("'Philadelphia Rail Yard'", s [0]);
			Assert.Contains ("label TextView 'From Baltimore Port Terminal To Harbor Honda'", s [1]);
			Assert.Contains ("label TextView 'From Baltimore Port Terminal To Valley Toyota'", s [1]);
			Assert.StartsWith ("PickUpTableViewController", s [2]);
			// Nothing was selected, so Pickup shows this message and no vehicle changes.
			Assert.Contains ("message 'Unable to update the vehicles'", s [2]);
			Assert.StartsWith ("SelectedLoadViewController", s [3]);
			// Two pick-ups are recorded for the load detail.
			Assert.Contains ("selectedPickupsNumberId TextView '2'", s [3]);
			Assert.Equal ("U", (string) VinTests.Vehicle (phone, 90011) ["Status"]);
			// 90011 was picked up and is now U; 90012 was switched off by hand and keeps its B
			// status.
			Assert.Equal ("B", (string) VinTests.Vehicle (phone, 90012) ["Status"]);
			var fix = phone.Portal ["DriverLocations"].AsArray ().Last ();
			Assert.Equal ("PICKUP", (string) fix ["Type"]);
			// Read as decimal, so the latitude sent with the pick-up compares exactly against
			// 39.27.
			Assert.Equal (39.27m, (decimal) fix ["Latitude"]);

			// select all leaves a removed vehicle's locked switch, and the vehicle, alone
			Remove (phone, 90012);
			string screen = phone.Run (Load + "click pickUpClickableArea\nitem LoadSelectionList 1\nscreen\nclick SelectAll\nclick Pickup\n");
			Assert.Contains ("'2T1BURHE0JC043821'\n      childClue TextView 'Toyota'\n      toggleButton1 Switch '' [disabled]", screen);
			// Select all and Pickup leave the removed vehicle's status unchanged.
			Assert.Equal ("B", (string) VinTests.Vehicle (phone, 90012) ["Status"]);
		}

		[Fact]
		public void DropOffSetsAllVehiclesOfTheDestinationToD ()
		{
			var phone = new Phone ();
			// First pass: one switch on, then select all on and off, so Next sends nothing and
			// shows the error. Second pass: select all alone, which covers every vehicle of the
			// destination.
			var s = Screens (phone.Run (Load + "click dropOffClickableArea\nscreen\nitem subloadList 1\nscreen\nclick toggleButton1 0\nclick SelectAllButton\nclick SelectAllButton\nclick NextButton\nscreen\ndialog positive\nback\n"
				+ "click dropOffClickableArea\nitem subloadList 1\nclick SelectAllButton\nclick NextButton\nscreen\n"));
			Assert.Contains ("'Harbor Honda'", s [0]);
			Assert.Contains ("'Valley Toyota'", s [0]);
			Assert.Contains ("label TextView 'From Philadelphia Rail Yard To Harbor Honda'", s [1]);
			Assert.Contains ("message 'Unable to update the vehicles'", s [2]);
			// One destination was dropped off, and four vehicles of the load now wait for a
			// drop-off signature.
			Assert.Contains ("selectedDropoffsNumberId TextView '1'", s [3]);
			Assert.Contains ("selectedDropoffsSigNumberId TextView '4'", s [3]);
			Assert.Equal ("D", (string) VinTests.Vehicle (phone, 90016) ["Status"]);
			// 90016 belongs to the chosen destination and becomes D; 90015 belongs to another and
			// stays U.
			Assert.Equal ("U", (string) VinTests.Vehicle (phone, 90015) ["Status"]);

			Remove (phone, 90015);
			string screen = phone.Run (Load + "click dropOffClickableArea\nitem subloadList 1\nscreen\nclick SelectAllButton\nclick NextButton\n");
			Assert.Contains ("'**********JT2AE92'\n      childClue TextView 'Toyota'\n      toggleButton1 Switch '' [disabled]", screen);
			// The removed vehicle keeps U even though select all and Next ran.
			Assert.Equal ("U", (string) VinTests.Vehicle (phone, 90015) ["Status"]);
		}

		[Fact]
		public void PickUpSignaturesCustomerThenDriverAreSubmitted ()
		{
			var phone = new Phone ();
			// Clearing shows Blank Signature and a short stroke (sign 200) gives Invalid
			// Signature. A signer name with a long stroke saves the customer tab, and the same is
			// then done on the driver tab before the submit tab.
			string output = phone.Run (Load + "click pickUpSigClickableArea\nitem SubloadSimpleList 1\nmenu action_clearSig\nscreen\ndialog positive\n"
				+ "menu SaveSignature\nscreen\ndialog positive\nsign 200\nmenu SaveSignature\nscreen\ndialog positive\n"
				+ "type Signer Bob Customer\nsign 1200\nmenu SaveSignature\nscreen\n"
				+ "tab 1\nmenu action_clearSig\nscreen\ndialog positive\ntype Signer John Smith\nsign 1200\nmenu SaveSignature\n"
				+ "tab 2\nscreen\ndialog positive\nscreen\n");
			// A reported error anywhere in the run fails the test, not only on the screens checked
			// below.
			Assert.DoesNotContain ("error:", output);
			var s = Screens (output);
			// Before the customer signs, the driver tab is locked.
			Assert.Contains ("'2. Driver Signature' [disabled]", s [0]);
			Assert.Contains ("webView WebView 'https://epod.example/webepod/Home/index?Preview=true&origintype=PORT&origincode=PORT-BAL&destinationtype=DEALER&destinationcode=0&loadid=7001&SelectedVehicles=90014&", s [0]);
			Assert.Contains ("the shipper's representative, release the following vehicles to the carrier in the condition noted:\\n5YJ3E1EA7KF317000\\n", s [0]);
			Assert.Contains ("There are no damaged vehicles.", s [0]);
			Assert.Contains ("dialog 'Blank Signature'", s [1]);
			Assert.Contains ("dialog 'Invalid Signature'", s [2]);
			// After the customer's signature the driver's tab is open and the submit tab still locked.
			Assert.Contains ("'2. Driver Signature'\n", s [3]);
			Assert.Contains ("'3. Submit Signatures' [disabled]", s [3]);
			Assert.Contains ("I, the driver, received the following vehicles", s [4]);
			Assert.Contains ("dialog 'Success'", s [5]);
			Assert.StartsWith ("EmailSelectlistController", s [6]);
			Assert.Contains ("'shipping@baltport.example'", s [6]);
			Assert.True ((bool) VinTests.Vehicle (phone, 90014) ["HasPickupSignature"]);
			var epod = LastEpod (phone);
			Assert.Equal ("Pickup", (string) epod ["WorkFlow"]);
			Assert.Equal ("Bob Customer", (string) epod ["OtherSignee"]);
			Assert.Equal ("John Smith", (string) epod ["DriverSignee"]);
			Assert.EndsWith (".jpg", (string) epod ["OtherSignature"]);
			Assert.EndsWith (".jpg", (string) epod ["DriverSignature"]);
			// Only the one vehicle covered by the preview appears in the ePOD.
			Assert.Equal (new [] { 90014 }, epod ["VehicleIds"].AsArray ().Select (v => (int) v));
		}

		[Fact]
		public void DropOffSignaturesWithStiInPlaceOfTheCustomer ()
		{
			var phone = new Phone ();
			// a relaunched preview restores the drop-off the driver chose
			phone.Run (Load + "click dropOffSigClickableArea\nitem subloadList 1\n");
			Assert.Contains ("destinationcode=DLR-200&loadid=7001&SelectedVehicles=90017&", phone.Run ("start EPODReportViewController\nscreen\n"));

			string output = phone.Run (Load + "click dropOffSigClickableArea\nscreen\nitem subloadList 1\nmenu action_CompleteSTI\nscreen\n"
				+ "menu action_clearSig\nscreen\ndialog positive\ntype Signer John Smith\nsign 1200\nmenu SaveSignature\ntab 2\ndialog positive\nscreen\n");
			Assert.DoesNotContain ("error:", output);
			var s = Screens (output);
			Assert.Contains ("'FROM Baltimore Port Terminal TO Valley Toyota'", s [0]);
			Assert.Contains ("toast 'You selected the STI mode'", s [1]);
			Assert.Contains ("'2. Driver Signature'\n", s [1]);
			Assert.Contains ("I, the driver, delivered the following vehicles with the damage noted:\\n?????????????????\\n", s [2]);
			Assert.StartsWith ("EmailSelectlistController", s [3]);
			Assert.Contains ("'receiving@valleytoyota.example'", s [3]);
			Assert.True ((bool) VinTests.Vehicle (phone, 90017) ["HasDropoffSignature"]);
			var epod = LastEpod (phone);
			Assert.Equal ("Dropoff", (string) epod ["WorkFlow"]);
			Assert.Equal ("DLR-200", (string) epod ["DestinationCode"]);
			// In STI mode the customer signee is this fixed value rather than a typed name.
			Assert.Equal ("STIB8E8STI", (string) epod ["OtherSignee"]);
			Assert.Equal ("John Smith", (string) epod ["DriverSignee"]);
		}

		[Fact]
		public void LocationFixesAreSentWhileOnline ()
		{
			var phone = new Phone ();
			// a second sign-on page after logout still sends each fix once
			phone.Run (Phone.SignOn + "location 39.20 -76.50\nmenu LogoutButton\n" + Phone.SignOn + "location 39.27 -76.58\nnetwork off\nlocation 39.60 -76.20\n");
			var fixes = phone.Portal ["DriverLocations"].AsArray ();
			// Two fixes: one from each sign-on page. The third fix came after network off and was
			// never sent.
			Assert.Equal (2, fixes.Count);
			var fix = fixes [1];
			Assert.Equal ("DRIVING", (string) fix ["Type"]);
			// fixes[1] is the second fix, sent from the second sign-on page, with longitude
			// -76.58.
			Assert.Equal (-76.58m, (decimal) fix ["Longitude"]);
			// Load 7002's manifest still needs signing, so only 7001 is in progress.
			Assert.Equal (new [] { 7001 }, fix ["LoadIds"].AsArray ().Select (v => (int) v));
			// The fix also carries the truck id, 301.
			Assert.Equal (301, (int) fix ["TruckId"]);
		}
	}
}
