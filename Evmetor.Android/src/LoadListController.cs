/*
 * Shows the driver's loads in a list and opens the next screen for a tapped load.
 * LoadListController binds a LoadAdapter to the list and has it refresh from the server on every
 * resume. The adapter reads its rows from the shared TMSConnector.DriverLoads list, which both
 * classes index by position. A tap copies the chosen load into TMSConnector.SelectedLoad. It then
 * opens the load's vehicles, or the manifest screen while a required manifest signature is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Evmetor.Android.Model;

namespace Evmetor.Android
{
    [Activity (Label = "Loads")]			
    public class LoadListController : BaseTMSActivity
    {
        ListView listView;
        LoadAdapter adapter;	

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView (Resource.Layout.LoadList);

            listView = FindViewById<ListView> (Resource.Id.load_list_view);
            adapter = new LoadAdapter (this);
            listView.Adapter = adapter;
            listView.ItemClick += handleListItemClicked;
            // The empty view takes the list's place whenever the adapter reports zero loads, for
            // example before the first refresh returns.
            listView.EmptyView = FindViewById<TextView> (Resource.Id.load_list_empty_view);
        }

        public override bool OnCreateOptionsMenu (IMenu menu)
        {
            MenuInflater.Inflate (Resource.Menu.Load, menu);
            return true;
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            // Refreshing here, and not only in OnCreate, picks up changes made on screens opened
            // from this list, such as a manifest just signed.
            updateLoadList ();
            listView.Invalidate ();
        }

        public void updateLoadList ()
        {
            // The lambda is async, so it yields at the await and resumes on the UI thread;
            // NotifyDataSetChanged then runs only after the new loads are in place.
            RunOnUiThread (async () => {
                if (adapter != null) {
                    await adapter.refreshLoads (); //async call to get loads from server
                    adapter.NotifyDataSetChanged ();
                }
            });
        }

        void handleListItemClicked (object obj, AdapterView.ItemClickEventArgs e)
        {
            // The id is the row position, because LoadAdapter.GetItemId returns the position, so
            // it indexes DriverLoads directly; this holds only while DriverLoads keeps the order
            // the adapter showed.
            int key = (int)e.Id;
            TMSConnector.SelectedLoad = TMSConnector.DriverLoads [key];
            TMSConnector.setSelectedLoad ();
            // A signed load, or one needing no signature, opens the load; an unsigned load that
            // needs a signature opens the manifest. The two tests cover every combination, so a
            // tap always opens one of the two screens.
            if (TMSConnector.SelectedLoad.isManifestSigned || !TMSConnector.DriverLoads [key].requiresManifestSignature) {
                Intent nextScreen = new Intent (this, typeof(SelectedLoadViewController));
                StartActivity (nextScreen);
            } else if (!TMSConnector.SelectedLoad.isManifestSigned && TMSConnector.DriverLoads [key].requiresManifestSignature) {
                Intent nextScreen = new Intent (this, typeof(ManifestViewController));
                StartActivity (nextScreen);
            }
        }
    }

    public class LoadAdapter : BaseAdapter<Load>
    {
        Activity context;
        List<Load> loads = new List<Load> ();

        public LoadAdapter (Activity context)
        {
            this.context = context;
            // The adapter starts from the connector's current list; refreshLoads reads the
            // property again after getLoads, so a list that getLoads replaced is also seen.
            loads = TMSConnector.DriverLoads;
        }

        public async System.Threading.Tasks.Task refreshLoads ()
        {
            await TMSConnector.getLoads (context);
            loads = TMSConnector.DriverLoads;
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public override Load this [int position] {
            get { return loads [position]; }
        }

        public override int Count {
            get { return loads.Count; }
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            Load load = loads [position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate (Resource.Layout.LoadCell, null);
            int backgroundID = 0;
            // Backgrounds alternate: positions 0, 2 and 4 take the even shape, and 1, 3 and 5 the
            // odd one.
            if (position % 2 == 0) {
                backgroundID = Resource.Drawable.shape_cell_even_state;                    
            } else {
                backgroundID = Resource.Drawable.shape_cell_odd_state;             
            }
            var relativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.load_cell_holder);                    
            relativeLayout.SetBackgroundResource (backgroundID);
            relativeLayout.SetPadding (20, 20, 20, 20);
            view.FindViewById<TextView> (Resource.Id.loadID).Text = "Load: " + load.LoadID;
            var textView = view.FindViewById<TextView> (Resource.Id.vins_left);
            // These are the same two tests as the tap handler uses, so a row reading "View
            // manifest now" is exactly one whose tap opens the manifest screen.
            if (load.isManifestSigned || !load.requiresManifestSignature) {
                textView.Text = load.VINCount + " VINs";
                textView.SetTextColor (global::Android.Graphics.Color.DarkGray); 
                Log.Debug ("TMSLogger", "MAKE CRAY");
            } else if (!load.isManifestSigned && load.requiresManifestSignature) {
                textView.Text = "View manifest now";
                textView.SetTextColor (global::Android.Graphics.Color.DeepPink); 
            } else {
                textView.Text = "Pulldown to check";
            }
            
            return view;
        }
    }
}
