using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Xunit;

namespace Evmetor.Android.Tests
{
	public class SignOnTests
	{
		[Fact]
		public void EmptyFieldsAreRefusedAndCleared ()
		{
			string screen = new Phone ().Run ("type user_name jsmith\nclick login\nscreen\n");
			Assert.Contains ("dialog 'Sign On Error'", screen);
			Assert.Contains ("username or password cannot be empty", screen);
			Assert.Contains ("user_name EditText ''", screen);
		}

		[Fact]
		public void WrongPasswordShowsTheServiceMessage ()
		{
			var phone = new Phone ();
			string screen = phone.Run ("type user_name jsmith\ntype password wrong\nclick login\nscreen\n");
			Assert.Contains ("activity RootPageController", screen);
			Assert.Contains ("dialog 'Sign On Error'", screen);
			Assert.Contains ("incorrect credentials were entered", screen);
			Assert.Empty (phone.Portal ["Tokens"].AsObject ());

			// the loads can't be read after sign-on: the spinner goes and the sign-on page stays
			var seed = Phone.Seed;
			seed ["OtherEmails"].AsArray ().Add (new System.Text.Json.Nodes.JsonObject { ["Name"] = "Boss Email", ["Address"] = "boss2@evmetor.example" });
			phone.Portal = seed;
			screen = phone.Run (Phone.SignOn + "screen\n");
			Assert.DoesNotContain ("progress 'Loading'", screen);
			Assert.Contains ("activity RootPageController", screen);
		}

		[Fact]
		public void RightPasswordSavesTheTokenOpensTheLoadsAndRemembersTheFields ()
		{
			var phone = new Phone ();
			string screen = phone.Run (Phone.SignOnRemembered + "screen\n");
			Assert.Contains ("activity LoadListSwipeController 'Loads'", screen);
			Assert.Contains ("'Load: 7001'", screen);
			string token = phone.Portal ["Tokens"].AsObject ().Single ().Key;
			Assert.Contains ("name=\"LoginToken\" value=\"" + token + "\"", File.ReadAllText (Directory.GetFiles (Path.Combine (phone.Data, "shared_prefs")).Single ()));
			using (var db = new SQLite.SQLiteConnection (Path.Combine (phone.Data, TMSConnector.DB_NAME))) {
				var driver = db.Table<Driver> ().Single ();
				Assert.Equal ((token, "jsmith", true), (driver.Token, driver.UserName, driver.shouldSavePassword));
			}
			// next launch: the fields are filled in under the load list it opened by itself
			screen = phone.Run ("back\nscreen\n");
			Assert.Contains ("user_name EditText 'jsmith'", screen);
			Assert.Contains ("password EditText 'haul2024'", screen);
			Assert.Contains ("remember_me Switch 'Remember me' [checked]", screen);
		}

		[Fact]
		public void StoredTokenSignsOnByItselfUnlessTheServerRefusesIt ()
		{
			var phone = new Phone ();
			phone.Run (Phone.SignOnRemembered);
			string screen = phone.Run ("screen\n");
			Assert.Contains ("activity LoadListSwipeController 'Loads'", screen);
			Assert.Contains ("'Load: 7002'", screen);

			// offline the service can't be reached: No Internet, and no load list over it
			screen = phone.Run ("network off\nstart RootPageController\nscreen\n");
			Assert.Contains ("activity NoInternetController", screen);
			Assert.DoesNotContain ("LoadListSwipeController", screen);

			var state = phone.Portal;
			state ["Tokens"] = new System.Text.Json.Nodes.JsonObject ();
			phone.Portal = state;
			screen = phone.Run ("screen\n");
			Assert.Contains ("activity RootPageController", screen);
			Assert.Contains ("dialog 'Sign On Error'", screen);
			Assert.DoesNotContain ("LoadListSwipeController", screen);
		}

		[Fact]
		public void NoConnectionOpensNoInternetUntilOnline ()
		{
			string screen = new Phone ().Run ("network off\nstart RootPageController\nscreen\nclick try_again\nscreen\nnetwork on\nclick try_again\nscreen\n"
				+ Phone.SignOn + "network off\nback\nscreen\n"
				+ "network on\nclick try_again\n" + Phone.SignOn + "item LoadListViewSwipe 0\nnetwork off\nback\nscreen\n");
			var screens = screen.Split ("activity ").Skip (1).ToArray ();
			Assert.Equal (5, screens.Length);
			Assert.StartsWith ("NoInternetController 'No Internet'", screens [0]);
			Assert.Contains ("toast 'Please check your network connection and try again.'", screens [0]);
			Assert.StartsWith ("NoInternetController", screens [1]);
			Assert.StartsWith ("RootPageController", screens [2]);
			// the sign-on page resumed offline after the load list closes, and the load list offline
			Assert.StartsWith ("NoInternetController", screens [3]);
			Assert.StartsWith ("NoInternetController", screens [4]);
			Assert.DoesNotContain ("exception", screen);
		}

		[Fact]
		public void CrashOpensSignOnOnlineAndNoInternetOffline ()
		{
			// A manifest started before any sign-on has no load: the service refuses its fetch and OnCreate
			// throws; the device drops it. The handler's screen goes on top, so one Back still leaves a screen of that kind.
			string screen = new Phone ().Run ("start ManifestViewController\nback\nscreen\n");
			Assert.Contains ("exception UnauthorizedAccessException", screen);
			Assert.Contains ("activity RootPageController", screen);

			// offline the screen itself goes to No Internet too; the handler opens a second one
			screen = new Phone ().Run ("network off\nstart ManifestViewController\nback\nscreen\n");
			Assert.Contains ("exception WebException", screen);
			Assert.Contains ("activity NoInternetController", screen);
		}

		static global::Android.App.Application FreshDevice ()
		{
			Environment.SetEnvironmentVariable ("HOME", Path.Combine (Path.GetTempPath (), "evmetor-" + Guid.NewGuid ().ToString ("N")));
			Environment.SetEnvironmentVariable ("EVMETOR_PORTAL_STATE", null);
			Directory.CreateDirectory (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
			return new global::Android.App.Application ();
		}

		[Fact]
		public async System.Threading.Tasks.Task SignOnBranches ()
		{
			var context = FreshDevice ();
			TMSConnector.CreateDriverContext ();

			// wrong credentials with remember me off: refused with the message, user name and password cleared
			TMSConnector.SignOnMessage = null;
			TMSConnector.CurrentDriver = new Driver { UserName = "jsmith", Password = "wrong" };
			Assert.False (new CrownWebService (context).signOn ());
			Assert.Contains ("incorrect credentials", TMSConnector.SignOnMessage);
			Assert.Equal (("", "", null), (TMSConnector.CurrentDriver.UserName, TMSConnector.CurrentDriver.Password, TMSConnector.CurrentDriver.Token));

			// right credentials with remember me on: a token, the credentials kept
			TMSConnector.CurrentDriver = new Driver { UserName = "jsmith", Password = "haul2024", shouldSavePassword = true };
			Assert.True (new CrownWebService (context).signOn ());
			string token = TMSConnector.CurrentDriver.Token;
			Assert.False (string.IsNullOrEmpty (token));
			Assert.Equal (("jsmith", "haul2024"), (TMSConnector.CurrentDriver.UserName, TMSConnector.CurrentDriver.Password));

			// a stored token the server issued is verified without credentials
			TMSConnector.CurrentDriver = new Driver { Token = token };
			Assert.True (new CrownWebService (context).signOn ());
			Assert.Equal (token, TMSConnector.CurrentDriver.Token);

			// a stored token the server did not issue is refused and cleared
			TMSConnector.CurrentDriver = new Driver { Token = "not-issued", UserName = "jsmith", Password = "haul2024" };
			Assert.False (new CrownWebService (context).signOn ());
			Assert.Equal ("", TMSConnector.CurrentDriver.Token);

			// logout stores no password; the stored driver comes back with his e-mail
			TMSConnector.CurrentDriver = new Driver { Id = 1, Token = token, UserName = "jsmith", Password = "haul2024", Email = "jsmith@evmetor.example", shouldSavePassword = true };
			await TMSConnector.LogoutDriver ();
			await TMSConnector.GetDriver ();
			Assert.Equal (("", "jsmith@evmetor.example"), (TMSConnector.CurrentDriver.Password, TMSConnector.CurrentDriver.Email));
		}

		[Fact]
		public void PreferencePairsAndBytesRoundTrip ()
		{
			var context = FreshDevice ();
			var prefs = new SharedPreferenceHelper (context);

			prefs.Add ("Emails", new Dictionary<string, string> { { "Boss", "boss@evmetor.example" }, { "Origin", null }, { "Unit", "A 12" } });
			var pairs = new SharedPreferenceHelper (context).GetPair ("Emails");
			Assert.Equal ("boss@evmetor.example", pairs ["Boss"]);
			Assert.Equal ("", pairs ["Origin"]);
			Assert.Equal ("A 12", pairs ["Unit"]);
			Assert.Empty (prefs.GetPair ("Missing"));

			// a signature image is kept under its type's name; long enough for wrapped Base64 lines
			var image = Enumerable.Range (0, 1000).Select (i => (byte) (i * 7)).ToArray ();
			prefs.Add (nameof (PrisaLixSignatureView.SignatureType.DriverDropOff), image);
			Assert.Equal (image, new SharedPreferenceHelper (context).GetBytes ("DriverDropOff"));
			Assert.Null (prefs.GetBytes ("CustomerPickUp"));
		}
	}
}
