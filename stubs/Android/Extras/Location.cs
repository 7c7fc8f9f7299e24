// Stand-in for Android.Locations (Mono.Android): the device's location service with two providers and
// the `location LAT LON` command that gives a fix to every listener whose minimum distance it passes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;

namespace Android.Locations
{
	public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }
	public enum Power { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }
	public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

	public class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
		public Power PowerRequirement { get; set; }
	}

	public class Location : Java.Lang.Object
	{
		public Location (string provider) { Provider = provider; }

		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Altitude { get; set; }
		public float Bearing { get; set; }
		public float Speed { get; set; }

		/// <summary>Great-circle distance in metres.</summary>
		public float DistanceTo (Location dest)
		{
			// The distance is computed on a sphere with the mean Earth radius, where Android
			// computes it on the WGS84 ellipsoid, so results can differ slightly.
			const double R = 6371008.8, rad = Math.PI / 180;
			double dLat = (dest.Latitude - Latitude) * rad, dLon = (dest.Longitude - Longitude) * rad;
			double a = Math.Pow (Math.Sin (dLat / 2), 2) + Math.Cos (Latitude * rad) * Math.Cos (dest.Latitude * rad) * Math.Pow (Math.Sin (dLon / 2), 2);
			return (float) (2 * R * Math.Asin (Math.Min (1, Math.Sqrt (a))));
		}
	}

	public interface ILocationListener
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Bundle extras);
	}

	/// <summary>The device's one location service (Context.GetSystemService("location")).</summary>
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps", NetworkProvider = "network";

		// name, accuracy, power of the device's providers
		static readonly (string Name, Accuracy Accuracy, Power Power)[] providers = {
			(GpsProvider, Accuracy.Fine, Power.High), (NetworkProvider, Accuracy.Coarse, Power.Low) };

		class Request { public string Provider; public float MinDistance; public ILocationListener Listener; public Location Last; }

		static readonly List<Request> requests = new List<Request> ();
		static readonly Dictionary<string, Location> last = new Dictionary<string, Location> ();
		internal static readonly LocationManager Instance = new LocationManager ();

		LocationManager () { }

		/// <summary>Providers meeting the criteria: accurate and frugal enough (Fine is better than Coarse).</summary>
		public IList<string> GetProviders (Criteria criteria, bool enabledOnly) =>
			providers.Where (p => (criteria.Accuracy == Accuracy.NoRequirement || p.Accuracy <= criteria.Accuracy)
				&& (criteria.PowerRequirement == Power.NoRequirement || p.Power <= criteria.PowerRequirement))
				.Select (p => p.Name).ToList ();

		/// <summary>
		/// minTime is ignored here; only the distance filter decides which fixes a listener gets,
		/// while Android also uses minTime as the interval between updates.
		/// </summary>
		public void RequestLocationUpdates (string provider, long minTime, float minDistance, ILocationListener listener)
		{
			if (!providers.Any (p => p.Name == provider))
				throw new ArgumentException ("provider doesn't exist: " + provider);
			lock (requests) {
				requests.RemoveAll (r => r.Listener == listener && r.Provider == provider);
				requests.Add (new Request { Provider = provider, MinDistance = minDistance, Listener = listener });
			}
		}

		public void RemoveUpdates (ILocationListener listener)
		{
			lock (requests)
				requests.RemoveAll (r => r.Listener == listener);
		}

		/// <summary>A fix seen by every provider: each listener gets it unless it is nearer than its minimum distance to the last fix it got.</summary>
		internal static void Fix (double latitude, double longitude)
		{
			List<Request> due;
			lock (requests) {
				foreach (var p in providers)
					last [p.Name] = new Location (p.Name) { Latitude = latitude, Longitude = longitude };
				due = requests.Where (r => r.Last == null || r.Last.DistanceTo (last [r.Provider]) >= r.MinDistance).ToList ();
				foreach (var r in due)
					r.Last = last [r.Provider];
			}
			foreach (var r in due)
				r.Listener.OnLocationChanged (r.Last);
			Device.Out.WriteLine (string.Format (CultureInfo.InvariantCulture, "location {0} {1}: {2} listener(s) told", latitude, longitude, due.Count));
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Register ()
		{
			Device.SystemServices ["location"] = c => Instance;
			Device.Commands ["location"] = args => {
				if (args.Length != 2 || !double.TryParse (args [0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
					|| !double.TryParse (args [1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
					throw new DeviceException ("usage: location LAT LON");
				Fix (lat, lon);
			};
		}
	}
}
