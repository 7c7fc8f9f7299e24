namespace Evmetor.Android
{
	using System;
	using System.Collections.Generic;
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
	using global::Android.Runtime;
	using global::Android.Util;
	using global::Android.Views;
	using global::Android.Widget;
	using Evmetor.Android.Model;
	using Evmetor.Android.Utility;
	using global::Android.Graphics;

	[Activity(Label = "Loads")]
	internal class LoadListSwipeController : BaseTMSActivity
	{
		private ListView listView;
		private ListSwipeAdapter listViewAdapter;

		/*
		 * Method run when controller is created and starts loading data
		 *
		 *  @param savedInstanceState - Activity state passed from the calling activity. Contains data from the previous state
		 */
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView (Resource.Layout.LoadListView);

			// Grab ListView object from the UI
			listView = FindViewById<ListView> (Resource.Id.LoadListViewSwipe);
			// Create an array adapter to populate the contents of the loads list

			// Set the default loads to the synced drivers loads

			if (TMSConnector.DriverLoads == null)
			{
				TMSConnector.getLoadsSync (this);
			}

			listViewAdapter = new ListSwipeAdapter(this);
			listView.Adapter = listViewAdapter;
			listView.ItemClick += ListView_ItemClick;
			// Set listview item click
			// Everything that needs to happen when the list item is clicked goes in here

			// Set the list view empty view to the textview declared in the view xml file. This will show when there are no items in the list view
			listView.EmptyView = FindViewById<TextView>(Resource.Id.LoadListViewEmptyTextView);
		}

		/*
		 * Method run when controller is resumed (often after navigating back from a subview controller)
		 */
		protected override void OnResume()
		{
			base.OnResume();
			// Without a connection the base has finished this screen, and there is nothing to fetch.
			if (IsFinishing) return;

			// 
			// Important: The data is already loaded into the page from the OnCreate method
			// To refresh the list, call the refreshLoad() method to update the data then call  the notifyDatasetChanged
			// method on the listview, which will re-render the view with the updated data

			// Refresh Loads
			listViewAdapter.refreshLoads ();
		}

		void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			bool proceed = true;
			int position = e.Position;


			// The tapped row's own swipe layout tells whether its options are open.
			var swipe = e.View.FindViewById<AndroidSwipeLayout.SwipeLayout> (Resource.Id.swipe);
			// A tap while the row's options are swiped open does not open the load.
			if (swipe.OpenStatus == AndroidSwipeLayout.SwipeLayout.Status.Close) 
			{
							
				//Check the pulldown state to determine if we clicked the pulldown button to open and close the options
				//This is a bit of a catch so it doesnt open the load when you try to open and close the list
				if (proceed) 
				{
					// The selected load is taken from TMSConnector.DriverLoads by row position, so
					// the adapter's list and that list must hold the same loads in the same order.
					TMSConnector.SelectedLoad = TMSConnector.DriverLoads[position];

					SharedPreferenceHelper shPref = new SharedPreferenceHelper(this);
					// The row position is stored so ManifestViewController can pick the same load
					// again after TMSConnector.SelectedLoad has been lost.
					shPref.Add("SelectedLoadPosition", position);
					Log.Debug("TMSLogger", String.Format("SelectedLoadPosition {0}", position));

					TMSConnector.setSelectedLoad ();


					// A load opens its details once the manifest is signed or when no signature is
					// needed; any other load goes to the manifest first.
					if (TMSConnector.SelectedLoad.isManifestSigned || !TMSConnector.DriverLoads[position].requiresManifestSignature) 
					{
						// Create a new click event. This is a intent which can do stuff like launch new views
						Intent loadSegue = new Intent(this, typeof(SelectedLoadViewController));

						// Run the intent
						StartActivity(loadSegue);

					}

					else if (!TMSConnector.SelectedLoad.isManifestSigned && TMSConnector.DriverLoads[position].requiresManifestSignature)
					{
						Intent loadSegue = new Intent(this, typeof(ManifestViewController));
						StartActivity(loadSegue);
					}

				}
				else
					proceed = true;

			} else 
			{
				proceed = false;
			}

		}

		/*
		* Allows you to define options that will show up in the top bar. Refer to the R.Menu.DriverListTopMenu.xml file
		* to determine the options which are available
		*/
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			base.MenuInflater.Inflate(Resource.Menu.DriverListTopMenu, menu);
			return true;
		}

		/*
		* Runs the set of commands that happen when you either go back or click one of the options defined in the 
		* menu file in OnCreateOptionsMenu. 
		*
		* Note: If you add an option to the dropdown and want actions to occur when you select, 
		* you must add the corresponding event in the case statement and tell it what to do.
		*/
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{

				case global::Android.Resource.Id.Home:
					// Leaving this screen turns off saved passwords, the same as logging out.
					TMSConnector.CurrentDriver.shouldSavePassword = false;
					Finish ();
					break;

				case Resource.Id.LogoutButton:
					// Logout button, the code after handles the logic for resetting everything, just have to navigate back
					TMSConnector.LogoutDriver();

					// Create a new intent to run after the switch statement (kind of like a segue in iOS)
					var logoutIntent = new Intent(base.ApplicationContext, typeof(RootPageController));
					// ClearTop removes the activities above RootPageController, so Back cannot
					// return to the load screens after logout.
					logoutIntent.AddFlags (ActivityFlags.ClearTop);
					StartActivity (logoutIntent);
					break;

				case Resource.Id.AllSealsSealScanButton:
					// Seal scan button
					var sealScanIntent = new Intent(base.ApplicationContext, typeof(HistoricalLoadViewController));
					StartActivity(sealScanIntent);
					break;
			}

			// https://developer.xamarin.com/guides/android/user_interface/menus/
			return base.OnOptionsItemSelected(item);
		}
	}


	/// <summary>
	/// Adapter for the swipeable load rows. It reads from the list held in
	/// TMSConnector.DriverLoads.
	/// </summary>
	internal class ListSwipeAdapter : AndroidSwipeLayout.Adapters.BaseSwipeAdapter
	{
		Activity context;
		List<Load> loads;

		public ListSwipeAdapter(Activity context)
		{
			this.context = context;
			// The adapter keeps the same List instance as TMSConnector.DriverLoads, so clearing
			// one clears the other.
			loads = TMSConnector.DriverLoads;
		}

		/// <summary>
		/// Fetches the loads again and copies them into the adapter's list, then redraws the rows.
		/// </summary>
		public void refreshLoads()
		{
			// Reload the loads
			TMSConnector.getLoadsSync (context);

			// Log the results
			Log.Debug("TMSLogger", String.Join(",", TMSConnector.DriverLoads));

			// Clear the loads value
			loads.Clear();
			// Reinsert data 
			loads.AddRange(TMSConnector.DriverLoads);

			// Tell the list to refresh the items 
			NotifyDataSetChanged();
		}

		public override int Count
		{
			get
			{
				return loads.Count;
			}
		}

		public override void FillValues(int position, View convertView)
		{
			// A reused row shows another load, so its buttons read the position kept here.
			convertView.Tag = position;
			var load = loads[position];
			// Set Title
			var titleView = convertView.FindViewById<TextView>(Resource.Id.LoadRowLoadNumberTextView);
			titleView.Text = String.Format("Load: {0}", load.LoadID);

			var detailView = convertView.FindViewById<TextView>(Resource.Id.LoadRowVINCountTextView);
			// These two branches cover every case, so the last else never runs.
			if (load.isManifestSigned || !load.requiresManifestSignature)
			{
				detailView.Text = String.Format("{0} VINs", load.VINCount);
				detailView.SetTextColor(global::Android.Graphics.Color.DarkGray);
			}
			else if (!load.isManifestSigned && load.requiresManifestSignature)
			{
				detailView.Text = String.Format("View now");
				detailView.SetTextColor(global::Android.Graphics.Color.DeepPink);
			}
			else
			{
				detailView.Text = "Pulldown to check";
			}
		}

		public override View GenerateView(int position, ViewGroup parent)
		{
			// Each time a new item (row) is required, this generate view method is called. This is because there are 
			// no reusable items.

			// Item contents are handled in the FillValues method above. 
			// If they are set here, they will require a complete reload of the page to get the changes to be reflected

			// Grab item layout from the view xml
			global::Android.Views.View view = context.LayoutInflater.Inflate (Resource.Layout.LoadListRowSwipe, null);

			// Set Row Background 
			int backgroundId = 0;
			int chevronId = 0;
			// Rows alternate background and chevron: even positions (0, 2, ...) use the first set,
			// odd positions the second.
			if (position % 2 == 0)
			{
				backgroundId = Resource.Drawable.TableHighlight;
				chevronId = Resource.Drawable.Chevron;
			}
			else
			{
				backgroundId = Resource.Drawable.TableHighlight2;
				chevronId = Resource.Drawable.Chevron2;
			}
			var content = view.FindViewById<RelativeLayout>(Resource.Id.LoadRowContent);
			content.SetBackgroundResource(backgroundId);
			content.SetPadding(20, 20, 20, 20);

			var chevronImage = view.FindViewById<ImageView>(Resource.Id.LoadRowContentImageView);
			chevronImage.SetImageResource(chevronId);

			//SwipeLayout
			var swipeLayout = view.FindViewById<AndroidSwipeLayout.SwipeLayout>(Resource.Id.swipe);
			swipeLayout.SetShowMode(AndroidSwipeLayout.SwipeLayout.ShowMode.LayDown);

			var leftView = view.FindViewById(Resource.Id.left);
			swipeLayout.AddDrag (AndroidSwipeLayout.SwipeLayout.DragEdge.Left, leftView);

			//Add a listener.
			var detailsButton = view.FindViewById<Button>(Resource.Id.LoadRowPullDownOpen);
			// Rows are reused for other positions, so each handler reads the row's current position
			// from the view's tag, which FillValues sets.
			detailsButton.Click += (object sender, EventArgs eventArgs) => 
				{
					var transaction = context.FragmentManager.BeginTransaction();
					var prev = context.FragmentManager.FindFragmentByTag("dialog");

					if (prev != null)
					{
						// Any open detail dialog is removed first, so only one fragment tagged
						// "dialog" is shown at a time.
						transaction.Remove(prev);
					}
						
					transaction.AddToBackStack(null);

					var args = new Bundle();
					args.PutInt("position", (int) view.Tag);
					var fragment = LoadListDetailFragment.NewInstance(args);

					fragment.Show(transaction, "dialog");
				};


			var manifestButton = view.FindViewById<Button>(Resource.Id.LoadRowPullDownManifest);
			manifestButton.Click += (object sender, EventArgs eventArgs) =>
				{
					// The manifest screen reads TMSConnector.SelectedLoad, so it must be set
					// before the activity starts.
					TMSConnector.SelectedLoad = TMSConnector.DriverLoads[(int) view.Tag];
					Intent loadSegue = new Intent(context, typeof(ManifestViewController));
					context.StartActivity(loadSegue);
				};

			var bolButton = view.FindViewById<Button>(Resource.Id.LoadRowPullDownBOL);
			bolButton.Click += (object sender, EventArgs eventArgs) =>
			{
				Intent loadSegue = new Intent(context, typeof(BOLViewController));
				loadSegue.PutExtra("LOADID", TMSConnector.DriverLoads[(int) view.Tag].LoadID);
				context.StartActivity(loadSegue);
			};

			return view;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// No item objects are handed out; rows are filled from the loads list by position.
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int GetSwipeLayoutResourceId(int position)
		{
			return Resource.Id.swipe;
		}
	}
}
