// Stands in for Evmetor.Android.androidServer, the app's SOAP client of the DriverPortal web
// service, and for the service itself: it runs in process on the records of PortalStore. Calls
// with a token it did not issue throw, as the service's faults would (VerifyToken answers false), and
// every call throws a WebException while the device has no connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace Evmetor.Android.androidServer
{
	/// <summary>
	/// Serves each portal call in process on the state that PortalStore loads and saves. Every call
	/// but Login goes through Call, which counts the call on Device, throws a WebException while
	/// the device is offline, then takes PortalStore.Gate, maps the token to a driver, runs the
	/// handler and saves the state; an unknown token throws UnauthorizedAccessException, which
	/// VerifyToken turns into false. Login matches the user name case-insensitively and the
	/// password exactly, then issues a new GUID token. Calls that name a load or vehicle reject one
	/// not on the driver's loads. ePOD calls find or create an EpodRec and write its PDF, and
	/// e-mail calls add a message to the Outbox.
	/// </summary>
	public class EPODHeader { public string Name { get; set; } }
	public class AuthorizeRequest { public string token { get; set; } }
	public class LoginRequest { public string username { get; set; } public string password { get; set; } }
	public enum LoginStatus { Success, InvalidCredentials }
	public class LoginResponse { public LoginStatus status { get; set; } public string authToken { get; set; } }
	public enum Workflow { Pickup, Dropoff }

	public class LocationInformation
	{
		public decimal Altitude { get; set; }
		public decimal Course { get; set; }
		public decimal Latitude { get; set; }
		public decimal Longitude { get; set; }
		public decimal Speed { get; set; }
		public DateTime LocationTime { get; set; }
		public int[] loadIDs { get; set; }
		public int TruckId { get; set; }
	}

	public class VINStatusInfo { public string mobileId { get; set; } public string driverId { get; set; } public string vehicleId { get; set; } public string loadId { get; set; } }

	public class LocationEmail
	{
		public string Email { get; set; }
		public string Type { get; set; }
		public string Code { get; set; }
		public Workflow WorkFlow { get; set; }
		public bool IsPrimaryEmail { get; set; }
		public bool IsNewEmail { get; set; }
	}

	public class ClaimInfo
	{
		public string VehicleId { get; set; }
		public string DamageArea { get; set; }
		public string DamageSeverity { get; set; }
		public string DamageType { get; set; }
		public string InspectionLocation { get; set; }
	}

	public class ClaimSelections { public string code { get; set; } public string definition { get; set; } }

	public class ManifestSignatureInformation
	{
		public int DriverID { get; set; }
		public int LoadID { get; set; }
		public byte[] Signature { get; set; }
		public DateTime SignatureDate { get; set; }
	}

	public class PickUpPDFURLResult { public int PDFID { get; set; } public string URL { get; set; } }
	public class PickUpPDFResult { public int OutPutID { get; set; } public byte[] PDFBytes { get; set; } }

	public class DriverPortal : IDisposable
	{
		public EPODHeader EPODHeaderValue { get; set; }

		public void Dispose() { }

		// Runs f on the stored state for the token's driver, under the store's lock, and saves.
		static T Call<T>(AuthorizeRequest request, Func<PortalState, DriverRec, T> f)
		{
			global::Android.Device.ServiceCall(1);
			try
			{
				Reach();
				return Serve(request, f);
			}
			finally
			{
				global::Android.Device.ServiceCall(-1);
			}
		}

		// A device without a connection cannot reach the service.
		static void Reach()
		{
			if (!global::Android.Device.NetworkConnected)
				throw new WebException("The remote name could not be resolved.", WebExceptionStatus.NameResolutionFailure);
		}

		static T Serve<T>(AuthorizeRequest request, Func<PortalState, DriverRec, T> f)
		{
			lock (PortalStore.Gate)
			{
				var s = PortalStore.Load();
				if (request?.token == null || !s.Tokens.TryGetValue(request.token, out int driverId))
					throw new UnauthorizedAccessException("The token is not valid.");
				var result = f(s, s.Driver(driverId));
				PortalStore.Save(s);
				return result;
			}
		}

		static LoadRec Load(PortalState s, DriverRec d, int id) =>
			s.Loads.FirstOrDefault(l => l.Id == id && l.DriverId == d.Id) ?? throw new ArgumentException($"Load {id} is not assigned to this driver.");

		static VehicleRec Vehicle(PortalState s, DriverRec d, string id)
		{
			var v = s.Vehicles.FirstOrDefault(x => x.Id.ToString() == id?.Trim());
			if (v == null || !s.Loads.Any(l => l.Id == v.LoadId && l.DriverId == d.Id))
				throw new ArgumentException($"Vehicle {id} is not on this driver's loads.");
			return v;
		}

		public LoginResponse Login(LoginRequest request)
		{
			Reach();
			lock (PortalStore.Gate)
			{
				var s = PortalStore.Load();
				var d = s.Drivers.FirstOrDefault(x => string.Equals(x.UserName, request.username, StringComparison.OrdinalIgnoreCase) && x.Password == request.password);
				if (d == null)
					return new LoginResponse { status = LoginStatus.InvalidCredentials };
				var token = Guid.NewGuid().ToString();
				s.Tokens[token] = d.Id;
				PortalStore.Save(s);
				return new LoginResponse { status = LoginStatus.Success, authToken = token };
			}
		}

		// A token the service did not issue, or no longer knows, is refused.
		public bool VerifyToken(AuthorizeRequest request)
		{
			try
			{
				return Call(request, (s, d) => true);
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		static DataTable Table(DataSet set, string name, params (string Name, Type Type)[] columns)
		{
			var t = set.Tables.Add(name);
			foreach (var c in columns)
				t.Columns.Add(c.Name, c.Type);
			return t;
		}

		static object Db(object o) => o ?? DBNull.Value;

		public DataSet GetLoads(AuthorizeRequest request) => Call(request, (s, d) =>
		{
			var set = new DataSet("Loads");
			Type str = typeof(string), b = typeof(bool), i = typeof(int);
			var vt = Table(set, "Vehicles", ("LoadID", i), ("LoadNumber", str), ("LoadStatus", str), ("DriverID", i), ("MobileID", i), ("TruckID", i),
				("ManifestSigned", b), ("RequiresESignature", b), ("OriginEmail", str), ("DestinationEmail", str),
				("VehicleID", i), ("VIN", str), ("VehicleStatus", str), ("Make", str), ("Model", str), ("Year", str), ("Weight", str), ("YardBayLocationNumber", str),
				("Origin", str), ("OriginCode", str), ("OriginType", str), ("Destination", str), ("DestinationCode", str), ("DestinationType", str),
				("DriverCanceledStatus", str), ("HasPickupSignature", b), ("HasDamagePickupSignature", b), ("HasDropoffSignature", b), ("HasDamageDropoffSignature", b),
				("RequiresPickUpSignature", b), ("RequiresDropOffSignature", b), ("HasClaim", b), ("ClaimStatus", str), ("MobileRemovalFlag", i), ("STIEligible", b));
			var loads = s.Loads.Where(l => l.DriverId == d.Id).OrderBy(l => l.Id).ToList();
			foreach (var l in loads)
			{
				var vs = s.VehiclesOf(l.Id).ToList();
				if (vs.Count == 0)
					continue;
				string status = vs.All(v => v.Status == "D") ? "D" : vs.All(v => v.Status == "B") ? "B" : "U";
				string originEmail = PrimaryEmail(s, vs[0].OriginCode, "Pickup"), destinationEmail = PrimaryEmail(s, vs[0].DestinationCode, "Delivery");
				foreach (var v in vs)
				{
					var o = s.Location(v.OriginCode);
					var de = s.Location(v.DestinationCode);
					bool claim = s.Claims.Any(c => c.VehicleId == v.Id.ToString());
					vt.Rows.Add(l.Id, l.Number, status, l.DriverId, l.MobileId, l.TruckId, l.ManifestSigned, l.RequiresESignature, originEmail, destinationEmail,
						v.Id, v.Vin, v.Status, v.Make, v.Model, v.Year, v.Weight, v.Bay, o.Name, o.Code, o.Type, de.Name, de.Code, de.Type,
						Db(v.DriverCanceledStatus), v.HasPickupSignature, v.HasDamagePickupSignature, v.HasDropoffSignature, v.HasDamageDropoffSignature,
						v.RequiresPickUpSignature, v.RequiresDropOffSignature, claim, claim ? "O" : (object)DBNull.Value, v.MobileRemovalFlag, v.STIEligible);
				}
			}
			Table(set, "Driver", ("DriverID", i), ("FirstName", str), ("LastName", str), ("FullName", str), ("Email", str))
				.Rows.Add(d.Id, d.FirstName, d.LastName, d.FirstName + " " + d.LastName, d.Email);
			var other = Table(set, "OtherEmails", ("Name", str), ("Address", str));
			foreach (var e in s.OtherEmails)
				other.Rows.Add(e.Name, e.Address);
			var bol = Table(set, "BOLInstructions", ("LoadID", i), ("OriginCode", str), ("DestinationCode", str), ("ShippingInstruction", str), ("DeliveryInstruction", str));
			foreach (var x in s.BolInstructions.Where(x => loads.Any(l => l.Id == x.LoadId)))
				bol.Rows.Add(x.LoadId, x.OriginCode, x.DestinationCode, x.ShippingInstruction, x.DeliveryInstruction);
			return set;
		});

		static string PrimaryEmail(PortalState s, string code, string workFlow) =>
			s.LocationEmails.Where(e => e.Code == code && e.WorkFlow == workFlow).OrderByDescending(e => e.IsPrimaryEmail).Select(e => e.Email).FirstOrDefault() ?? "";

		public DataSet GetLocationEmailList(AuthorizeRequest request, int loadID) => Call(request, (s, d) =>
		{
			Load(s, d, loadID);
			var codes = s.VehiclesOf(loadID).SelectMany(v => new[] { v.OriginCode, v.DestinationCode }).ToHashSet();
			var set = new DataSet("LocationEmails");
			var t = Table(set, "LocationEmails", ("Type", typeof(string)), ("Code", typeof(string)), ("Email", typeof(string)), ("WorkFlow", typeof(string)), ("IsPrimaryEmail", typeof(bool)));
			foreach (var e in s.LocationEmails.Where(e => codes.Contains(e.Code)))
				t.Rows.Add(e.Type, e.Code, e.Email, e.WorkFlow, e.IsPrimaryEmail);
			return set;
		});

		public bool SaveDriverLocation(AuthorizeRequest request, LocationInformation info, string locationType) => Call(request, (s, d) =>
		{
			s.DriverLocations.Add(new DriverLocationRec
			{
				DriverId = d.Id, Type = locationType, Latitude = info.Latitude, Longitude = info.Longitude, Altitude = info.Altitude,
				Course = info.Course, Speed = info.Speed, LocationTime = info.LocationTime, LoadIds = info.loadIDs ?? new int[0], TruckId = info.TruckId
			});
			return true;
		});

		static bool SetStatus(AuthorizeRequest request, VINStatusInfo[] infos, string status) => Call(request, (s, d) =>
		{
			foreach (var info in infos)
			{
				var v = Vehicle(s, d, info.vehicleId);
				if (info.loadId != null && info.loadId != v.LoadId.ToString())
					throw new ArgumentException($"Vehicle {v.Id} is not on load {info.loadId}.");
				v.Status = status;
			}
			return infos.Length > 0;
		});

		public bool UpdateVINStatusToU(AuthorizeRequest request, VINStatusInfo[] infos) => SetStatus(request, infos, "U");

		public bool UpdateVINStatusToD(AuthorizeRequest request, VINStatusInfo[] infos) => SetStatus(request, infos, "D");

		public bool UpdateVIN(AuthorizeRequest request, string vehicleID, string VIN) => Call(request, (s, d) =>
		{
			Vehicle(s, d, vehicleID).Vin = VIN;
			return true;
		});

		public bool SaveVehicleUnitNumber(AuthorizeRequest request, int vehicleID, string unitNumber) => Call(request, (s, d) =>
		{
			Vehicle(s, d, vehicleID.ToString()).Bay = unitNumber;
			return true;
		});

		public string[] GetAgreements(AuthorizeRequest request) => Call(request, (s, d) => s.Agreements.ToArray());
		public ClaimSelections[] GetDamageAreaCodes(AuthorizeRequest request) => Call(request, (s, d) => s.DamageAreas.ToArray());
		public ClaimSelections[] GetDamageTypeCodes(AuthorizeRequest request) => Call(request, (s, d) => s.DamageTypes.ToArray());
		public ClaimSelections[] GetDamageSeverityCodes(AuthorizeRequest request) => Call(request, (s, d) => s.DamageSeverities.ToArray());
		public ClaimSelections[] GetInspectionLocationTypeCodes(AuthorizeRequest request) => Call(request, (s, d) => s.InspectionLocationTypes.ToArray());

		public ClaimInfo[] GetClaimsForVehicle(AuthorizeRequest request, string vehicleId) => Call(request, (s, d) =>
		{
			var v = Vehicle(s, d, vehicleId);
			return s.Claims.Where(c => c.VehicleId == v.Id.ToString()).ToArray();
		});

		public bool AddClaimToVehicle(AuthorizeRequest request, ClaimInfo claim, bool submit) => Call(request, (s, d) =>
		{
			var v = Vehicle(s, d, claim.VehicleId);
			s.Claims.Add(new ClaimInfo { VehicleId = v.Id.ToString(), DamageArea = claim.DamageArea, DamageType = claim.DamageType, DamageSeverity = claim.DamageSeverity, InspectionLocation = claim.InspectionLocation });
			return true;
		});

		public byte[] GetDriverManifest(AuthorizeRequest request, int loadId) => Call(request, (s, d) => PortalDocuments.Manifest(s, Load(s, d, loadId)));

		public string GetDriverManifestURL(AuthorizeRequest request, int loadId) => Call(request, (s, d) =>
			PortalStore.Uri(PortalStore.WriteDocument($"manifest-{loadId}.pdf", PortalDocuments.Manifest(s, Load(s, d, loadId)))));

		public decimal GetManifestTotal(AuthorizeRequest request, int loadId) => Call(request, (s, d) => Load(s, d, loadId).ManifestTotal);

		public bool SaveManifestSignature(AuthorizeRequest request, ManifestSignatureInformation info) => Call(request, (s, d) =>
		{
			var load = Load(s, d, info.LoadID);
			load.ManifestSignature = PortalStore.WriteImage($"manifest-{load.Id}-signature", info.Signature);
			load.ManifestSignatureDate = info.SignatureDate;
			load.ManifestSigned = true;
			return true;
		});

		public byte[] GetBillOfLading(AuthorizeRequest request, int loadId) => Call(request, (s, d) => PortalDocuments.BillOfLading(s, Load(s, d, loadId)));

		public string GetBillOfLadingURL(AuthorizeRequest request, int loadId) => Call(request, (s, d) =>
			PortalStore.Uri(PortalStore.WriteDocument($"bol-{loadId}.pdf", PortalDocuments.BillOfLading(s, Load(s, d, loadId)))));

		// ePOD documents. A pick-up is sent with destination code "0". The vehicles are those of the
		// load at the location that have passed the stage, the ones still unsigned when there are any.
		static List<int> Candidates(PortalState s, int loadId, bool pickup, string originCode, string destinationCode)
		{
			var c = s.VehiclesOf(loadId).Where(v => (string.IsNullOrEmpty(originCode) || v.OriginCode == originCode)
				&& (pickup ? v.Status == "U" || v.Status == "D" : v.Status == "D" && (string.IsNullOrEmpty(destinationCode) || v.DestinationCode == destinationCode))).ToList();
			var unsigned = c.Where(v => !(pickup ? v.HasPickupSignature : v.HasDropoffSignature)).ToList();
			return (unsigned.Count > 0 ? unsigned : c).Select(v => v.Id).ToList();
		}

		static EpodRec Epod(PortalState s, DriverRec d, int loadId, string destinationType, string destinationCode, string originType, string originCode, int pdfId)
		{
			Load(s, d, loadId);
			var e = pdfId == 0 ? null : s.EPODs.FirstOrDefault(x => x.Id == pdfId && x.LoadId == loadId);
			if (e == null)
			{
				bool pickup = destinationCode == "0";
				e = new EpodRec
				{
					Id = s.NextId(), LoadId = loadId, WorkFlow = pickup ? "Pickup" : "Dropoff", OriginType = originType, OriginCode = originCode,
					DestinationType = destinationType, DestinationCode = pickup ? null : destinationCode, Created = DateTime.Now,
					VehicleIds = Candidates(s, loadId, pickup, originCode, destinationCode)
				};
				s.EPODs.Add(e);
			}
			return e;
		}

		static byte[] Sign(PortalState s, EpodRec e, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee, string driverRemark, string otherRemark)
		{
			if (otherSignee != null || otherSignature != null)
			{
				e.OtherSignee = otherSignee;
				e.OtherSignature = PortalStore.WriteImage($"epod-{e.Id}-other", otherSignature);
			}
			if (driverSignee != null || driverSignature != null)
			{
				e.DriverSignee = driverSignee;
				e.DriverSignature = PortalStore.WriteImage($"epod-{e.Id}-driver", driverSignature);
			}
			e.DriverRemark = driverRemark ?? e.DriverRemark;
			e.OtherRemark = otherRemark ?? e.OtherRemark;
			return Render(s, e);
		}

		static byte[] Render(PortalState s, EpodRec e)
		{
			var pdf = PortalDocuments.Epod(s, e);
			e.Document = PortalStore.WriteDocument($"epod-{e.Id}.pdf", pdf);
			return pdf;
		}

		public PickUpPDFURLResult GetPickUpPDFInURL(AuthorizeRequest request, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee,
			int loadId, string destinationType, string destinationCode, string originType, string originCode, int pdfId) =>
			GetPickUpPDFInURLWithRemark(request, otherSignature, otherSignee, driverSignature, driverSignee, loadId, destinationType, destinationCode, originType, originCode, null, null, pdfId);

		public PickUpPDFURLResult GetPickUpPDFInURLWithRemark(AuthorizeRequest request, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee,
			int loadId, string destinationType, string destinationCode, string originType, string originCode, string driverRemark, string otherRemark, int pdfId) => Call(request, (s, d) =>
		{
			var e = Epod(s, d, loadId, destinationType, destinationCode, originType, originCode, pdfId);
			Sign(s, e, otherSignature, otherSignee, driverSignature, driverSignee, driverRemark, otherRemark);
			return new PickUpPDFURLResult { PDFID = e.Id, URL = PortalStore.Uri(e.Document) };
		});

		public PickUpPDFResult CreatePickUpPDF(AuthorizeRequest request, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee,
			int loadId, string destinationType, string destinationCode, string originType, string originCode, int pdfId) =>
			CreatePickUpPDFWithRemark(request, otherSignature, otherSignee, driverSignature, driverSignee, loadId, destinationType, destinationCode, originType, originCode, null, null, pdfId);

		public PickUpPDFResult CreatePickUpPDFWithRemark(AuthorizeRequest request, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee,
			int loadId, string destinationType, string destinationCode, string originType, string originCode, string driverRemark, string otherRemark, int pdfId) => Call(request, (s, d) =>
		{
			var e = Epod(s, d, loadId, destinationType, destinationCode, originType, originCode, pdfId);
			return new PickUpPDFResult { OutPutID = e.Id, PDFBytes = Sign(s, e, otherSignature, otherSignee, driverSignature, driverSignee, driverRemark, otherRemark) };
		});

		public bool SaveEPODSignatures2(AuthorizeRequest request, byte[] otherSignature, string otherSignee, byte[] driverSignature, string driverSignee,
			int loadId, string destinationType, string destinationCode, string originType, string originCode, string vehicleIds) => Call(request, (s, d) =>
		{
			var ids = vehicleIds.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(id => Vehicle(s, d, id)).ToList();
			if (ids.Count == 0 || ids.Any(v => v.LoadId != loadId))
				throw new ArgumentException($"The vehicles {vehicleIds} are not on load {loadId}.");
			var e = Epod(s, d, loadId, destinationType, destinationCode, originType, originCode, 0);
			e.VehicleIds = ids.Select(v => v.Id).ToList();
			Sign(s, e, otherSignature, otherSignee, driverSignature, driverSignee, null, null);
			return true;
		});

		public bool SetSignatureReceived(AuthorizeRequest request, string vehicleId, Workflow workFlow) => Call(request, (s, d) =>
		{
			var v = Vehicle(s, d, vehicleId);
			if (workFlow == Workflow.Pickup)
				v.HasPickupSignature = true;
			else
				v.HasDropoffSignature = true;
			return true;
		});

		public bool SaveVehicleDamagePictures(AuthorizeRequest request, int vehicleId, byte[] image, string note, string name) => Call(request, (s, d) =>
		{
			var v = Vehicle(s, d, vehicleId.ToString());
			if (image == null || image.Length == 0)
				throw new ArgumentException("The picture is empty.");
			s.Pictures.Add(new PictureRec { VehicleId = v.Id, Name = name, Note = note, Saved = DateTime.Now, File = PortalStore.WriteImage($"picture-{s.NextId()}", image) });
			return true;
		});

		// E-mail: the mail goes to the outbox with the documents written to the documents folder.
		static void Mail(PortalState s, DriverRec d, LoadRec load, IEnumerable<string> to, string subject, IEnumerable<string> documents)
		{
			var recipients = to.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => a.Trim()).Distinct().ToList();
			if (recipients.Count == 0)
				throw new ArgumentException("No recipient.");
			s.Outbox.Add(new MailRec { Id = s.NextId(), DriverId = d.Id, LoadId = load.Id, To = recipients, Subject = subject, Documents = documents.ToList(), Sent = DateTime.Now });
		}

		// The latest ePOD of the load at the location (origin for a pick-up, destination for a
		// drop-off; an empty code means any), made from the vehicles there when there is none.
		static EpodRec EpodAt(PortalState s, LoadRec load, bool pickup, string type, string code)
		{
			var e = s.EPODs.LastOrDefault(x => x.LoadId == load.Id && x.WorkFlow == (pickup ? "Pickup" : "Dropoff")
				&& (string.IsNullOrEmpty(code) || (pickup ? x.OriginCode : x.DestinationCode) == code));
			if (e == null)
			{
				var ids = pickup ? Candidates(s, load.Id, true, code, null) : Candidates(s, load.Id, false, null, code);
				var first = s.Vehicles.FirstOrDefault(v => ids.Count > 0 && v.Id == ids[0]);
				e = new EpodRec
				{
					Id = s.NextId(), LoadId = load.Id, WorkFlow = pickup ? "Pickup" : "Dropoff", Created = DateTime.Now, VehicleIds = ids,
					OriginCode = first?.OriginCode ?? code, OriginType = s.Location(first?.OriginCode ?? code).Type,
					DestinationCode = pickup ? null : first?.DestinationCode ?? code, DestinationType = pickup ? null : s.Location(first?.DestinationCode ?? code).Type
				};
				s.EPODs.Add(e);
			}
			Render(s, e);
			return e;
		}

		static void SaveLocationEmail(PortalState s, string type, string code, string email, bool pickup)
		{
			var workFlow = pickup ? "Pickup" : "Delivery";
			if (!string.IsNullOrEmpty(code) && !s.LocationEmails.Any(x => x.Code == code && x.WorkFlow == workFlow && string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase)))
				s.LocationEmails.Add(new LocationEmailRec { Type = type, Code = code, Email = email, WorkFlow = workFlow });
		}

		static string Stage(bool pickup) => pickup ? "Pick-up" : "Drop-off";

		static bool EmailEpod(AuthorizeRequest request, int loadId, LocationEmail[] emails, string type, string code, bool pickup) => Call(request, (s, d) =>
		{
			var load = Load(s, d, loadId);
			var e = EpodAt(s, load, pickup, type, code);
			Mail(s, d, load, emails.Select(x => x.Email), $"{Stage(pickup)} ePOD for load {load.Number} at {s.Location(code).Name}", new[] { e.Document });
			foreach (var x in emails.Where(x => x.IsNewEmail))
				SaveLocationEmail(s, type, code, x.Email.Trim(), pickup);
			return true;
		});

		public bool EmailPickupePODSelectPdf(AuthorizeRequest request, int loadId, LocationEmail[] emails, string type, string code) => EmailEpod(request, loadId, emails, type, code, true);

		public bool EmaiDropoffePODSelectPdf(AuthorizeRequest request, int loadId, LocationEmail[] emails, string type, string code) => EmailEpod(request, loadId, emails, type, code, false);

		// type is "Departure" (pick-up) or "Delivery".
		public bool EmailePODSelectPdf(AuthorizeRequest request, string type, int loadId, string locationType, string locationCode, string emailAddress) => Call(request, (s, d) =>
		{
			var load = Load(s, d, loadId);
			bool pickup = type != "Delivery";
			var e = EpodAt(s, load, pickup, locationType, locationCode);
			Mail(s, d, load, new[] { emailAddress }, $"{type} ePOD for load {load.Number}", new[] { e.Document });
			return true;
		});

		// The manifest, the bill of lading and the stage's ePOD of each location.
		static bool EmailDocuments(AuthorizeRequest request, string emailAddress, string loadId, bool saveLocationEmail, bool pickup) => Call(request, (s, d) =>
		{
			var load = Load(s, d, int.Parse(loadId));
			var docs = new List<string>
			{
				PortalStore.WriteDocument($"manifest-{load.Id}.pdf", PortalDocuments.Manifest(s, load)),
				PortalStore.WriteDocument($"bol-{load.Id}.pdf", PortalDocuments.BillOfLading(s, load))
			};
			var places = s.VehiclesOf(load.Id).Where(v => pickup ? v.Status != "B" : v.Status == "D").Select(v => pickup ? v.OriginCode : v.DestinationCode).Distinct().ToList();
			foreach (var code in places)
			{
				docs.Add(EpodAt(s, load, pickup, s.Location(code).Type, code).Document);
				if (saveLocationEmail)
					SaveLocationEmail(s, s.Location(code).Type, code, emailAddress.Trim(), pickup);
			}
			Mail(s, d, load, new[] { emailAddress }, $"{Stage(pickup)} documents for load {load.Number}", docs);
			return true;
		});

		public bool EmailPickupDocuments(AuthorizeRequest request, string emailAddress, string loadId) => EmailDocuments(request, emailAddress, loadId, false, true);
		public bool EmailPickupDocumentsOptionSave(AuthorizeRequest request, string emailAddress, string loadId, bool saveLocationEmail) => EmailDocuments(request, emailAddress, loadId, saveLocationEmail, true);
		public bool EmailDropOffDocuments(AuthorizeRequest request, string emailAddress, string loadId) => EmailDocuments(request, emailAddress, loadId, false, false);
		public bool EmailDropOffDocumentsOptionSave(AuthorizeRequest request, string emailAddress, string loadId, bool saveLocationEmail) => EmailDocuments(request, emailAddress, loadId, saveLocationEmail, false);
	}
}
