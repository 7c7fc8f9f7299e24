/*
 * Lets the driver pick which vehicles of the selected load to drop off at the chosen destination.
 * The adapter shows one header per origin heading to that destination, together with the load's
 * drop-off vehicles. The select-all toggle and individual selections set IsReadyForStatusChange on
 * the Vehicle objects held in TMSConnector. The drop-off button then calls UpdateVinStatusToD
 * under a progress dialog and returns to SelectedLoadViewController on success. If TMSConnector
 * has lost its selection, it is first rebuilt from shared preferences.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using System.Linq;
using System.Collections.Generic;
using Evmetor.Android.Utility;
using System;

namespace Evmetor.Android
{
    [Activity (Label = "Drop-off Selection")]
    class DropOffTableViewController : BaseTMSActivity
    {
        ListView DropOffTableList;
        ToggleButton SelectAll;
        Button DropOff;
        VehicleSelectionListAdapter ListAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DropOffTable);
            // Must run before populateData and the adapter are built, since both read
            // SelectedLoadDropoff and SelectedDestination.
            InitializeSelectedLoadDropoff();

            // Initialize the member variables
            DropOffTableList = FindViewById<ListView>(Resource.Id.DropOffTableList);
            DropOffTableList.Divider = null;
            DropOffTableList.DividerHeight = 0;

            ListAdapter = new VehicleSelectionListAdapter(this, Resource.Layout.SimpleListItem, Resource.Layout.VehicleSelectionRow, populateData(),TMSConnector.SelectedLoadDropoff);
			DropOffTableList.Adapter = ListAdapter;

            SelectAll = FindViewById<ToggleButton>(Resource.Id.SelectAllButton);
			// Toggling select-all marks every vehicle for the chosen destination, except those with
			// RemovalFlag 1 whose switch stays off, as ready or not, following the toggle.
			SelectAll.Click += delegate {
				ListAdapter.EnableAllItems(SelectAll.Checked);
				foreach(Vehicle v in TMSConnector.SelectedLoadDropoff){
					if(v.Destination == TMSConnector.SelectedDestination && v.RemovalFlag != 1){
						v.IsReadyForStatusChange = SelectAll.Checked;
					}
				} 


			};

            DropOff = FindViewById<Button>(Resource.Id.NextButton);
			DropOff.Text = "DROP-OFF";

            DropOff.Click += delegate {
                        
                // Individual picks are applied only while select-all is off; with it on, the
                // toggle handler has already flagged the vehicles. Vehicles are matched by VIN
                // against the adapter's SelectedItems.
                if(!SelectAll.Checked && ListAdapter.SelectedItems.Count != 0)
                {
					List<Vehicle> selectedVehicles = TMSConnector.SelectedLoadDropoff.Where(V => ListAdapter.SelectedItems.Contains(V.VIN)).ToList();
					foreach(var v in selectedVehicles){
						v.IsReadyForStatusChange = true;
					}
                }
                // The status update runs under the progress dialog; the load screen opens only when
                // it succeeded.
                bool result = false;
                UIHelper.ShowProgressBar(this, "Processing", "please wait...", () => {
					// The second action passed to ShowProgressBar reads the flag this one sets.
					result = new CrownWebService(this).UpdateVinStatusToD();
				},()=>{
					if (!result) {
						UIHelper.ShowAlertDialog (this, "Error", "Unable to update the vehicles", "OK");
						return;
					}
                                
				    Intent intent = new Intent(this,typeof(SelectedLoadViewController));
				    StartActivity(intent);

                    Finish();
                });
            };


        }

        protected override void OnResume ()
        {
            base.OnResume ();
            // Checked again on resume, so returning to the screen after TMSConnector state was
            // cleared reloads it.
            InitializeSelectedLoadDropoff();
        }

        void InitializeSelectedLoadDropoff(){
			// Rebuilds state only when SelectedLoadDropoff is null. Loads are fetched
			// synchronously, the load at the index saved as SelectedLoadPosition is selected
			// again, and the destination saved by DropOffDestinationViewController is restored.
			if (TMSConnector.SelectedLoadDropoff == null) {
				TMSConnector.getLoadsSync (this);
				SharedPreferenceHelper shared = new SharedPreferenceHelper (this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [shared.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
			    TMSConnector.SelectedDestination = shared.GetString ("SelectedDestination");
			}
		}


		public override bool OnOptionsItemSelected (IMenuItem item)
		{

			int itemId = item.ItemId;
			switch (itemId) {
			case Resource.Id.logout:
				TMSConnector.LogoutDriver();
				Intent logoutIntent = new Intent (this, typeof(RootPageController));
				// ClearTop removes the activities above an existing RootPageController, so Back
				// does not lead into the load screens.
				logoutIntent.AddFlags (ActivityFlags.ClearTop);
				StartActivity (logoutIntent);
				break;
			}
			return base.OnOptionsItemSelected (item);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			this.MenuInflater.Inflate (Resource.Menu.driver_settings_menu, menu);

			return true;
		}

        private List<String> populateData()
        {
            List<String> formattedString = new List<string>();

			// One row per distinct origin: vehicles bound for D from O1, O1 and O2 give "From O1
			// To D" and "From O2 To D".
			foreach(string origin in TMSConnector.SelectedLoadDropoff.Where(V => V.Destination == TMSConnector.SelectedDestination)
				.Select(V => V.Origin).Distinct()){
				formattedString.Add (string.Format ("From {0} To {1}",origin,TMSConnector.SelectedDestination));
			}

            return formattedString;
        }
            
    }
}
