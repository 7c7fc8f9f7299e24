/*
 * Checks the load screens: the swipe list and its pull-down buttons, the plain load list, manifest
 * and bill of lading viewers, manifest signing, the archive page, load detail, and logout from
 * each menu. Scripts run on the phone simulator, and Screens splits the output into one text per
 * dump. Documents are checked by pulling the file URL out of the viewer line and confirming the
 * server wrote that file. Some tests edit Phone.Seed or Portal before running, to set up state the
 * scripts cannot reach.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Evmetor.Android.Tests
{
	public class LoadTests
	{
		/// <summary>
		/// The start of the screen line for an embedded document viewer; the document's URL follows
		/// it.
		/// </summary>
		const string Viewer = "WebView 'https://docs.google.com/gview?embedded=true&url=";

		static JsonNode Load (Phone phone, int id) => phone.Portal ["Loads"].AsArray ().Single (l => (int) l ["Id"] == id);

		/// <summary>The document the viewer URL on screen points at, which must be one the server wrote.</summary>
		static string Document (string screen)
		{
			// Captures the file: URL up to the closing quote. If there is no match, the empty
			// result makes the existence check fail.
			var url = Regex.Match (screen, Regex.Escape (Viewer) + "(file:[^']+)'").Groups [1].Value;
			// Passes the URL as the message, so a failure shows which document was missing.
			Assert.True (File.Exists (new Uri (url).LocalPath), url);
			return Path.GetFileName (new Uri (url).LocalPath);
		}

		[Fact]
		public void LoadListRowsDetailsButtonsAndMenu ()
		{
			var s = PickUpDropOffTests.Screens (new Phone ().Run (Phone.SignOn + "screen\nswipe swipe 0\nclick LoadRowPullDownOpen\nscreen\ndialog positive\n"
				+ "click LoadRowPullDownBOL\nscreen\nback\nswipe swipe 1\nclick LoadRowPullDownManifest\nscreen\nback\n"
				+ "item LoadListViewSwipe 0\nscreen\nback\nitem LoadListViewSwipe 1\nscreen\nback\n"
				+ "menu AllSealsSealScanButton\nscreen\nback\nmenu home\nscreen\n"));
			// Eight screen commands in the script give eight dumps; a missing screen would shift
			// every later index.
			Assert.Equal (8, s.Length);
			// Because . does not match a newline, (.|\n)* is used to span the rows between the two
			// loads.
			Assert.Matches ("'Load: 7001'\n.*'8 VINs'(.|\n)*'Load: 7002'\n.*'View now'", s [0]);
			// The pull-down Open button shows a Details dialog listing the route and the load's
			// VINs.
			Assert.Contains ("dialog 'Details'", s [1]);
			Assert.Contains ("'From Philadelphia Rail Yard to Harbor Honda'\n      subtitle TextView '3FA6P0H72HR123456\\n1FTFW1E50KFA12345\\n'", s [1]);
			Assert.StartsWith ("BOLViewController", s [2]);
			Assert.Equal ("bol-7001.pdf", Document (s [2]));
			Assert.StartsWith ("ManifestViewController", s [3]);
			Assert.Equal ("manifest-7002.pdf", Document (s [3]));
			Assert.StartsWith ("SelectedLoadViewController 'VINs For Load #CR-7001'", s [4]);
			Assert.StartsWith ("ManifestViewController", s [5]);
			Assert.StartsWith ("HistoricalLoadViewController", s [6]);
			Assert.StartsWith ("RootPageController", s [7]);
		}

		[Fact]
		public void LoadListControllerRowsAndRouting ()
		{
			var s = PickUpDropOffTests.Screens (new Phone ().Run (Phone.SignOn + "start LoadListController\nscreen\nitem load_list_view 1\nscreen\nback\nitem load_list_view 0\nscreen\n"));
			Assert.StartsWith ("LoadListController 'Loads'", s [0]);
			Assert.Matches ("'Load: 7001'\n.*'8 VINs'(.|\n)*'Load: 7002'\n.*'View manifest now'", s [0]);
			Assert.StartsWith ("ManifestViewController", s [1]);
			Assert.Equal ("manifest-7002.pdf", Document (s [1]));
			Assert.StartsWith ("SelectedLoadViewController 'VINs For Load #CR-7001'", s [2]);
		}

		[Fact]
		public void ManifestShowsTheDocumentAndSignOnlyWhileUnsigned ()
		{
			var s = PickUpDropOffTests.Screens (new Phone ().Run (Phone.SignOn + "item LoadListViewSwipe 1\nscreen\nback\nswipe swipe 0\nclick LoadRowPullDownManifest\nscreen\n"));
			Assert.StartsWith ("ManifestViewController 'Contract and Manifest'", s [0]);
			Assert.Equal ("manifest-7002.pdf", Document (s [0]));
			// The Sign menu is enabled for load 7002, whose manifest is still unsigned, and
			// disabled for 7001.
			Assert.Contains ("menu Sign 'Sign'\n", s [0]);
			Assert.Equal ("manifest-7001.pdf", Document (s [1]));
			Assert.Contains ("menu Sign 'Sign' [disabled]", s [1]);
		}

		[Fact]
		public void ManifestSignatureIsCheckedAndStored ()
		{
			var phone = new Phone ();
			// Saves three times: first with no agreement, then with the switch on and a short
			// stroke (sign 10), then with a long stroke (sign 1200). Each refusal or success shows
			// its own dialog.
			string output = phone.Run (Phone.SignOn + "item LoadListViewSwipe 1\nmenu Sign\nscreen\nmenu BarItemSave\nscreen\ndialog positive\n"
				+ "click ManifestSignatureAgreementSwitch\nsign 10\nmenu BarItemSave\nscreen\ndialog positive\n"
				+ "sign 1200\nmenu BarItemSave\nscreen\ndialog positive\nscreen\n");
			var s = PickUpDropOffTests.Screens (output);
			Assert.StartsWith ("ManifrstSignatureViewController", s [0]);
			Assert.Contains ("'I accept this load as listed on the manifest", s [0]);
			Assert.Contains ("$2,450.00'", s [0]);
			Assert.Contains ("dialog 'Agreement Must Be Checked'", s [1]);
			Assert.Contains ("dialog 'Invalid Signature'", s [2]);
			Assert.Contains ("dialog 'Signature Saved'", s [3]);
			// After signing, load 7002 shows in the list with its two VINs.
			Assert.Matches ("'Load: 7002'\n.*'2 VINs'", s [4]);
			var load = Load (phone, 7002);
			Assert.True ((bool) load ["ManifestSigned"]);
			// More than 100 bytes means an actual signature image was stored, not an empty file.
			Assert.True (File.ReadAllBytes (Path.Combine (phone.Data, "portal-documents", (string) load ["ManifestSignature"])).Length > 100);
		}

		[Fact]
		public void BillOfLadingShowsTheServersDocument ()
		{
			string screen = new Phone ().Run (Phone.SignOn + "start BOLViewController LOADID=7002\nscreen\n");
			Assert.Contains ("activity BOLViewController 'Bill of Lading'", screen);
			Assert.Equal ("bol-7002.pdf", Document (screen));
		}

		[Fact]
		public void HistoricalLoadsShowTheArchiveOfTheDriver ()
		{
			string screen = new Phone ().Run (Phone.SignOn + "start HistoricalLoadViewController\nscreen\n");
			Assert.Contains ("archiveWebView WebView 'https://mobile.tms.example/webepod/LoadsArchive?CompanyID=1&driverID=501'", screen);
		}

		[Fact]
		public void LoadDetailListsVinsCountsAndOpensOnlyNonEmptyAreas ()
		{
			var phone = new Phone ();
			// the second load's manifest already signed, so a tap opens its detail
			var seed = Phone.Seed;
			// The manifest flag is set on a copy of the seed, which then replaces the portal state
			// before the run.
			seed ["Loads"].AsArray ().Single (l => (int) l ["Id"] == 7002) ["ManifestSigned"] = true;
			phone.Portal = seed;

			var s = PickUpDropOffTests.Screens (phone.Run (Phone.SignOn + "item LoadListViewSwipe 1\nitem expandableListView 0\nscreen\nclick viewDetailButton\nscreen\nback\n"
				+ "click pickUpSigClickableArea\nclick dropOffClickableArea\nscreen\nclick pickUpClickableArea\nscreen\nback\nmenu action_sign_out\nscreen\n"));
			Assert.StartsWith ("SelectedLoadViewController 'VINs For Load #CR-7002'", s [0]);
			// (.|\n)* lets each counter be matched on a later line, and the counters must appear
			// in this order.
			Assert.Matches ("selectedPickupsNumberId TextView '2'(.|\n)*selectedPickupsSigNumberId TextView '0'(.|\n)*selectedDropoffsNumberId TextView '0'(.|\n)*selectedDropoffsSigNumberId TextView '0'", s [0]);
			// Each (.*\n){3} skips the three lines between one field and the next in the row dump.
			Assert.Matches ("titleOne TextView '1C4RJFBG5KC123456'\n(.*\n){3}.*'2019'\n(.*\n){3}.*'Jeep'\n(.*\n){3}.*'Grand Cherokee'\n(.*\n){3}.*'4513 ILBS'\n.*\n *viewDetailButton Button", s [0]);
			Assert.Contains ("titleOne TextView 'WBA8E9G59GNT12345'", s [0]);
			Assert.StartsWith ("VINDetailController", s [1]);
			Assert.Contains ("vin TextView '1C4RJFBG5KC123456'", s [1]);
			Assert.StartsWith ("SelectedLoadViewController", s [2]);
			Assert.StartsWith ("PickUpOriginViewController", s [3]);
			Assert.Contains ("'Newark Auto Terminal'", s [3]);
			Assert.StartsWith ("RootPageController", s [4]);

			// relaunched at the saved load position after the load left the driver's list: back to the loads
			var state = phone.Portal;
			// Moving the load to another driver removes it from this driver's list, although the
			// app still remembers it as the selected load.
			state ["Loads"].AsArray ().Single (l => (int) l ["Id"] == 7002) ["DriverId"] = 502;
			phone.Portal = state;
			string screen = phone.Run ("start SelectedLoadViewController\nscreen\n");
			Assert.DoesNotContain ("exception", screen);
			Assert.Contains ("activity LoadListSwipeController", screen);
		}

		[Fact]
		public void LogoutFromEachMenuClearsRememberMe ()
		{
			// The remembered sign-on script, repeated after each logout to return to the loads.
			const string again = Phone.SignOnRemembered;
			var phone = new Phone ();
			var s = PickUpDropOffTests.Screens (phone.Run (Phone.SignOnRemembered
				+ "menu LogoutButton\nscreen\n" + again
				+ "item LoadListViewSwipe 0\nmenu action_sign_out\nscreen\n" + again
				+ "item LoadListViewSwipe 1\nmenu LogoutButton\nscreen\n" + again
				+ "item LoadListViewSwipe 1\nmenu Sign\nmenu LogoutButton\nscreen\n"));
			// One dump after each of the four logouts.
			Assert.Equal (4, s.Length);
			foreach (var screen in s) {
				Assert.StartsWith ("RootPageController", screen);
				// the password is no longer kept
				Assert.Contains ("password EditText ''", screen);
				// The switch line ends right after its label, so no checked or disabled marker
				// follows it.
				Assert.Contains ("remember_me Switch 'Remember me'\n", screen);
			}
			// the logout is stored: the next launch stays on the sign-on page until remember me signs on again
			string next = phone.Run ("screen\n" + again);
			Assert.Contains ("activity RootPageController", next);
			Assert.DoesNotContain ("activity LoadListSwipeController", next);
			Assert.Contains ("activity LoadListSwipeController", phone.Run ("screen\n"));
		}
	}
}
