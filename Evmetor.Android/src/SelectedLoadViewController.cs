/*
 * Shows the vehicles of the selected load as an expandable list keyed by VIN, plus counters of
 * pending pickups, dropoffs and signatures that open their own screens. State is shared through
 * TMSConnector statics and shared preferences. InitializeLoad makes sure a selection exists,
 * rebuilding it from the saved "SelectedLoadPosition" when the in-memory one is gone. OnCreate
 * builds the adapter and wires the click areas, while OnResume reloads under a loading dialog,
 * recomputes the counters and refreshes the adapter. A nested adapter lists VIN strings in
 * alternating row styles, and the menu offers sign-out back to the login page.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Android.Content.PM;

namespace Evmetor.Android
{
    [Activity(Label = "Load Detail", MainLauncher = false)]
    class SelectedLoadViewController : BaseTMSActivity
    {
        ExpandableListView expandableListView; 
        /// <summary>
        /// These text views are looked up in OnCreate, and OnResume looks them up again if they are
        /// still null when its callback runs.
        /// </summary>
        TextView pickUpsNumberTxt=null, dropOffsNumberTxt=null;
        TextView pickUpSigNumberTxt, dropOffSigNumberTxt;
        RelativeLayout pickUpSigClickableArea, pickUpClickableArea, dropofClickableArea, dropofSigClickableArea;
        LinearLayout tableRow1, tableRow2;
        UIHelper.KeyValueExpandableListAdapter adapter;
        /// <summary>
        /// The four counters are set only in OnResume's success callback, and each one gates its
        /// click handler: while a counter is 0 the tap does nothing.
        /// </summary>
        int numAwaitingPickup = 0;
        int numAwaitingDropoff = 0;
        int numAwaitingSignatureDropoffs = 0;
        int numAwaitingSignaturePickup = 0;
      
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.LoadDetailsView);
            // check to see if user selected a load
            try
            {
                // InitializeLoad throws when the saved load cannot be resolved or the email fetch
                // fails; that case is handled by the catch below.
                await InitializeLoad();
            }
            catch (Exception)
            {
                // The saved load can't be found again (the load list changed): the driver chooses
                // from the loads.
                StartActivity(typeof(LoadListSwipeController));
                Finish();
                return;
            }

            tableRow1 = FindViewById<LinearLayout>(Resource.Id.tableRow1);
            tableRow2 = FindViewById<LinearLayout>(Resource.Id.tableRow2);
           
            // The format callback gets each text box with its item text and strikes it through
            // when a vehicle with exactly that VIN has RemovalFlag 1.
            adapter = new UIHelper.KeyValueExpandableListAdapter(this, Resource.Layout.ListRow, Resource.Layout.ListRowDetail,
                                                                     populateList(),
                                                                     (textBox, item) => 
                                                                     {
                                                                         // format text if vin has been confirm
                                                                         if ( TMSConnector.SelectedLoad.VehiclesOnLoad.Exists( v => v.VIN == item && v.RemovalFlag  == 1))
                                                                         {
                                                                             textBox.PaintFlags |= PaintFlags.StrikeThruText;
                                                                         }
                                                                     });
            // The clicked index goes straight into VehiclesOnLoad, so it depends on the adapter's
            // rows following that list's order. The index is also saved under
            // "SelectedVehiclePosition" before VINDetailController opens.
            adapter.ClickedCallBack = (selectedIndex) =>
            {
                TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad[selectedIndex];
					SharedPreferenceHelper spHelper = new SharedPreferenceHelper(this);
                spHelper.Add("SelectedVehiclePosition", selectedIndex);
                StartActivity(typeof(VINDetailController));
            };
            
            expandableListView = (ExpandableListView)FindViewById(Resource.Id.expandableListView);
            expandableListView.SetAdapter(adapter);

            pickUpsNumberTxt = (TextView)FindViewById(Resource.Id.selectedPickupsNumberId);
            pickUpSigNumberTxt = (TextView)FindViewById(Resource.Id.selectedPickupsSigNumberId);
            dropOffsNumberTxt = (TextView)FindViewById(Resource.Id.selectedDropoffsNumberId);
            dropOffSigNumberTxt = (TextView)FindViewById(Resource.Id.selectedDropoffsSigNumberId);

            pickUpClickableArea = (RelativeLayout)FindViewById(Resource.Id.pickUpClickableArea);
            pickUpClickableArea.Click += handlePickUpSelection;

            pickUpSigClickableArea = (RelativeLayout)FindViewById(Resource.Id.pickUpSigClickableArea);
            pickUpSigClickableArea.Click +=  handlePickUpSignatures;

            dropofClickableArea = (RelativeLayout)FindViewById(Resource.Id.dropOffClickableArea);
            dropofClickableArea.Click += handleDropOffSelection;

            dropofSigClickableArea = (RelativeLayout)FindViewById(Resource.Id.dropOffSigClickableArea);
            dropofSigClickableArea.Click += handleDropOffSignatures;    

            Log.Debug("TMSLogger", string.Format("Load ID {0}", TMSConnector.SelectedLoad.LoadNumber));
            Title = "VINs For Load #" + TMSConnector.SelectedLoad.LoadNumber;
        }
       
        /// <summary>
        /// When a load is already selected it only re-sorts the vehicles. Otherwise it reloads the
        /// loads synchronously, takes the one at the saved position, and calls setSelectedLoad
        /// before sorting. Both paths then fetch location emails for the load, so every exception
        /// reaches the caller.
        /// </summary>
        private async Task InitializeLoad()
        {
            // check to see if user selected a load
            if (TMSConnector.SelectedLoad != null)
            {
                // OrderBy is stable, so vehicles with equal Status keep their previous relative
                // order; a null vehicle list stays null through the ?. operator.
                TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy(V => V.Status).ToList();
            }
            else 
            {
                TMSConnector.getLoadsSync(this);
                SharedPreferenceHelper spHelper = new SharedPreferenceHelper(this);
                int position = spHelper.GetInt("SelectedLoadPosition");
                TMSConnector.SelectedLoad = TMSConnector.DriverLoads[position];
                TMSConnector.setSelectedLoad();
                TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy(V => V.Status).ToList();
            }
            // LoadID goes through Convert.ToInt32, so a value that is not numeric throws here and
            // fails the whole initialization.
            await  TMSConnector.GetLocationEmails(this, Convert.ToInt32(TMSConnector.SelectedLoad.LoadID));
        }

        /// <summary>
        /// Opens the dropoff signature screen only when OnResume counted dropoff subloads; the
        /// other three handlers follow the same pattern with their own counters.
        /// </summary>
        void handleDropOffSignatures(object sender, EventArgs e)
        {
            if (numAwaitingSignatureDropoffs == 0)
                return;
            StartActivity(typeof(DropOffSignatureViewController));
        }

        void handleDropOffSelection(object sender, EventArgs e)
        {
            if (numAwaitingDropoff == 0)
                return;
            StartActivity(typeof(DropOffDestinationViewController));
        }

        void handlePickUpSelection(object sender, EventArgs e)
        {
            if (numAwaitingPickup == 0)
                return;
            StartActivity(typeof(PickUpOriginViewController));
          
        }

        void handlePickUpSignatures(object sender, EventArgs e)
        {
            if (numAwaitingSignaturePickup == 0)
                return;
            StartActivity(typeof(PickUpSignatureViewController));
        }

        /// <summary>
        /// Because OnCreate returns to Android at its first await, the platform can call OnResume
        /// before the rest of OnCreate has run. InitializeLoad therefore runs again here, and a
        /// failure just returns false without changing the screen.
        /// </summary>
        protected async override void OnResume()
        {
			base.OnResume ();
			await UIHelper.PromiseAsync<bool>(this, "Loading", "Loading data. Please wait...",
                async  ()=>
                {
                    try
                    {
                        await InitializeLoad();
                        return true;
                    }catch(Exception )
                    {
                        return false;
                    }
                }
                ,(success)=>
                {
                    if (success)
                    {
                         // An empty load sends the user back to the load list with ClearTop, but
                         // the code below still runs and sets the counters.
                         if (TMSConnector.SelectedLoad.VehiclesOnLoad.Count == 0) 
                         {
                             // go back to loads
                             Intent HomeIntent = new Intent(this.ApplicationContext, typeof(LoadListSwipeController));
                             HomeIntent.AddFlags(ActivityFlags.ClearTop);
                             StartActivity(HomeIntent);
                         }

                         numAwaitingPickup = TMSConnector.SelectedLoadPickup.Count;
                         numAwaitingDropoff = TMSConnector.SelectedLoadDropoff.Count;
                         // Each subload counts as two signatures: 3 dropoff subloads show 6.
                         numAwaitingSignatureDropoffs = TMSConnector.SelectedLoad.SubloadsDropoff.Count*2;
                         numAwaitingSignaturePickup =  TMSConnector.SelectedLoad.SubloadsPickup.Count*2;
                         // A null view here means OnCreate has not yet reached its FindViewById
                         // calls, so the view is looked up now rather than skipped.
                         if (pickUpsNumberTxt != null)
                             pickUpsNumberTxt.Text = numAwaitingPickup.ToString();
                         else
                         {
                             pickUpsNumberTxt = (TextView)FindViewById(Resource.Id.selectedPickupsNumberId);
                             pickUpsNumberTxt.Text = numAwaitingPickup.ToString();
                         }

                         if (dropOffsNumberTxt != null)
                             dropOffsNumberTxt.Text = numAwaitingDropoff.ToString();
                         else
                         {
                             dropOffsNumberTxt = (TextView)FindViewById(Resource.Id.selectedDropoffsNumberId);
                             dropOffsNumberTxt.Text = numAwaitingDropoff.ToString();
                         }

                         if (pickUpSigNumberTxt != null)
                             pickUpSigNumberTxt.Text = numAwaitingSignaturePickup.ToString();
                         else
                         {
                             pickUpSigNumberTxt = (TextView)FindViewById(Resource.Id.selectedPickupsSigNumberId);
                             pickUpSigNumberTxt.Text = numAwaitingSignaturePickup.ToString();
                         }

                         if (dropOffSigNumberTxt != null)
                             dropOffSigNumberTxt.Text = numAwaitingSignatureDropoffs.ToString();
                         else
                         {
                             dropOffSigNumberTxt = (TextView)FindViewById(Resource.Id.selectedDropoffsSigNumberId);
                             dropOffSigNumberTxt.Text = numAwaitingSignatureDropoffs.ToString();
                         }

                        Dictionary<string, List<string>> listData = populateList();
                        // When the adapter does not exist yet, OnCreate builds it later from its
                        // own populateList call, so skipping the refresh here loses nothing.
                        if (adapter != null)
                          adapter.SetData(listData);
                    }
                });
        }

        /// <summary>
        /// Uses the VIN as the header, or "VIN (ID)" when that VIN appears more than once: two
        /// vehicles with VIN X and IDs 7 and 9 become "X (7)" and "X (9)". Each child is a
        /// "Label;value" string, followed by the VIEW_DETAIL_BUTTON marker. Dictionary.Add throws
        /// if two headers come out equal.
        /// </summary>
        Dictionary<string, List<string>> populateList()
        {
                System.Collections.Generic.Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
                foreach (Evmetor.Android.Model.Vehicle vehicle in TMSConnector.SelectedLoad.VehiclesOnLoad)
                {
                    int vinCount = 0;
                    vinCount = TMSConnector.SelectedLoad.VehiclesOnLoad.Where(v => v.VIN == vehicle.VIN).Count();
                    string vinInfo = vinCount > 1 ? string.Format("{0} ({1})", vehicle.VIN, vehicle.ID) : vehicle.VIN;
                    dict.Add(vinInfo,new List<string>(){"Year;" + vehicle.Year, 
                                                        "Make;" + vehicle.Make, 
                                                        "Model;" + vehicle.Model, 
                                                        "Weight;" + vehicle.Weight + " ILBS",
                                                        UIHelper.KeyValueExpandableListAdapter.VIEW_DETAIL_BUTTON
                                });
                }
                return dict;
            }
        
        /// <summary>
        /// Lists plain VIN strings, and the row position doubles as the item id.
        /// </summary>
        public class VinsAdapter : BaseAdapter<string>
        {
            Activity context;
            List<string> vins = new List<string>();
            public VinsAdapter(Activity context, List<string> vins)
            {
                this.context = context;
                this.vins = vins;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override string this[int position]
            {
                get
                {
                    return vins[position];
                }

            }

            public override int Count
            {
                get
                {
                    return vins.Count;
                }
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                string vin = vins[position];
                // When Android passes a recycled row it is refilled instead of inflating a new
                // layout.
                View view = convertView; // re-use an existing view, if one is available
                if (view == null)
                {
                    // otherwise create a new one
                    view = context.LayoutInflater.Inflate(Resource.Layout.SelectedLoadButtonRow, null);
                }
                
                int rowBackgroundId = 0;
                // Rows alternate background by position parity: rows 0 and 2 get tableCell, and
                // rows 1 and 3 get tableCellAlt.
                if (position % 2 == 0)
                {
                    rowBackgroundId = Resource.Drawable.tableCell;
                }
                else
                {
                    rowBackgroundId = Resource.Drawable.tableCellAlt;
                }
                TextView view_vin_text = view.FindViewById<TextView>(Resource.Id.view_vin_text);
                view_vin_text.SetBackgroundResource(rowBackgroundId);
                view_vin_text.Text = vin;
                view_vin_text.SetPadding(0, 10, 0, 10);
                return view;
            }
        }

        #region Menu
        /// <summary>
        /// Returning true makes Android show the inflated main_activity menu.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.main_activity, menu);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

			switch (id)
			{
				case Resource.Id.action_sign_out:
					// Sign-out clears shouldSavePassword and saves the driver record; the login page
					// is brought back to the top with ClearTop.
					TMSConnector.LogoutDriver();
					Intent HomeIntent = new Intent(this.ApplicationContext, typeof(RootPageController));
					HomeIntent.AddFlags(ActivityFlags.ClearTop);
					StartActivity(HomeIntent);
					break;

			}
			// The base handler still runs after sign-out, and it is the only path for every other
			// menu item.
			return base.OnOptionsItemSelected (item);
        }
        #endregion
    }
}
