/*
 * Shows one row per route from the selected origin and lets the driver choose vehicles to pick up,
 * then asks the server to move the chosen ones to status U. Its data lives in shared TMSConnector
 * state. When that state is empty, OnCreate and OnResume reload it using the load position and
 * origin saved in preferences. The select-all toggle and the adapter's own selections both feed
 * IsReadyForStatusChange on the vehicles. On a successful update the driver moves on to
 * SelectedLoadViewController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Pickup Selection")]
	class PickUpTableViewController : BaseTMSActivity
	{
		ListView PickupTableList;
		ToggleButton SelectAll;
		Button Pickup;
		VehicleSelectionListAdapter ListAdapter;

		protected override void OnCreate (Bundle savedInstanceState)
		{			
			base.OnCreate (savedInstanceState);			
			SetContentView (Resource.Layout.PickUpTableLayout);
			InitializeSelectedLoadPickUp ();

			PickupTableList = FindViewById<ListView> (Resource.Id.PickupTableList);
			// Hides the divider lines between rows.
			PickupTableList.Divider = null;
			PickupTableList.DividerHeight = 0;

			/* Setup the listview to load the cells with the selection temples */
			ListAdapter = new VehicleSelectionListAdapter (this, Resource.Layout.CrossPlatformSingleSelectionView, Resource.Layout.PickUpTableViewSublist, populateData (), TMSConnector.SelectedLoadPickup);

			// The adapter receives the route rows from populateData and the full pickup vehicle
			// list.
			PickupTableList.Adapter = ListAdapter;
			/* Initialize and connect SelectAll button */
			SelectAll = FindViewById<ToggleButton> (Resource.Id.SelectAll);
			// Select all marks every vehicle of the selected origin ready, except those with
			// RemovalFlag 1 whose switch stays off, and unchecking clears the flag.
			SelectAll.Click += (object sender, EventArgs e) => {
				ListAdapter.EnableAllItems (SelectAll.Checked);
				foreach (Vehicle vehicle in TMSConnector.SelectedLoadPickup) {
					if (vehicle.Origin == TMSConnector.SelectedOrigin && vehicle.RemovalFlag != 1) {						
						vehicle.IsReadyForStatusChange = SelectAll.Checked;						
					}
				}
			};

			/* Initialize and connect pickup button */
			Pickup = FindViewById<Button> (Resource.Id.Pickup);
			Pickup.Click += async (object sender, EventArgs e) => {				
				/*update objects that are checked to status U */
				if(!SelectAll.Checked && ListAdapter.SelectedItems.Count != 0)
				{
					// Only when select all is off: vehicles whose VIN is in the adapter's
					// selection are flagged. With select all on, the toggle has already set the
					// flags.
					List<Vehicle> vehicles = TMSConnector.SelectedLoadPickup.Where(V => ListAdapter.SelectedItems.Contains(V.VIN)).ToList();
					foreach (Vehicle v in vehicles) {
						v.IsReadyForStatusChange = true;
					}
				}
				// The next screen opens only when the update succeeded; otherwise the driver stays here.
				bool success = false;
				await UIHelper.ShowProgressBarAsync (this, "Processing", "please wait...", async () =>  {
					// success is written by the async work and read by the completion callback
					// after it.
					success = await new CrownWebService(this).UpdateVinStatusToU();
				}, () => {
					if (!success) {
						UIHelper.ShowAlertDialog (this, "Error", "Unable to update the vehicles", "OK");
						return;
					}
					Intent intent = new Intent (this, typeof(SelectedLoadViewController));
					StartActivity (intent);
					Finish ();
				});


			};
		}


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.RootDriverMenu, menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
			case (Resource.Id.action_logout):
				TMSConnector.LogoutDriver();
				Intent logoutIntent = new Intent(ApplicationContext, typeof(RootPageController));
				// ClearTop brings an existing RootPageController to the front and closes the
				// screens above it.
				logoutIntent.AddFlags(ActivityFlags.ClearTop);
				StartActivity(logoutIntent);
				break;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Runs on every resume but reloads only when the pickup list is null.
			InitializeSelectedLoadPickUp ();			
		}

		void InitializeSelectedLoadPickUp ()
		{
			// Picks the load by its saved position and restores the origin that
			// PickUpOriginViewController saved.
			if (TMSConnector.SelectedLoadPickup == null) {
				Log.Debug ("TMSLogger", "In PickUpTableViewController InitializeSelectedLoadPickUp()");
				TMSConnector.getLoadsSync (this);
				SharedPreferenceHelper helper = new SharedPreferenceHelper (this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [helper.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
				TMSConnector.SelectedOrigin = helper.GetString ("SelectedOrigin");
			}
		}

		List<string> populateData ()
		{
			List<string> rows = new List<string> ();

			// Destinations appear in first-seen order. For example, origin A with destinations B,
			// B and C yields "From A To B" and "From A To C".
			foreach (string destination in TMSConnector.SelectedLoadPickup.Where(V => V.Origin == TMSConnector.SelectedOrigin).Select(V => V.Destination).Distinct()) {
				rows.Add (string.Format ("From {0} To {1}", TMSConnector.SelectedOrigin, destination));
			}
			return rows;
		}
	}
}
