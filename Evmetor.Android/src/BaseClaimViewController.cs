/*
 * Base screen for each step of a claim workflow: a subclass supplies its code table and item-click
 * handler, and this class lists the codes and tracks progress. TMSConnector.ClaimControllers holds
 * one entry per step type with a visited flag. OnCreate marks the running type as visited, and
 * StartNextClaimController opens the first unvisited step, or the submit screen once none remain.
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
    [Activity(Label = "BaseClaimViewController")]
    public abstract class BaseClaimViewController : BaseTMSActivity
    {
		protected ListView ClaimList;
		/// <summary>
		/// Keyed by int; in each value, Item1 is shown as the code and Item2 as its description.
		/// </summary>
		protected Dictionary<int, Tuple<string, string>> Codes = null;
        

        public abstract Dictionary<int, Tuple<string, string>> GetClaimCode ();
        public abstract void ClaimList_ItemClick(object sender, AdapterView.ItemClickEventArgs e);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView (Resource.Layout.ClaimTypeListView);
			Codes = GetClaimCode ();
            ClaimList = FindViewById<ListView>(Resource.Id.claimTypeListView);

            // First throws if the running subclass type has no entry in ClaimControllers, so every
            // concrete claim screen must be registered there.
            CustomTuple<Type, bool> currentController = TMSConnector.ClaimControllers.
                                                                                                   Where (c => c.Item == GetType ())
                                                                                                   .First();
            currentController.Item2 = true;

			List<string> Codes_names = new List<string> ();

			foreach (var claim in Codes.Values)
			{
				// For example, a value ("4", "Scratch") becomes the row "4) Scratch"; rows follow
				// the dictionary's enumeration order.
				Codes_names.Add( string.Format("{0}) {1}", claim.Item1, claim.Item2 ) );

			}
			ClaimList.Adapter = new UIHelper.OneLineAlternateListAdapter (this, Resource.Layout.SimpleAlternateListRow, Resource.Layout.CellText, Codes_names);
			ClaimList.ItemClick += ClaimList_ItemClick;
        }

        /// <summary>
		/// Starts the next ClaimController type in the workflow unless otherwise indicated.
        /// </summary>
		protected void StartNextClaimController()
        {
			CustomTuple<Type, bool> nextController = TMSConnector.ClaimControllers.Where (c => c.Item2 == false)
																						.DefaultIfEmpty (null)
																						.FirstOrDefault();

			// When another step is started, this activity stays on the back stack; only the
			// hand-off to the submit screen finishes it.
			if (nextController != null)
				StartActivity (new Intent (this, nextController.Item));
			else
			{
				StartActivity (new Intent (this, typeof(SubmitClaimViewController)));
				Finish ();
			}

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            switch (id)
            {
                // Logout clears the driver session and returns to the root page with ClearTop, and
                // the item still falls through to the base handler.
                case Resource.Id.logout:
                    TMSConnector.LogoutDriver();
                    var intent = new Intent(ApplicationContext, typeof(RootPageController));
                    intent.AddFlags(ActivityFlags.ClearTop);

                    StartActivity(intent);
                    break;

            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.LogoutMenu, menu);
            return true;
        }


    }


}
