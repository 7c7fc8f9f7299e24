/*
 * Starts and stops location tracking: the activity only looks up the system location service when
 * created, while the started service owns a SystemLocationManager, replacing it on every start
 * command and removing its update when destroyed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Util;

namespace Evmetor.Android
{
	[Activity(Label = "Location")]
	public class LocationController : BaseTMSActivity
	{
		LocationManager locMgr;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			locMgr = GetSystemService("location") as LocationManager;
		}

		protected override void OnResume()
		{
			base.OnResume();
		}
	}

	[Service]
	public class LocationManagerService : Service
	{
		Utility.SystemLocationManager locMgr;

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			Log.Debug("TMSLogger", "Location Manager Service");

			// A repeated start removes the earlier manager's update before a new manager replaces
			// it.
			if (locMgr != null)
				locMgr.RemoveUpdate ();
			locMgr = new Evmetor.Android.Utility.SystemLocationManager (ApplicationContext);
			locMgr.RequestLocationUpdate ();

			// Sticky asks Android to restart the service if its process is killed.
			return StartCommandResult.Sticky;
		}

		public override void OnDestroy()
		{
			base.OnDestroy ();

			if (locMgr != null)
				locMgr.RemoveUpdate ();
		}

		public override global::Android.OS.IBinder OnBind(Intent intent)
		{
			// Returning null means clients can only start this service, never bind to it.
			return null;
		}
	}
}
