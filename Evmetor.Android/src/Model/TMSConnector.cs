/*
 * Static state shared by the whole app for one driver session, with no locking. It holds the
 * signed-in driver, kept in a local database through the repository. It holds the loads fetched
 * from the web service, and the selected load with its vehicles grouped into pickup, dropoff and
 * claimed subloads. It also holds the claim codes and choices used by the claim screens.
 * CreateDriverContext must run before GetDriver, SaveDriver or LogoutDriver. DriverLoads,
 * SelectedLoad and CurrentDriver must be set before setSelectedLoad or refreshLoads run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using System.Threading.Tasks;
using Evmetor.Android.Utility;
using Android.Runtime;


namespace Evmetor.Android.Model
{
	/// <summary>
	/// Keys of the Agreements dictionary: a plain and a damage variant for each driver or customer
	/// pickup or drop-off, plus Manifest.
	/// </summary>
	public enum AgreementType
	{
		DriverPickup = 0,
		DriverPickupDamage = 1,
		DriverDropOff = 2,
		DriverDropOffDamage = 3,
		CustomerPickup = 4,
		CustomerPickupDamage = 5,
		CustomerDropOff = 6,
		CustomerDropOffDamage = 7,
		Manifest = 8

	}

	/// <summary>
	/// Each value is passed once to GetClaimCodes in GetClaimsAsync, which fills one code
	/// dictionary per type.
	/// </summary>
	public enum ClaimCodeType
	{
		DamageArea = 0,
		DamageType = 1,
		DamageSeverity = 2,
		InspectionLocationType = 3

	}

	

	static internal class TMSConnector
	{
		public const int SIGNATURE_POINTS = 1000;

		//This is used for logging
		public static string TAG = "TMSConnector";

		/// <summary>
		/// Resolved to a local path by CreateDriverContext when the driver repository is opened.
		/// </summary>
		public const string DB_NAME = "DriverContext.db";

		public static string GOOGLE_DOC = "https://docs.google.com/gview?embedded=true&url=";
		public static String userToken
		{
			get;
			set;
		}

		public static String SignOnMessage { get; set; }

		public static List<VehicleDamageImageInformation> Pictures { get; set; }

		public static Dictionary<string, string> importantEmails { get; set; }

		public static Dictionary<string, string> otherEmails { get; set; }

		public static List<Load> DriverLoads{ get; set; }

		public static List<EmailListItem>LocationEmails{ get; set; }

		public static Load SelectedLoad{ get; set; }
		public static Subload SelectedSubloadPickup{ get; set; }
		public static Subload SelectedSubloadDropoff{ get; set; }

		public static List<Vehicle> SelectedLoadPickup{ get; set; }
		public static List<Vehicle> SelectedLoadDropoff{ get; set; }

		/// <summary>
		/// Replaces DriverLoads with a new list; SelectedLoad still points at the old object until
		/// refreshLoads finds its match.
		/// </summary>
		public static async Task getLoads(Context context)
		{
			DriverLoads = await new CrownWebService (context).getLoadsFromServer ();
		}
		public static void getLoadsSync(Context context){
			DriverLoads = new CrownWebService (context).getLoadsFromServerSync();
		}

		public static async Task GetLocationEmails(Context context,int loadID){
			LocationEmails = await new CrownWebService (context).getLocationEmailList (loadID);
		}

		#region Driver Related Functions
		public static Driver CurrentDriver { get; set; }
		/// <summary>
		/// Null until CreateDriverContext runs, so every method below that uses it depends on that
		/// call.
		/// </summary>
		static DriverRepository driverRepo;


		public static Dictionary<string, string> OtherEmails { get; set; }

		#region DBContext For Driver
		public static void CreateDriverContext()
		{
			driverRepo = new DriverRepository(FileAccessHelper.GetLocalFilePath(DB_NAME));
		}

		/// <summary>
		/// Copies the first stored record field by field. With no record, CurrentDriver becomes a
		/// driver with Id 1 and no other fields, so CurrentDriver is not null once this completes.
		/// </summary>
		public static async Task GetDriver()
		{
			List<Driver> drivers = await driverRepo.getDriverContext();

			if (drivers.Count > 0)
			{
				Driver d = drivers[0];

				CurrentDriver = new Driver
				{
					Id = d.Id,
					UserName = d.UserName,
					Password = d.Password,
					shouldSavePassword = d.shouldSavePassword,
					Token = d.Token,
					BaseId = d.BaseId,
					FirstName = d.FirstName,
					LastName = d.LastName,
					FullName = d.FullName,
					Email = d.Email
				};
			}
			else
			{
				CurrentDriver = new Driver { Id = 1 };
			}
		}

		/// <summary>
		/// Being async void, callers cannot await it. A driver without a token is not written, so a
		/// record is only saved after a sign-on that produced one.
		/// </summary>
		public static async void SaveDriver()
		{
			if (!string.IsNullOrEmpty(CurrentDriver.Token))
			{
				await driverRepo.setDriverContext();
			}
		}
		#endregion

		public static async Task LogoutDriver()
		{
			// The flag and the password are cleared before saving, so the stored record keeps
			// neither, as a sign-on without remember me keeps no password.
			CurrentDriver.shouldSavePassword = false;
			CurrentDriver.Password = string.Empty;
			await driverRepo.setDriverContext();
		}

		#endregion

		#region Load Related Functions
		/// <summary>
		/// Throws if DriverLoads has never been loaded, because it reads Count on the list
		/// directly.
		/// </summary>
		public static bool isLoadEmpty(){
			return TMSConnector.DriverLoads.Count == 0;
		}
		/// <summary>
		/// Unsigned 'U' vehicles are grouped by Origin alone, and unsigned 'D' vehicles by Origin
		/// and Destination together. For example, two 'U' vehicles from A going to B and to C share
		/// one pickup subload, whose Destination is B, taken from the first vehicle. A 'U' vehicle
		/// that already has a pickup signature matches no branch and joins no subload.
		/// </summary>
		private static void addToSubload(Vehicle v)
		{
		
			if (v.Status == 'U' && v.HasPickupSignature == false)
			{
				if (!SelectedLoad.SubloadsPickup.Exists(x => x.Origin == v.Origin))
				{
					List<Vehicle> vList = new List<Vehicle>();
					vList.Add(v);
					Subload s = new Subload()
					{
						Origin = v.Origin,
						Destination = v.Destination,
						VehiclesOnSubload = vList

					};
					SelectedLoad.SubloadsPickup.Add(s);
				}
				else if (SelectedLoad.SubloadsPickup.Exists(x => x.Origin == v.Origin))
				{
					SelectedLoad.SubloadsPickup.Find(x => x.Origin == v.Origin).VehiclesOnSubload.Add(v);
				}

			}
			else if (v.Status == 'D' && v.HasDropoffSignature == false)
			{
				if (!SelectedLoad.SubloadsDropoff.Exists(x => x.Origin == v.Origin && x.Destination == v.Destination))
				{
					List<Vehicle> vList = new List<Vehicle>();
					vList.Add(v);
					Subload s = new Subload()
					{
						Origin = v.Origin,
						Destination = v.Destination,
						VehiclesOnSubload = vList

					};
					SelectedLoad.SubloadsDropoff.Add(s);
				}
				else if (SelectedLoad.SubloadsDropoff.Exists(x => x.Origin == v.Origin && x.Destination == v.Destination))
				{
					SelectedLoad.SubloadsDropoff.Find(x => x.Origin == v.Origin && x.Destination == v.Destination).VehiclesOnSubload.Add(v);
				}

			}
			else if (v.Status == 'C')
			{
				// All claimed vehicles share the single SubloadClaimed, which is created again
				// when it is null or has no vehicles; every later claimed vehicle joins it.
				if (SubloadClaimed == null || SubloadClaimed.VehiclesOnSubload.Count == 0)
				{
					List<Vehicle> vList = new List<Vehicle>();
					vList.Add(v);
					SubloadClaimed = new Subload()
					{
						Origin = "Claimed",
						Destination = "Claimed",
						VehiclesOnSubload = vList

					};
				}
				else
				{
					SubloadClaimed.VehiclesOnSubload.Add(v);
				}
			}
		}

		//Resets IsReadyForStatusChange Variable
		public static void  ResetReadyForStatusChange(){
			foreach(Vehicle v in SelectedLoad.VehiclesOnLoad){
				v.IsReadyForStatusChange = false;
			}
		}

		//Find updated version of selected load and poll to find updated selected vehicle
		public static void refreshLoads()
		{
			// The old load's cache is kept so it survives swapping SelectedLoad for the fresh
			// object with the same LoadID. setSelectedLoad then rebuilds its subloads.
			bool foundLoad = false;
			LoadCache cachedData = SelectedLoad.LoadCache;

			foreach (var load in DriverLoads)
			{
				if (SelectedLoad.LoadID == load.LoadID)
				{
					foundLoad = true;
					SelectedLoad = load;
					SelectedLoad.LoadCache = cachedData;
					setSelectedLoad();
				}
			}
			// When the load is no longer on the server list, the stale object stays selected but
			// with no vehicles.
			if (!foundLoad)
			{
				SelectedLoad.VehiclesOnLoad = new List<Vehicle>();
			}
			// Re-points SelectedVehicle to the fresh object with the same ID; with no match it
			// keeps the old object.
			foreach (var vehicle in SelectedLoad.VehiclesOnLoad)
			{
				if (SelectedVehicle != null && vehicle.ID == SelectedVehicle.ID)
				{
					SelectedVehicle = vehicle;
				}
			}
		}


		/// <summary>
		/// Runs synchronously, and the loads are fetched again only when the VIN update reports
		/// success.
		/// </summary>
		public static void HandleVINInput(Context context, string vehicleID, string VIN)
		{
			CrownWebService webService = new CrownWebService(context);
			if (webService.updateVIN(vehicleID, VIN))
			{
				webService.GetAndRefreshLoads();
			}

		}

	
		public static async Task<bool> SaveVehicleUnitNumber(Context context,int vehicleID,string unitNumber){

			CrownWebService webService = new CrownWebService(context);
			return await webService.updateVehicleUnitNumber(vehicleID,unitNumber);

		}

		//Creates List to control the individual actions which will need to be taken
		public static void setSelectedLoad()
		{
			// Caches of the currently chosen subloads are read before the groups are rebuilt, then
			// written back onto those subload objects.
			LoadCache pickupLoadCache = new LoadCache();
			LoadCache dropoffLoadCache = new LoadCache();

			if (SelectedSubloadPickup != null)
			{
				pickupLoadCache = SelectedSubloadPickup.LoadCache;
			}

			if (SelectedSubloadDropoff != null)
			{
				dropoffLoadCache = SelectedSubloadDropoff.LoadCache;
			}

			SelectedLoadPickup = new List<Vehicle>();
			SelectedLoadDropoff = new List<Vehicle>();
			// addToSubload expects these lists to exist, so they are rebuilt empty here, and the
			// claimed group is started again, before any vehicle is added.
			SelectedLoad.SubloadsPickup = new List<Subload>();
			SelectedLoad.SubloadsDropoff = new List<Subload>();
			SubloadClaimed = null;

			foreach (Vehicle v in SelectedLoad.VehiclesOnLoad)
			{
				// 'B' vehicles only go to the pickup list and never to a subload. Signed 'U'
				// vehicles go to the dropoff list, while addToSubload groups the unsigned ones.
				// Any other status is ignored.
				switch (v.Status)
				{
					case 'B':
						SelectedLoadPickup.Add(v);
						break;
					case 'U':
						if (v.HasPickupSignature == true)
						{
							SelectedLoadDropoff.Add(v);
						}

						addToSubload(v);
						break;
					case 'D':
						addToSubload(v);
						break;
					case 'C':
						addToSubload(v);
						break;
				}

				// This runs after every vehicle, and not at all when the load has no vehicles.
				if (SelectedSubloadPickup != null)
				{
					SelectedSubloadPickup.LoadCache = pickupLoadCache;
				}
				if (SelectedSubloadDropoff != null)
				{
					SelectedSubloadDropoff.LoadCache = dropoffLoadCache;
				}

			}

			// Rebuilt on each call, so Add on the three fixed keys cannot collide. Values may be
			// null if the driver or load has no address.
			importantEmails = new Dictionary<string, string>();
			importantEmails.Add ("My Email", CurrentDriver.Email);
			importantEmails.Add ("Origin Email", SelectedLoad.OriginEmail);
			importantEmails.Add ("Destination Email", SelectedLoad.DestinationEmail);

		}

		#endregion
		#region Claim Controllers
		/// <summary>
		/// One entry per claim view controller type, paired with a flag that starts false and is
		/// cleared again by ResetClaimControllers.
		/// </summary>
		public static List<CustomTuple<System.Type, bool>> ClaimControllers { get; private set; }
		/// <summary>
		/// These four maps stay null until GetClaimsAsync fills them, and are then reused by later
		/// calls.
		/// </summary>
		public static Dictionary<int, System.Tuple<string, string>> InspectionLocations { get; private set; }
		public static Dictionary<int, System.Tuple<string, string>> DamageTypes { get; private set; }
		public static Dictionary<int, System.Tuple<string, string>> DamageAreas { get; private set; }
		public static Dictionary<int, System.Tuple<string, string>> DamageSeverities { get; private set; }
		#endregion
		public static Vehicle SelectedVehicle { get; set; }

		#region Selected Claim Data
		public static string SelectedInspectionLocation { get; set; }
		public static string SelectedInspectionLocationDescription { get; set; }
		public static string SelectedDamageArea { get; set; }
		public static string SelectedDamageAreaDescription { get; set; }
		public static string SelectedDamageType { get; set; }
		public static string SelectedDamageTypeDescription { get; set; }
		public static string SelectedDamageSeverity { get; set; }
		public static string SelectedDamageSeverityDescription { get; set; }
		#endregion

		#region Claim Setup

		/// <summary>
		/// Controllers are rebuilt on every call, which also clears all flags.
		/// </summary>
		public static async Task GetClaimsAsync(Context context)
		{
			// The claim steps in the order they are declared, none visited yet.
			ClaimControllers = TypeHelper.FindAllDerivedTypes<BaseClaimViewController>()
				.OrderBy(t => t.MetadataToken)
				.Select(t => new CustomTuple<Type, bool>(t, false)).ToList();
			await Task.Run(() =>
				{
					// If any one map is missing, all four are fetched again.
					if (InspectionLocations == null || DamageAreas == null || DamageTypes == null || DamageSeverities == null)
					{
						CrownWebService ws = new CrownWebService(context);
						InspectionLocations = ws.GetClaimCodes(ClaimCodeType.InspectionLocationType);
						DamageAreas = ws.GetClaimCodes(ClaimCodeType.DamageArea);
						DamageTypes = ws.GetClaimCodes(ClaimCodeType.DamageType);
						DamageSeverities = ws.GetClaimCodes(ClaimCodeType.DamageSeverity);
					}
				});

			// Runs on every call and needs SelectedVehicle to be set; the vehicle's claims are
			// replaced.
			await Task.Run(() =>
				{
					CrownWebService ws = new CrownWebService(context);
					SelectedVehicle.Claims = ws.GetClaimForVehicle();
				});
		}
		/// <summary>
		/// Reset to null by setSelectedLoad and recreated by addToSubload on the first claimed
		/// vehicle.
		/// </summary>
		public static Subload SubloadClaimed{get; set;}

		public static string CurrentManifestTotal { get; set; }

		public static DateTime LastLocationTimeStamp { get; set; }

		public static Dictionary<AgreementType, String> Agreements { get; set; }

		/// <summary>
		/// Needs GetClaimsAsync to have run first; the order of the list is unchanged and only the
		/// flags are cleared.
		/// </summary>
		public static void ResetClaimControllers()
		{
			foreach (CustomTuple<Type, bool> c in ClaimControllers)
			{
				c.Item2 = false;
			}
		}
		#endregion


		public static byte[] PickUpPDF{ get; set; }


		public static string SelectedOrigin { get; internal set; }
		public static string SelectedDestination { get; internal set; }
	}
}
