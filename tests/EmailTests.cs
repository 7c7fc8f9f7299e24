/*
 * Checks the two e-mail paths: choosing ePOD recipients from a location's address list, and
 * filling a single address for documents. Scripts run on the phone simulator, and the results are
 * read from the portal's Outbox and LocationEmails. LastMail takes the newest Outbox entry, and To
 * flattens its recipient array into strings.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Jobs 15 and 16: e-mailing the ePOD and the documents.</summary>
	public class EmailTests
	{
		static JsonNode LastMail (Phone phone) => phone.Portal ["Outbox"].AsArray ().Last ();

		static string [] To (JsonNode mail) => mail ["To"].AsArray ().Select (a => (string) a).ToArray ();

		[Fact]
		public void EpodGoesToTheChosenAddressesAndANewDealerIsSaved ()
		{
			var phone = new Phone ();
			// Opens the address list from a pick-up signature. It tries an invalid address, then
			// adds one with addDealer and one with addOther, unticks list item 0 and sends.
			var s = PickUpDropOffTests.Screens (phone.Run (Phone.SignOn + "item LoadListViewSwipe 0\nclick pickUpSigClickableArea\nitem SubloadSimpleList 1\n"
				+ "menu action_sendeposmail\nscreen\nmenu addDealer\ntype dealerEmailEditText not-an-address\nclick addDealerButton\nscreen\n"
				+ "menu addDealer\ntype dealerEmailEditText gate2@baltport.example\nclick addDealerButton\n"
				+ "menu addDealer\ntype dealerEmailEditText ops@evmetor.example\nclick addOtherButton\n"
				+ "click EmailItemCheckBox 0\nmenu sendEmail_button\nscreen\n"));
			Assert.StartsWith ("EmailSelectlistController", s [0]);
			Assert.Contains ("'shipping@baltport.example'", s [0]);
			Assert.Contains ("'yard@baltport.example'", s [0]);
			Assert.Contains ("'jsmith@evmetor.example'", s [0]);
			// The list offers only the pick-up location's addresses and the driver's, not the
			// destination's.
			Assert.DoesNotContain ("receiving@harborhonda.example", s [0]);
			Assert.Contains ("toast 'Please enter a valid email'", s [1]);
			// A rejected address is never added to the list.
			Assert.DoesNotContain ("not-an-address", s [1]);
			Assert.StartsWith ("SelectedLoadViewController", s [2]);
			Assert.Contains ("toast 'Email sent'", s [2]);
			var mail = LastMail (phone);
			// The recipients are the ticked list entries followed by both added addresses, in the
			// order they were added.
			Assert.Equal (new [] { "shipping@baltport.example", "gate2@baltport.example", "ops@evmetor.example" }, To (mail));
			Assert.Equal ("Pick-up ePOD for load CR-7001 at Baltimore Port Terminal", (string) mail ["Subject"]);
			// Only the addDealer address is saved under the location code; the addOther address
			// goes into this one mail only.
			var saved = phone.Portal ["LocationEmails"].AsArray ().Where (e => (string) e ["Code"] == "PORT-BAL").Select (e => (string) e ["Email"]).ToArray ();
			Assert.Contains ("gate2@baltport.example", saved);
			Assert.DoesNotContain ("ops@evmetor.example", saved);
		}

		[Fact]
		public void DocumentsGoToTheFilledAddress ()
		{
			var phone = new Phone ();
			// Starts the document e-mail screen directly with its workflow, type and code passed
			// as extras.
			var s = PickUpDropOffTests.Screens (phone.Run (Phone.SignOn + "item LoadListViewSwipe 0\nstart EmailListController WORKFLOW=DROPOFF TYPE=DEALER CODE=DLR-100\n"
				+ "click fillEmailAddress\nscreen\ndialog 1\nscreen\ntype editDocumentEmail boss@\nclick submitButton\nscreen\ndialog positive\n"
				+ "click fillEmailAddress\ndialog 3\nscreen\nclick submitButton\nscreen\n"));
			Assert.Contains ("item 3 'Boss Email'", s [0]);
			Assert.Contains ("editDocumentEmail EditText 'shipping@baltport.example'", s [1]);
			// A partial address typed by hand is refused with a dialog, and nothing is sent.
			Assert.Contains ("dialog 'Invalid Email'", s [2]);
			Assert.Contains ("editDocumentEmail EditText 'boss@evmetor.example'", s [3]);
			Assert.StartsWith ("SelectedLoadViewController", s [4]);
			var mail = LastMail (phone);
			Assert.Equal (new [] { "boss@evmetor.example" }, To (mail));
			Assert.Equal ("Delivery ePOD for load CR-7001", (string) mail ["Subject"]);
			// A single Outbox entry confirms the refused attempt sent nothing.
			Assert.Single (phone.Portal ["Outbox"].AsArray ());
			// Links the mail to its EPOD record through the first document name, then checks that
			// the record carries the destination code given at start.
			var epod = phone.Portal ["EPODs"].AsArray ().Single (e => (string) e ["Document"] == (string) mail ["Documents"] [0]);
			Assert.Equal ("DLR-100", (string) epod ["DestinationCode"]);
		}
	}
}
