/*
 * Lists the pickup subloads of the selected load, one row per origin with its VINs. Tapping a row
 * stores that subload in TMSConnector and in preferences, then opens
 * GetPickUpSignaturesViewController and finishes this activity. The layout and list view come from
 * the overrides of the base class.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Webkit;
using Android.Widget;
using System.IO;
using ZXing;
using Android.Content.PM;
using Android.Graphics;
using Android.Content.Res;
using com.refractored.components.stickylistheaders;
using Evmetor.Android.Model;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Evmetor.Android.androidServer;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
    [Activity (Label = "Origins")]			

	class PickUpSignatureViewController: BasePickUpDropOffViewController
    {
		ListView SubloadList;

        protected override void OnCreate (Bundle savedInstanceState)
        {
			base.OnCreate (savedInstanceState);

			StickySubtitle.Text = "Select a pickup load to sign";

			UIHelper.SimpleListAdapter adapter = new UIHelper.SimpleListAdapter (this, Resource.Layout.PickUpOriginListView, populateList());
			SubloadList = GetListView ();
			SubloadList.Adapter = adapter;

			SubloadList.ItemClick += SubloadList_ItemClick;
        }


		public void SubloadList_ItemClick(object sender, AdapterView.ItemClickEventArgs e){
			// List positions are shifted by one, so position 3 selects SubloadsPickup[2]; position
			// 0 is not a subload row.
			TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedLoad.SubloadsPickup[e.Position-1];

			var pref = new SharedPreferenceHelper (this);
			// Stored under the key that EPODReportViewController.InitializeSelectedLoad reads to
			// restore the pickup subload.
			pref.Add ("SelectedSubloadPickupPosition", e.Position - 1);
			Log.Debug ("TMSLogger", string.Format ("adding positon: {0}", e.Position - 1));

			var intent = new Intent (this, typeof(GetPickUpSignaturesViewController));
			StartActivity (intent);

			// Finishing removes this picker from the back stack, so Back from the signature screen
			// skips it.
			this.Finish ();
		}

		/// <summary>
		/// Builds one (origin, VINs) pair per pickup subload, in subload order.
		/// </summary>
		public List<Tuple<string, string>> populateList(){
			var subloads = TMSConnector.SelectedLoad.SubloadsPickup;
			var result = new List<Tuple<string, string>> ();
			foreach (Subload subload in subloads) {
				var vins = string.Empty;
				foreach (Vehicle v in subload.VehiclesOnSubload) {
					// Every VIN is followed by a newline, so vehicles A and B give "A\nB\n", and a
					// subload with no vehicles gives an empty string.
					vins += v.VIN + "\n";
				}
				result.Add (Tuple.Create(subload.Origin, vins));
			}
			return result;
		}

        public override int GetLayoutView ()
        {
			return Resource.Layout.PickUpOriginView;
        }

        public override ListView GetListView ()
        {
			return FindViewById<ListView> (Resource.Id.SubloadSimpleList);
        }
    }
}
