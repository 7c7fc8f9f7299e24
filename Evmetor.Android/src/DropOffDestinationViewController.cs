/*
 * Lists each distinct drop-off destination of the selected load once, in sorted order. On a tap it
 * records the choice in TMSConnector and in shared preferences, then opens
 * DropOffTableViewController.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Evmetor.Android.Model;
using Android.Graphics;
using Android.Content;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Destinations")]
	class DropOffDestinationViewController : BasePickUpDropOffViewController
	{
		ListView SubloadList;

		List<string> orderedDestinations;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			StickySubtitle.Text = "Select a drop-off load to sign";
			// Sorting before Distinct keeps the sorted order: destinations B, A, B give [A, B]. If
			// SelectedLoadDropoff is null the list is null too.
			orderedDestinations = TMSConnector.SelectedLoadDropoff?.OrderBy (v => v.Destination).Select (v => v.Destination).Distinct ().ToList ();
						
			var adapter = new UIHelper.OneLineListAdapter(this, Resource.Layout.SimpleList, orderedDestinations);

			SubloadList = GetListView();

		    SubloadList.Adapter = adapter;
			SubloadList.ItemClick +=  SubloadList_ItemClick;
		}
			
		public override int GetLayoutView()
		{
		    return Resource.Layout.subload_list_view;
		}

		public override ListView GetListView()
		{
		    return FindViewById<ListView>(Resource.Id.subloadList);
		}

		void SubloadList_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The tapped position is shifted down by one, so position 1 selects
			// orderedDestinations[0].
			TMSConnector.SelectedDestination = orderedDestinations [e.Position-1];
			SharedPreferenceHelper  shared = new SharedPreferenceHelper(this);
			// DropOffTableViewController reads this key back when its TMSConnector state is empty.
			shared.Add("SelectedDestination", TMSConnector.SelectedDestination);

			Intent intent = new Intent(this,typeof(DropOffTableViewController));
		    StartActivity(intent);
			Finish();
		}
	}
}
