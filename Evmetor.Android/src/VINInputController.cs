using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Android.Util;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity(Label = "VIN")]			
	public class VINInputController : BaseTMSActivity
	{ 
		private EditText editVin;
		private Button submit;

		protected override void OnCreate(Bundle savedInstanceState)
		{

            base.OnCreate(savedInstanceState);
            SetContentView (Resource.Layout.VINInput);
			InitializeVehicle ();

			editVin = FindViewById<EditText>(Resource.Id.vinInput);

			submit = FindViewById<Button>(Resource.Id.submitVin);
			// The check requires exactly 17 characters, so both shorter and longer input is
			// rejected.
			submit.Click += delegate {
				if (editVin.Text != null && !string.IsNullOrEmpty(editVin.Text) && editVin.Text.Length == 17)
				{
					UIHelper.ShowProgressBar(this, "Processing", "Please wait...",
						()=>{
							// HandleVINInput runs inside the progress dialog, and this screen
							// closes only after it completes.
							TMSConnector.HandleVINInput(this, TMSConnector.SelectedVehicle.ID, editVin.Text);
						},
						()=>{
							Finish();
						});
				}
				else
				{
					UIHelper.ShowAlertDialog (this, "VIN Format Error", "VIN number needs to be at least 17 characters", "OK");
				}
			};
		}

		protected override void OnResume() {
			base.OnResume();
			InitializeVehicle ();
		}

		/// <summary>
		/// Same restore as in VINDetailController, reading the same saved positions, so both
		/// screens must keep writing and reading these keys alike.
		/// </summary>
		private void InitializeVehicle()
		{
			// If no Vehicle is selected, (Activity started from outside the application e.g. from lock screen) 
			// restore the VINDetails and latest Load
			if (TMSConnector.SelectedVehicle == null)
			{
				Log.Debug("TMSLogger", "In VINDetailController InitializeVehicle()");
				TMSConnector.getLoadsSync(this);
				SharedPreferenceHelper SPHelper = new SharedPreferenceHelper(this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads[SPHelper.GetInt("SelectedLoadPosition")];
				//on startup we only show 1 load now so we need to find the subload and select it
				TMSConnector.setSelectedLoad ();
				// The saved position counts in the list as the load screen shows it, sorted by status.
				TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy (V => V.Status).ToList ();
				TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad[SPHelper.GetInt("SelectedVehiclePosition")];
			}
		}
	}
}
