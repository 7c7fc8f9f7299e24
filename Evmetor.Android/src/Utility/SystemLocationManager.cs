/*
 * Subscribes to platform location updates and forwards each fix to the web service.
 * SystemLocationManager picks a provider once, at construction, and registers or unregisters its
 * own LocationEvent listener with it. RequestLocationUpdate and RemoveUpdate should therefore be
 * paired on the same instance. LocationEvent turns each fix into a LocationInformation, stores it
 * in the static lastLocation shared by all instances, and sends it only when a network connection
 * is found.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using System;
using System.Linq;
using Evmetor.Android.androidServer;
using Java.Lang;
using System.Collections.Generic;

namespace Evmetor.Android.Utility
{
    public class SystemLocationManager
    {
        public static string LocationType = "DRIVING";
        public static LocationInformation lastLocation = null;

        LocationManager locationManager;
        Context activity;
        string locationProvider;
        ILocationListener listener;

        public SystemLocationManager(Context activity)
        {
            this.activity = activity;
            locationManager = (LocationManager)activity.GetSystemService(Context.LocationService);
            // If no enabled provider matches, this stays empty and both RequestLocationUpdate and
            // RemoveUpdate do nothing.
            locationProvider = GetProvider();
            listener = new LocationEvent(activity);
        }

        public string GetProvider()
        {
            string provider = string.Empty;
            Criteria criteria = new Criteria { Accuracy = Accuracy.Coarse, PowerRequirement = Power.Low };
            // The true argument limits the result to providers that are currently enabled; the
            // first match is used.
            IList<string> providers = locationManager.GetProviders(criteria, true);
            if (providers.Any())
            {
                provider = providers.First();
            }
            return provider;
        }

        public void RequestLocationUpdate()
        {
            if (locationProvider != string.Empty)
            {
                // Minimum time 0 ms and minimum distance 1609.34 m, one mile, so a callback
                // arrives only after the device has moved about a mile.
                locationManager.RequestLocationUpdates(locationProvider, 0, 1609.34f, listener);
            }
        }

        public void RemoveUpdate()
        {
            if(locationProvider != string.Empty)
            {
                locationManager.RemoveUpdates(listener);
            }
        }
    }

    public class LocationEvent : Java.Lang.Object, ILocationListener
    {
        private Context context;
        public LocationEvent(Context activity)
        {
            context = activity;
        }
        public void OnLocationChanged(Location location)
        {
            Log.Debug("TMSLogger", "OnLocationChanged()");
            // Without a connection the fix is dropped: lastLocation keeps its old value and
            // nothing is queued for later sending.
            if(NetworkDetector.ConnectionFound(context))
            {
                CrownWebService service = new CrownWebService(context);
                // LocationTime is the device clock when the callback runs, not the fix's own
                // timestamp.
                SystemLocationManager.lastLocation = new LocationInformation()
                {
                    Altitude = (decimal)location.Altitude,
                    Course = (decimal)location.Bearing,
                    Latitude = (decimal)location.Latitude,
                    Longitude = (decimal)location.Longitude,
                    Speed = (decimal)location.Speed,
                    LocationTime = DateTime.Now
                };
                service.SendDriverLocation(SystemLocationManager.lastLocation);
            }
        }
        /// <summary>
        /// Provider state changes are ignored; only OnLocationChanged acts.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {

        }
        public void OnProviderEnabled(string provider)
        {

        }
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {

        }
    }
}
