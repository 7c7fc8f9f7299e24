// Stands in for the DriverPortal web service's database: the records it keeps, seeded from
// portal-seed.json (embedded) and kept in a JSON state file (EVMETOR_PORTAL_STATE, default
// portal-state.json in the data folder), with a documents folder beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Evmetor.Android.androidServer
{
	/// <summary>
	/// The record classes are plain JSON-serializable properties, gathered in PortalState, whose
	/// LastId counter hands out ids and whose Location lookup falls back to a placeholder named by
	/// the code. PortalStore loads the state from the state file, or else from the embedded seed,
	/// which it saves at once. It writes the state back through a temporary file that then replaces
	/// the old one, and keeps named documents in a folder created beside it. Load and Save expect
	/// the caller to hold Gate.
	/// </summary>
	internal class DriverRec { public int Id { get; set; } public string UserName { get; set; } public string Password { get; set; } public string FirstName { get; set; } public string LastName { get; set; } public string Email { get; set; } }

	internal class LoadRec
	{
		public int Id { get; set; }
		public string Number { get; set; }
		public int DriverId { get; set; }
		public int TruckId { get; set; }
		public int MobileId { get; set; }
		public bool RequiresESignature { get; set; }
		public bool ManifestSigned { get; set; }
		public DateTime? ManifestSignatureDate { get; set; }
		public string ManifestSignature { get; set; }
		public decimal ManifestTotal { get; set; }
	}

	internal class VehicleRec
	{
		public int Id { get; set; }
		public int LoadId { get; set; }
		public string Vin { get; set; }
		public string Status { get; set; }
		public string Year { get; set; }
		public string Make { get; set; }
		public string Model { get; set; }
		public string Weight { get; set; }
		public string Bay { get; set; }
		public string OriginCode { get; set; }
		public string DestinationCode { get; set; }
		public bool HasPickupSignature { get; set; }
		public bool HasDamagePickupSignature { get; set; }
		public bool HasDropoffSignature { get; set; }
		public bool HasDamageDropoffSignature { get; set; }
		public bool RequiresPickUpSignature { get; set; }
		public bool RequiresDropOffSignature { get; set; }
		public string DriverCanceledStatus { get; set; }
		public int MobileRemovalFlag { get; set; }
		public bool STIEligible { get; set; }
	}

	internal class LocationRec { public string Code { get; set; } public string Type { get; set; } public string Name { get; set; } }
	internal class LocationEmailRec { public string Type { get; set; } public string Code { get; set; } public string Email { get; set; } public string WorkFlow { get; set; } public bool IsPrimaryEmail { get; set; } }
	internal class NamedEmail { public string Name { get; set; } public string Address { get; set; } }
	internal class BolRec { public int LoadId { get; set; } public string OriginCode { get; set; } public string DestinationCode { get; set; } public string ShippingInstruction { get; set; } public string DeliveryInstruction { get; set; } }

	internal class MailRec
	{
		public int Id { get; set; }
		public int DriverId { get; set; }
		public int LoadId { get; set; }
		public List<string> To { get; set; } = new List<string>();
		public string Subject { get; set; }
		public List<string> Documents { get; set; } = new List<string>();
		public DateTime Sent { get; set; }
	}

	// An ePOD (pick-up or drop-off proof of delivery) document and what was signed on it.
	internal class EpodRec
	{
		public int Id { get; set; }
		public int LoadId { get; set; }
		public string WorkFlow { get; set; }
		public string OriginType { get; set; }
		public string OriginCode { get; set; }
		public string DestinationType { get; set; }
		public string DestinationCode { get; set; }
		public List<int> VehicleIds { get; set; } = new List<int>();
		public string OtherSignee { get; set; }
		public string OtherSignature { get; set; }
		public string DriverSignee { get; set; }
		public string DriverSignature { get; set; }
		public string DriverRemark { get; set; }
		public string OtherRemark { get; set; }
		public DateTime Created { get; set; }
		public string Document { get; set; }
	}

	internal class PictureRec { public int VehicleId { get; set; } public string Name { get; set; } public string Note { get; set; } public string File { get; set; } public DateTime Saved { get; set; } }

	internal class DriverLocationRec
	{
		public int DriverId { get; set; }
		public string Type { get; set; }
		public decimal Latitude { get; set; }
		public decimal Longitude { get; set; }
		public decimal Altitude { get; set; }
		public decimal Course { get; set; }
		public decimal Speed { get; set; }
		public DateTime LocationTime { get; set; }
		public int[] LoadIds { get; set; }
		public int TruckId { get; set; }
	}

	internal class PortalState
	{
		public List<DriverRec> Drivers { get; set; } = new List<DriverRec>();
		public List<LoadRec> Loads { get; set; } = new List<LoadRec>();
		public List<VehicleRec> Vehicles { get; set; } = new List<VehicleRec>();
		public List<LocationRec> Locations { get; set; } = new List<LocationRec>();
		public List<LocationEmailRec> LocationEmails { get; set; } = new List<LocationEmailRec>();
		public List<NamedEmail> OtherEmails { get; set; } = new List<NamedEmail>();
		public List<BolRec> BolInstructions { get; set; } = new List<BolRec>();
		public List<ClaimSelections> InspectionLocationTypes { get; set; } = new List<ClaimSelections>();
		public List<ClaimSelections> DamageAreas { get; set; } = new List<ClaimSelections>();
		public List<ClaimSelections> DamageTypes { get; set; } = new List<ClaimSelections>();
		public List<ClaimSelections> DamageSeverities { get; set; } = new List<ClaimSelections>();
		public List<ClaimInfo> Claims { get; set; } = new List<ClaimInfo>();
		public List<string> Agreements { get; set; } = new List<string>();
		// token -> driver id
		public Dictionary<string, int> Tokens { get; set; } = new Dictionary<string, int>();
		public List<MailRec> Outbox { get; set; } = new List<MailRec>();
		public List<EpodRec> EPODs { get; set; } = new List<EpodRec>();
		public List<PictureRec> Pictures { get; set; } = new List<PictureRec>();
		public List<DriverLocationRec> DriverLocations { get; set; } = new List<DriverLocationRec>();
		public int LastId { get; set; }

		public int NextId() => ++LastId;
		public LocationRec Location(string code) => Locations.FirstOrDefault(l => l.Code == code) ?? new LocationRec { Code = code, Type = "", Name = code };
		public DriverRec Driver(int id) => Drivers.First(d => d.Id == id);
		public IEnumerable<VehicleRec> VehiclesOf(int loadId) => Vehicles.Where(v => v.LoadId == loadId).OrderBy(v => v.Id);
	}

	internal static class PortalStore
	{
		internal static readonly object Gate = new object();
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { WriteIndented = true, PropertyNameCaseInsensitive = true };

		internal static string StatePath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("EVMETOR_PORTAL_STATE");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "portal-state.json");
				return Path.GetFullPath(p);
			}
		}

		internal static string DocumentsFolder
		{
			get
			{
				var d = Path.Combine(Path.GetDirectoryName(StatePath), "portal-documents");
				Directory.CreateDirectory(d);
				return d;
			}
		}

		// Callers hold Gate.
		internal static PortalState Load()
		{
			var path = StatePath;
			if (File.Exists(path))
				return JsonSerializer.Deserialize<PortalState>(File.ReadAllText(path), Options);
			using (var s = typeof(PortalStore).Assembly.GetManifestResourceStream("DriverPortal/portal-seed.json"))
			{
				var state = JsonSerializer.Deserialize<PortalState>(s, Options);
				Save(state);
				return state;
			}
		}

		internal static void Save(PortalState state)
		{
			var path = StatePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(state, Options));
			File.Move(path + ".tmp", path, true);
		}

		// Writes a file into the documents folder and returns its name there.
		internal static string WriteDocument(string name, byte[] data)
		{
			File.WriteAllBytes(Path.Combine(DocumentsFolder, name), data);
			return name;
		}

		internal static byte[] ReadDocument(string name) =>
			name == null || !File.Exists(Path.Combine(DocumentsFolder, name)) ? null : File.ReadAllBytes(Path.Combine(DocumentsFolder, name));

		internal static string Uri(string name) => new Uri(Path.Combine(DocumentsFolder, name)).AbsoluteUri;

		// Stores an uploaded image under a name with the extension its bytes show.
		internal static string WriteImage(string stem, byte[] data)
		{
			if (data == null || data.Length == 0)
				return null;
			var ext = data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8 ? ".jpg" : data.Length > 3 && data[0] == 0x89 && data[1] == 'P' ? ".png" : ".bin";
			return WriteDocument(stem + ext, data);
		}
	}
}
