/*
 * Lists the distinct origins of the selected load's pickup vehicles in sorted order. Tapping one
 * records it in shared state and in preferences, opens the pickup table and closes this screen.
 * The two overrides supply the layout and the list view that the screen uses.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Origins")]	
	class PickUpOriginViewController : BasePickUpDropOffViewController
	{
		ListView  SubloadList;
		List<string> orderedOrigins;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			StickySubtitle.Text = "Select a pickup load to sign";
			// Sorting before Distinct keeps the origins in alphabetical order with each listed
			// once. If SelectedLoadPickup is null, the list is null.
			orderedOrigins = TMSConnector.SelectedLoadPickup?.OrderBy (v => v.Origin).Select (v => v.Origin).Distinct().ToList();

			UIHelper.OneLineListAdapter adapter = new UIHelper.OneLineListAdapter(this, Resource.Layout.StickyListItem, orderedOrigins);

			SubloadList = GetListView ();
			SubloadList.Adapter = adapter;
			SubloadList.ItemClick += SubloadList_ItemClick;

		}

		public void SubloadList_ItemClick (Object sender, AdapterView.ItemClickEventArgs e)
		{
			/* Get the origin we've selected */
			TMSConnector.SelectedOrigin = orderedOrigins[e.Position - 1];
			SharedPreferenceHelper helper = new SharedPreferenceHelper(this);
			// PickUpTableViewController reads this key back when shared state has lost the origin.
			helper.Add ("SelectedOrigin", TMSConnector.SelectedOrigin);
			/* open up loads window */
			Intent intent = new Intent (this, typeof(PickUpTableViewController));
			StartActivity(intent);
			Finish ();
		}

		public override int GetLayoutView ()
		{
			return Resource.Layout.PickUpLoadSelection;
		}

		public override ListView GetListView ()
		{
			return FindViewById<ListView> (Resource.Id.LoadSelectionList);
		}
	}
}
