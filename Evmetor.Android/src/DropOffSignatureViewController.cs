/*
 * Shows each drop-off subload of the selected load as a title row plus its VINs. On a tap it
 * stores that subload in TMSConnector, saves its index to shared preferences and opens
 * GetDropOffSignaturesViewController.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Evmetor.Android.Model;
using System.Collections.Generic;
using Evmetor.Android.Utility;
using Android.Content;

namespace Evmetor.Android
{
	[Activity(Label = "Destinations")]
	class DropOffSignatureViewController : BasePickUpDropOffViewController
	{
		ListView SubloadList;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			StickySubtitle.Text = "Select a drop-off load to sign";

			var adapter = new UIHelper.SimpleListAdapter(this, Resource.Layout.subload_list_item, populateList());
			SubloadList = GetListView();

		    SubloadList.Adapter = adapter;
			SubloadList.ItemClick +=  SubloadList_ItemClick;
		}
			
		public void SubloadList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Rows come from populateList in SubloadsDropoff order, so position minus one maps
			// straight back to the same subload; position 1 is SubloadsDropoff[0].
			TMSConnector.SelectedSubloadDropoff = TMSConnector.SelectedLoad.SubloadsDropoff [e.Position-1];
			SharedPreferenceHelper shared = new SharedPreferenceHelper(this);
			// The index, not the subload itself, is persisted under this key.
			shared.Add("SelectedSubloadDropoffPosition",e.Position-1);

			Intent intent = new Intent(this,typeof(GetDropOffSignaturesViewController));
			StartActivity(intent);
            Finish();
		}

		#region data methods
		public List<System.Tuple<string,string>> populateList()
		{
			List<System.Tuple<string,string>> formattedString = new List<System.Tuple<string, string>>();
			foreach (var subload in TMSConnector.SelectedLoad.SubloadsDropoff)
			{
				string vins = string.Empty;
				foreach (var v in subload.VehiclesOnSubload) {
					// Each VIN ends with a newline, so vehicles V1 and V2 give "V1\nV2\n", and a
					// subload with no vehicles gives an empty string.
					vins =  vins + v.VIN + "\n";
				}
				formattedString.Add (System.Tuple.Create (string.Format ("FROM {0} TO {1}", subload.Origin, subload.Destination), vins));

			}

			return formattedString;
		}
		#endregion

		#region required methods
		public override int GetLayoutView()
		{
		    return Resource.Layout.subload_list_view;
		}

		public override ListView GetListView()
		{
		    return FindViewById<ListView>(Resource.Id.subloadList);
		}
		#endregion

	}
}
