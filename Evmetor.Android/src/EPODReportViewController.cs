/*
 * Shows a web-rendered EPOD report preview for the selected load's pickup or dropoff subload
 * inside a WebView. OnCreate sets up the WebView and takes the workflow and STI flag from intent
 * extras, or from shared preferences when there are no extras. On each resume, OnResume reads the
 * workflow from preferences again. It then makes sure the static TMSConnector selection is
 * populated and builds and loads the report URL. Which selected subload the URL uses depends on
 * workFlow, so the selection must be restored before LoadPDF runs.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Xamarin;
using System.Text;
using Android.Provider;
using Android.Graphics;
using Android.Views;
using System.Linq;
using MWBarcodeScanner;
using ZXing;
using ZXing.Mobile;
using Android.Util;
using Android.Net;
using System.Timers;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Evmetor.Android.androidServer;
using SignaturePad;

namespace Evmetor.Android
{
	[Activity (Label = "EPOD Report View", MainLauncher = false, ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.ScreenSize)]			
	class EPODReportViewController : Activity
	{
		WebView webView;
		/// <summary>
		/// Set in OnCreate from the "STI" extra, or from preferences when there are no extras; it
		/// stays false when the activity is recreated.
		/// </summary>
		private bool STI = false;

		/// <summary>
		/// Chooses between TMSConnector.SelectedSubloadPickup and SelectedSubloadDropoff, both for
		/// restoring the selection and for building the URL.
		/// </summary>
		private Workflow workFlow;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.ReportView);

			webView = FindViewById<WebView> (Resource.Id.webView);

			// Create a webview client            
			webView.SetWebViewClient(new WebViewClient());

			// Enable Javascript     
			webView.Settings.JavaScriptEnabled = true;

			webView.Settings.SetPluginState(WebSettings.PluginState.On);

			webView.Settings.DisplayZoomControls = true;

			webView.Settings.BuiltInZoomControls = true;

			// Runs before workFlow is set from extras, so a reload here takes the workflow saved in
			// preferences, as OnResume does.
			workFlow = new SharedPreferenceHelper (this).GetString ("WORKFLOW") == "PICKUP" ? Workflow.Pickup : Workflow.Dropoff;
			InitializeSelectedLoad ();

			// Only on first creation; on recreation the preference-based workflow above is kept.
			if (savedInstanceState == null) {
				Bundle extras = Intent.Extras;
				if (extras != null) {
					workFlow = extras.GetString ("WORKFLOW") == "PICKUP" ? Workflow.Pickup : Workflow.Dropoff;
					STI = extras.GetBoolean ("STI");
				} else {
					SharedPreferenceHelper pref = new SharedPreferenceHelper (this);
					workFlow = pref.GetString ("WORKFLOW") == "PICKUP" ? Workflow.Pickup : Workflow.Dropoff;
					STI = pref.GetBoolean ("STI");
				}
			}
		}

		void LoadPDF(){
			// The origin and destination fields come from the subload's first vehicle, so the
			// subload needs at least one vehicle. For pickup the destination code is "0".
			// SelectedVehicles is a comma-joined list of IDs, for example vehicles 12 and 15 give
			// "12,15".
			var subload = workFlow == Workflow.Pickup ? TMSConnector.SelectedSubloadPickup : TMSConnector.SelectedSubloadDropoff;
			string url = string.Format ("https://epod.example/webepod/Home/index?Preview=true&origintype={0}&origincode={1}&destinationtype={2}&destinationcode={3}&loadid={4}&SelectedVehicles={5}&CompanyID={6}",
				              subload.VehiclesOnSubload[0].OriginType, subload.VehiclesOnSubload[0].OriginId, subload.VehiclesOnSubload[0].DestinationType, 
				              workFlow == Workflow.Dropoff ? subload.VehiclesOnSubload[0].DestinationId : "0", TMSConnector.SelectedLoad.LoadID, 
				              String.Join(",", subload.VehiclesOnSubload.Select(v => v.ID).ToArray()), Resources.GetString(Resource.String.company_id));

			System.Diagnostics.Debug.WriteLine (url);

			// WebView calls must run on the UI thread.
			RunOnUiThread (() => webView.LoadUrl (url));
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			SharedPreferenceHelper pref = new SharedPreferenceHelper (this);
			// Read again on every resume, so the report follows the stored workflow and replaces
			// any value taken from extras.
			workFlow = pref.GetString ("WORKFLOW") == "PICKUP" ? Workflow.Pickup : Workflow.Dropoff;

			InitializeSelectedLoad ();

			// Runs after InitializeSelectedLoad because the URL reads the selected load and
			// subload.
			LoadPDF ();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.ManifestViewActionBarMenu, menu);
			return true;
		}

		void InitializeSelectedLoad()
		{
			// Restores the selection only when it has been lost. It reloads the loads
			// synchronously, then picks the load and subload by the positions saved in
			// preferences. Only the subload for the current workFlow is restored.
			if (TMSConnector.SelectedLoad == null) {
				TMSConnector.getLoadsSync (this);
				SharedPreferenceHelper pref = new SharedPreferenceHelper (this);

				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [pref.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
				if (workFlow == Workflow.Pickup) {
					TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedLoad.SubloadsPickup[pref.GetInt("SelectedSubloadPickupPosition")];
				} else {
					TMSConnector.SelectedSubloadDropoff = TMSConnector.SelectedLoad.SubloadsDropoff[pref.GetInt("SelectedSubloadDropoffPosition")];			
				}
			}
		}
	}
}
