/*
 * Lists the damage claims of the selected vehicle, one row per claim. Each claim's stored codes
 * are turned into display text through TMSConnector's lookup tables, and the result is bound to a
 * simple two-text adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity(Label = "Damages")]
	public class ClaimListTableViewController : BaseTMSActivity
	{
		private ListView DamageList;



		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.ClaimsListView);
			List<Tuple<string, string>> mydataset = populateList ();
			DamageList = FindViewById<ListView> (Resource.Id.damageListView);
			DamageList.Adapter = new UIHelper.SimpleListAdapter (this, Resource.Layout.DamageRow, mydataset);
		}

		private List<Tuple<string, string>> populateList ()
		{
			List<Tuple<string, string>> output = new List<Tuple<string, string>> ();
			foreach (ClaimInfo claim in TMSConnector.SelectedVehicle.Claims) {
				// Each lookup takes the first table entry whose Item1 matches the claim's code and
				// shows its Item2. A null code shows empty text, and a code with no match makes
				// First throw.
				var type = claim.DamageType == null ?
					string.Empty :
				                          TMSConnector.DamageTypes.Where (d => d.Value.Item1 == claim.DamageType).First ().Value.Item2
					;

				var area = claim.DamageArea == null ?
				          string.Empty : TMSConnector.DamageAreas.Where (d => d.Value.Item1 == claim.DamageArea).First ().Value.Item2;

				var location = claim.InspectionLocation == null ? 
					  		string.Empty : 
					                          TMSConnector.InspectionLocations.Where (d => d.Value.Item1 == claim.InspectionLocation).First ().Value.Item2;

				// Type and area are joined with no separator, so "Dent" and "Door" give "DentDoor"
				// beside the location.
				output.Add(new  Tuple<string, string> (location, type + area));
			}

			return output;
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.LogoutMenu, menu);
			return true;
		}
	}
}
