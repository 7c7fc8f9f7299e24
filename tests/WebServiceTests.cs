/*
 * Tests CrownWebService in process and check what it records by reading the saved portal state
 * back through PortalStore.Load. They also test how TMSConnector splits a load into pick-up,
 * drop-off and claimed subloads. SignOn gives each service test a new data folder and signs on the
 * seeded driver. It then saves his token where the service reads it, fetches his loads and selects
 * one. TMSConnector is static state shared by all tests. So each test sets every selection it
 * relies on, and SelectedLoad must be assigned before setSelectedLoad builds the subloads from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Evmetor.Android.androidServer;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using SkiaSharp;
using Xunit;

namespace Evmetor.Android.Tests
{
	/// <summary>Job 28 (CrownWebService's calls no screen reaches, in process) and the rules of load parsing and subloads.</summary>
	public class WebServiceTests
	{
		/// <summary>A fresh data folder and server, the seeded driver signed on, his loads fetched and LOAD selected.</summary>
		static CrownWebService SignOn (int load)
		{
			// A new HOME for each call points the Personal folder at an empty temp directory, so
			// records from earlier tests or sessions never show up in PortalStore.Load.
			Environment.SetEnvironmentVariable ("HOME", Path.Combine (Path.GetTempPath (), "evmetor-" + Guid.NewGuid ().ToString ("N")));
			Environment.SetEnvironmentVariable ("EVMETOR_PORTAL_STATE", null);
			// DoNotVerify returns the path without creating it, so the folder is made here before
			// anything writes to it.
			Directory.CreateDirectory (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
			var context = new ContextWrapper ();
			TMSConnector.CreateDriverContext ();
			TMSConnector.CurrentDriver = new Driver { Id = 1, UserName = "jsmith", Password = "haul2024" };
			// Earlier tests leave these static selections set, so they are cleared before the new
			// load is selected.
			TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedSubloadDropoff = null;
			var service = new CrownWebService (context);
			// signOn is what issues the driver's Token that is stored on the next line; the fetch
			// at 33 then uses that token.
			Assert.True (service.signOn ());
			new SharedPreferenceHelper (context).Add ("LoginToken", TMSConnector.CurrentDriver.Token);
			TMSConnector.getLoadsSync (context);
			// Single throws if the seeded load is missing from the fetched list or appears twice.
			TMSConnector.SelectedLoad = TMSConnector.DriverLoads.Single (l => l.LoadID == load.ToString ());
			// Builds the pick-up, drop-off and claimed lists from SelectedLoad, so it has to come
			// after the assignment above.
			TMSConnector.setSelectedLoad ();
			return service;
		}

		/// <summary>
		/// Latin1 maps every byte to one char, so PDF bytes convert without loss and their plain
		/// ASCII text can be searched.
		/// </summary>
		static string Text (byte [] pdf) => Encoding.Latin1.GetString (pdf);

		static byte [] Jpeg ()
		{
			// A 60×20 bitmap encoded at quality 90 gives real, decodable JPEG bytes for the
			// pictures and signatures below.
			using var bitmap = new SKBitmap (60, 20);
			bitmap.Erase (SKColors.Navy);
			return bitmap.Encode (SKEncodedImageFormat.Jpeg, 90).ToArray ();
		}

		[Fact]
		public async Task DocumentsPicturesAndMailsOfTheSelectedLoad ()
		{
			var service = SignOn (7002);
			// Asks for the report of load 7001 while 7002 is selected; the result is base64 text.
			Assert.Contains ("Bill of Lading", Text (Convert.FromBase64String (await service.GetBOLReportAsync ("7001"))));
			string manifest = Text (Convert.FromBase64String (service.GetManifest ()));
			Assert.Contains ("Driver Manifest", manifest);
			Assert.Contains ("Load CR-7002", manifest);
			// The byte-array form must give exactly the same document as the base64 form.
			Assert.Equal (manifest, Text (service.GetManifestInByteArray ()));
			// The total is formatted as currency in the current culture, so the expected value is
			// formatted the same way.
			Assert.Equal (2450m.ToString ("C"), TMSConnector.CurrentManifestTotal);

			// Signing on again switches to a new data folder, so the store read at 71 holds only
			// what this second session saved.
			service = SignOn (7001);
			TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad.Single (v => v.ID == "90012");
			TMSConnector.Pictures = new List<VehicleDamageImageInformation> { new VehicleDamageImageInformation { Image = Jpeg (), Note = "scratch on hood", Name = "hood" } };
			Assert.True (await service.SendVehicleDamageImagesToServer ());
			// With the network flag off the send returns false. The flag is restored at once so
			// later calls and tests are not left offline.
			global::Android.Device.NetworkConnected = false;
			Assert.False (await service.SendVehicleDamageImagesToServer ());
			global::Android.Device.NetworkConnected = true;
			service.EmailPickupDocuments ("a@evmetor.example");
			service.EmailPickupDocuments ("b@evmetor.example", true);
			service.EmailDropOffDocuments ("c@evmetor.example");
			service.EmailDropOffDocuments ("d@evmetor.example", true);

			var s = PortalStore.Load ();
			// The stored picture keeps the vehicle id as a number, 90012, not the string used on
			// the Vehicle.
			Assert.Equal ((90012, "scratch on hood", "hood"), s.Pictures.Select (p => (p.VehicleId, p.Note, p.Name)).Single ());
			// The outbox keeps the mails in the order they were sent: a, b, c, d.
			Assert.Equal (new [] { "a", "b", "c", "d" }, s.Outbox.Select (m => m.To.Single ().Split ('@') [0]));
			Assert.Equal ("Pick-up documents for load CR-7001", s.Outbox [0].Subject);
			Assert.All (s.Outbox, m => Assert.Contains ("bol-7001.pdf", m.Documents));
			// Only the saving forms keep the address: for the origins on pick-up, the destinations on drop-off.
			Assert.Equal (new [] { "b Pickup PORT-BAL", "b Pickup RAIL-PHL", "d Delivery DLR-100", "d Delivery DLR-200" },
				s.LocationEmails.Where (e => e.Email.EndsWith ("@evmetor.example")).Select (e => e.Email [0] + " " + e.WorkFlow + " " + e.Code).OrderBy (x => x));
		}

		[Fact]
		public void EpodDocumentsAndSignaturesWithRemarks ()
		{
			var service = SignOn (7001);
			var cache = TMSConnector.SelectedLoad.LoadCache;
			TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedLoad.SubloadsPickup.Single ();
			Assert.Contains ("Pick-up", Text (service.CreatePickUpPDFInByteArray (Workflow.Pickup)));
			int id = cache.PickUpPDFID;
			cache.OtherSignature = Jpeg ();
			cache.OtherSignee = "Bob Customer";
			string url = service.CreatePickUpPDFToURL (Workflow.Pickup);
			Assert.True (File.Exists (new Uri (url).LocalPath));
			cache.DriverSignature = Jpeg ();
			cache.DriverSignee = "John Smith";
			cache.DriverRemark = "two keys";
			Assert.Contains ("Remark: two keys", File.ReadAllText (new Uri (service.CreatePickUpPDFToURLWithRemark (Workflow.Pickup)).LocalPath, Encoding.Latin1));
			Assert.Equal (id, cache.PickUpPDFID);
			// Sending clears the cached driver signature. It also drops the now-signed vehicle
			// from the pick-up subloads, so none are left.
			Assert.True (service.SendPickupSignatureWithRemark (false));
			Assert.Null (TMSConnector.SelectedLoad.LoadCache.DriverSignature);
			Assert.Empty (TMSConnector.SelectedLoad.SubloadsPickup);

			TMSConnector.SelectedSubloadDropoff = TMSConnector.SelectedLoad.SubloadsDropoff.Single ();
			TMSConnector.SelectedLoad.LoadCache.DriverSignature = Jpeg ();
			TMSConnector.SelectedLoad.LoadCache.DriverSignee = "John Smith";
			TMSConnector.SelectedLoad.LoadCache.OtherRemark = "after hours";
			Assert.True (service.SendDropoffSignatureWithRemark (true));

			var s = PortalStore.Load ();
			Assert.True (s.Vehicles.Single (v => v.Id == 90014).HasPickupSignature);
			Assert.True (s.Vehicles.Single (v => v.Id == 90017).HasDropoffSignature);
			// Only the two sends make EPODs; building PDFs adds none.
			Assert.Equal (2, s.EPODs.Count);
			var pickup = s.EPODs [0];
			Assert.Equal ((id, "Pickup", "Bob Customer", "John Smith", "two keys"), (pickup.Id, pickup.WorkFlow, pickup.OtherSignee, pickup.DriverSignee, pickup.DriverRemark));
			Assert.Equal (new [] { 90014 }, pickup.VehicleIds);
			var dropoff = s.EPODs [1];
			// The drop-off EPOD records DLR-200, the destination of the selected drop-off subload.
			Assert.Equal (("Dropoff", "DLR-200", "STIB8E8STI", "John Smith", "after hours"), (dropoff.WorkFlow, dropoff.DestinationCode, dropoff.OtherSignee, dropoff.DriverSignee, dropoff.OtherRemark));
			Assert.Equal (new [] { 90017 }, dropoff.VehicleIds);
		}

		[Fact]
		public async Task LoadsAreParsedFromTheServerRows ()
		{
			var service = SignOn (7001);
			var s = PortalStore.Load ();
			// These two vehicles test VIN cleaning: one VIN holds a '?' and the other has 19
			// characters.
			s.Vehicles.Add (new VehicleRec { Id = 90023, LoadId = 7002, Vin = "1HG?8263", Status = "B", OriginCode = "PORT-NWK", DestinationCode = "DLR-300" });
			s.Vehicles.Add (new VehicleRec { Id = 90024, LoadId = 7002, Vin = "1HGCM82633A004352XY", Status = "B", OriginCode = "PORT-NWK", DestinationCode = "DLR-300" });
			PortalStore.Save (s);
			// The sync and async fetches must parse the same rows into the same loads.
			foreach (var loads in new [] { service.getLoadsFromServerSync (), await service.getLoadsFromServer () }) {
				Assert.Equal (new [] { "7001", "7002" }, loads.Select (l => l.LoadID));
				Assert.Equal (new [] { 8, 4 }, loads.Select (l => l.VINCount));
				Assert.All (loads, l => Assert.All (l.VehiclesOnLoad, v => Assert.Equal (l.LoadID, v.LoadID)));
				var vins = loads.SelectMany (l => l.VehiclesOnLoad).ToDictionary (v => v.ID, v => v.VIN);
				Assert.Equal ("**********JT2AE92", vins ["90015"]);
				Assert.Equal (new string ('?', 17), vins ["90017"]);
				Assert.Equal (new string ('?', 17), vins ["90023"]);
				Assert.Equal ("1HGCM82633A004352XY", vins ["90024"]);
				Assert.Equal (new [] { "PORT-BAL DLR-100", "RAIL-PHL DLR-100", "PORT-BAL DLR-200" }, loads [0].Instructions.Select (i => i.OriginId + " " + i.DestinationId));
				Assert.Equal ("Pick up from row N; photo each vehicle at the gate.", loads [1].Instructions.Single ().ShippingInstruction);
				// Filling OtherEmails is a side effect of the fetch.
				Assert.Equal ("boss@evmetor.example", TMSConnector.OtherEmails ["Boss Email"]);
				}
			// a fetch the service refuses is no empty list
			new SharedPreferenceHelper (new ContextWrapper ()).Add ("LoginToken", "not-issued");
			// When the stored token is refused, the fetch must throw instead of returning an empty
			// list.
			Assert.ThrowsAny<Exception> (() => new CrownWebService (new ContextWrapper ()).getLoadsFromServerSync ());
		}

		/// <summary>
		/// Status 'D' always counts as pick-up signed. A drop-off signature needs both signed and
		/// 'D', so V(9,'D',…,true) has both and is left out of every drop-off group.
		/// </summary>
		static Vehicle V (int id, char status, string origin, string destination, bool signed = false) =>
			new Vehicle { ID = id.ToString (), LoadID = "1", VIN = "VIN" + id, Status = status, Origin = origin, Destination = destination,
				HasPickupSignature = signed || status == 'D', HasDropoffSignature = signed && status == 'D' };

		static Load L (string id, params Vehicle [] vehicles) => new Load { LoadID = id, OriginEmail = "o@x.example", VehiclesOnLoad = vehicles.ToList () };

		static string Ids (IEnumerable<Vehicle> vehicles) => string.Join (",", vehicles.Select (v => v.ID));

		/// <summary>
		/// Each group is written as "Origin&gt;Destination:ids", for example "A&gt;X:2,3".
		/// </summary>
		static string [] Groups (List<Subload> subloads) => subloads.Select (g => g.Origin + ">" + g.Destination + ":" + Ids (g.VehiclesOnSubload)).ToArray ();

		/// <summary>
		/// Ids passed in get a pick-up signature. Fresh(2,3) turns U vehicles 2 and 3 from pick-up
		/// candidates into drop-off ones.
		/// </summary>
		static Load Fresh (params int [] pickupSigned) => L ("1", V (1, 'B', "A", "X"), V (2, 'U', "A", "X", pickupSigned.Contains (2)), V (3, 'U', "A", "Y", pickupSigned.Contains (3)),
			V (4, 'U', "B", "X"), V (5, 'U', "A", "X", true), V (6, 'D', "A", "X"), V (7, 'D', "A", "Y"), V (8, 'D', "A", "X"), V (9, 'D', "B", "X", true),
			V (10, 'C', "A", "X"), V (11, 'C', "B", "Z"));

		[Fact]
		public void SubloadsAreGroupedAndCachedSignaturesSurviveARefresh ()
		{
			TMSConnector.CurrentDriver = new Driver { Email = "me@x.example" };
			TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedSubloadDropoff = null;
			TMSConnector.SelectedLoad = Fresh ();
			TMSConnector.setSelectedLoad ();
			// Vehicle 1 is the only one with status 'B'. Vehicle 5, status U with its pick-up
			// signed, is the only one at 168.
			Assert.Equal ("1", Ids (TMSConnector.SelectedLoadPickup));
			Assert.Equal ("5", Ids (TMSConnector.SelectedLoadDropoff));
			// Pick-up by origin only; drop-off by origin and destination; signed vehicles left out.
			Assert.Equal (new [] { "A>X:2,3", "B>X:4" }, Groups (TMSConnector.SelectedLoad.SubloadsPickup));
			Assert.Equal (new [] { "A>X:6,8", "A>Y:7" }, Groups (TMSConnector.SelectedLoad.SubloadsDropoff));
			// every claimed vehicle in the one claimed group, whatever its route
			Assert.Equal ("10,11", Ids (TMSConnector.SubloadClaimed.VehiclesOnSubload));

			// These cached values are set on the old Load and subload to check that refreshLoads
			// carries them over to the new objects.
			var signature = new byte [] { 1, 2, 3 };
			TMSConnector.SelectedLoad.LoadCache.DriverSignature = signature;
			TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedLoad.SubloadsPickup [0];
			TMSConnector.SelectedSubloadPickup.LoadCache.PickUpSignatures = 2;
			TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad [6];
			var fresh = Fresh (2, 3);
			// The unrelated load "2" comes first, so refreshLoads has to find the selected load by
			// its LoadID, not by its position.
			TMSConnector.DriverLoads = new List<Load> { L ("2"), fresh };
			TMSConnector.refreshLoads ();
			Assert.Same (fresh, TMSConnector.SelectedLoad);
			Assert.Same (signature, TMSConnector.SelectedLoad.LoadCache.DriverSignature);
			Assert.Equal (2, TMSConnector.SelectedSubloadPickup.LoadCache.PickUpSignatures);
			// SelectedVehicle is pointed at the vehicle with the same index in the new load.
			Assert.Same (fresh.VehiclesOnLoad [6], TMSConnector.SelectedVehicle);
			Assert.Equal (new [] { "B>X:4" }, Groups (TMSConnector.SelectedLoad.SubloadsPickup));
			Assert.Equal ("2,3,5", Ids (TMSConnector.SelectedLoadDropoff));
			// The claimed group is rebuilt from the new load's vehicles: index 9 is vehicle 10.
			Assert.Same (fresh.VehiclesOnLoad [9], TMSConnector.SubloadClaimed.VehiclesOnSubload [0]);
			Assert.Equal ("10,11", Ids (TMSConnector.SubloadClaimed.VehiclesOnSubload));

			// When the selected load is no longer in DriverLoads, the refresh leaves SelectedLoad
			// with no vehicles.
			TMSConnector.DriverLoads = new List<Load> { L ("2") };
			TMSConnector.refreshLoads ();
			Assert.Empty (TMSConnector.SelectedLoad.VehiclesOnLoad);
		}
	}
}
