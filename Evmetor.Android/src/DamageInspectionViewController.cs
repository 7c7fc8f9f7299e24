/*
 * Four list activities each let the driver choose one code for a damage claim. Each hands its code
 * table from TMSConnector to the base class through GetClaimCode. When a row is tapped, it writes
 * that row's code (Item1) and description (Item2) into its own pair of TMSConnector selection
 * fields, starts the next claim screen and closes. Later screens read these choices back from
 * TMSConnector, not from intent extras.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Claim")]
	public class InspectionLocationController : BaseClaimViewController
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}


		/// <summary>
		/// The table returned here is what this picker lists; the other three pickers differ only
		/// in which table they return and which selection fields they fill.
		/// </summary>
		public override Dictionary<int,Tuple<string,string>> GetClaimCode ()
		{
			return TMSConnector.InspectionLocations;
		}
		public override void ClaimList_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var position = e.Position;
			// Both fields are set before StartNextClaimController, so the next screen already sees
			// them; Finish then drops this picker, so Back skips it.
			TMSConnector.SelectedInspectionLocation = Codes[position].Item1;
			TMSConnector.SelectedInspectionLocationDescription = Codes [position].Item2;
			StartNextClaimController ();
			Finish ();
		}
	}

	[Activity (Label = "Damage Area")]
	public class DamageAreaController : BaseClaimViewController
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
 		}


		public override Dictionary<int,Tuple<string,string>> GetClaimCode ()
		{
			return TMSConnector.DamageAreas;
		}
		public override void ClaimList_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var position = e.Position;
			TMSConnector.SelectedDamageArea = Codes[position].Item1;
			TMSConnector.SelectedDamageAreaDescription = Codes [position].Item2;
			StartNextClaimController ();
			Finish ();
		}
	}


	[Activity (Label = "Damage Type")]
	public class DamageTypeController : BaseClaimViewController
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}


		public override Dictionary<int,Tuple<string,string>> GetClaimCode ()
		{
			return TMSConnector.DamageTypes;
		}
		public override void ClaimList_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var position = e.Position;
			TMSConnector.SelectedDamageType = Codes[position].Item1;
			TMSConnector.SelectedDamageTypeDescription = Codes [position].Item2;
			StartNextClaimController ();
			Finish ();
		}
	}


	[Activity (Label = "Damage Severity")]
	public class DamageSeverityController : BaseClaimViewController
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}


		public override Dictionary<int,Tuple<string,string>> GetClaimCode ()
		{
			return TMSConnector.DamageSeverities;
		}
		public override void ClaimList_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var position = e.Position;
			TMSConnector.SelectedDamageSeverity = Codes[position].Item1;
			TMSConnector.SelectedDamageSeverityDescription = Codes [position].Item2;
			StartNextClaimController ();
			Finish ();
		}
	}
}
