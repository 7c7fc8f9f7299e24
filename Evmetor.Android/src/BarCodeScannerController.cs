/*
 * Opens the ZXing camera scanner as soon as the activity is created, behind a progress dialog. A
 * non-empty scan result goes to TMSConnector.HandleVINInput as the VIN for the currently selected
 * vehicle, and the activity finishes once that processing completes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Scanning")]			
	public class BarCodeScannerController : BaseTMSActivity
	{
		MobileBarcodeScanner scanner;

		/// <summary>
		/// OnCreate is async void so it can await the scan. A null or empty result leaves the
		/// activity open.
		/// </summary>
		protected override async void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Make sure to intialize the mobile barcode scanner
			MobileBarcodeScanner.Initialize (Application);

			// Create the scanner wrapper
			scanner = new MobileBarcodeScanner ();

			// Add additional options if wanted
			scanner.TopText = "Please hold the center red line to focus";
			scanner.CancelButtonText = "Cancel scan";


			ZXing.Result result;
			result = await scanner.Scan ();

			if(result != null && !String.IsNullOrEmpty(result.Text))
			{
				Evmetor.Android.Utility.UIHelper.ShowProgressBar (this, "Processing", "Please wait...", () => {
					TMSConnector.HandleVINInput (this, TMSConnector.SelectedVehicle.ID, result.Text);
				}, () => 
				{
					Finish();
				});
			}
		}

		/// <summary>
		/// Cancels the running scan before leaving, so the scanner is not left open.
		/// </summary>
		public override void OnBackPressed()
		{
			scanner.Cancel ();
			base.OnBackPressed ();
			Finish ();
		}
	}
}
