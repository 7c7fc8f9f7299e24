/*
 * Scans a VIN barcode with the camera and asks the driver to confirm it. Confirming passes the VIN
 * to TMSConnector.HandleVINInput for the selected vehicle and closes the screen; rejecting lets
 * scanning continue. The scanning flag keeps scans from stacking dialogs. OnResume restores the
 * selected vehicle and starts the camera, and OnPause stops it.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using DraveLix.Android;
using DraveLix.Android.Recognition;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Scan")]
	public class ScanItController : Activity,IOnScanListener
	{
		BarcodePicker picker;

		/// <summary>
		/// True while scans are accepted. The first scan sets it false, and only "No, rescan" sets
		/// it true again.
		/// </summary>
		bool scanning = true;

		public void DidScan (IScanSession session)
		{
			if (scanning) {
				scanning = false;
				// Only the first newly recognized code is used.
				Barcode barcode = session.NewlyRecognizedCodes?[0];

				string codeString = "";
				if (barcode != null) {
					if (barcode.Data != null) {

						// A leading "I" is dropped, so "IXYZ" becomes "XYZ"; other data is kept as
						// read.
						codeString = barcode.Data.StartsWith ("I") ? barcode.Data.Substring (1) : barcode.Data;
						Log.Debug ("TMSLogger", string.Format ("vin = {0}", codeString));
						UIHelper.ShowAlertDialog (this, "Confirm VIN", string.Format ("VIN: {0}", codeString), "Yes", "No, rescan", () => {
							TMSConnector.HandleVINInput (this, TMSConnector.SelectedVehicle.ID, codeString);
							Finish ();
						}, () => {
							scanning = true;
						});
					}
				}
			}

		}
			
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			Log.Debug ("TMSLogger", "BEGIN");
			ScanditLicense.AppKey = "YOUR_SCANDIT_APP_KEY";

			ScanSettings settings = ScanSettings.Create ();
			// Code 39 is the only symbology enabled here.
			settings.SetSymbologyEnabled (Barcode.SymbologyCode39, true);

			picker = new BarcodePicker (this, settings);
			SetContentView (picker);

			picker.SetOnScanListener (this);
		}

		void InitializeVehicle ()
		{
			if (TMSConnector.SelectedVehicle == null) {

				Log.Debug ("TMSLogger", "In VINDetailController InitializeVehicle()");
				TMSConnector.getLoadsSync (this);
				SharedPreferenceHelper helper = new SharedPreferenceHelper (this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [helper.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
				// The saved position counts in the list as the load screen shows it, sorted by status.
				TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy (V => V.Status).ToList ();
				TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad [helper.GetInt ("SelectedVehiclePosition")];
			}
		}

		protected override void OnResume ()
		{
			// The vehicle is restored before scanning starts, so the confirm callback has a
			// SelectedVehicle to use.
			InitializeVehicle ();
			picker.StartScanning ();
			base.OnResume ();
		}

		protected override void OnPause ()
		{
			// Stops the camera while the screen is not in front.
			picker.StopScanning ();
			base.OnPause ();
		}
			
	}
}
