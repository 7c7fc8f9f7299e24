/*
 * Shows a dialog that lists, for one of the driver's loads, each origin-to-destination route with
 * the VINs travelling on it. The caller passes the load's index in DriverLoads through the bundle.
 * Routes are built as text, sorted by origin and de-duplicated, then the matching VINs are
 * gathered for each route.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
    class LoadListDetailFragment : DialogFragment
    {
        ListView list;

        /// <summary>
        /// The bundle should carry "position". Bundle.GetInt returns 0 when the key is missing,
        /// which would show the first load.
        /// </summary>
        public static LoadListDetailFragment NewInstance(Bundle bundle)
        {
            var dialogFragment = new LoadListDetailFragment();
            dialogFragment.Arguments = bundle;
            return dialogFragment;
            
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity)
                       .SetTitle("Details")
                       .SetPositiveButton("OK", (c, d) => { })
                       .SetIcon(Resources.GetDrawable(Resource.Drawable.loads_icon_30));
            var inflater = Activity.LayoutInflater;
            var view = inflater.Inflate(Resource.Layout.LoadDetailsDialog, null);

            var args = Arguments;
            var position = args.GetInt("position");

            list = view.FindViewById<ListView>(Resource.Id.loadDetailsList);

            var data = new List<Tuple<string, string>>();
            // Sorting happens before Distinct, so routes are grouped by origin. For example,
            // vehicles A→B, A→C and A→B give two rows: "From A to B" and "From A to C".
            var routes = TMSConnector.DriverLoads[position].VehiclesOnLoad.OrderBy(V => V.Origin).Select(V => "From " + V.Origin + " to " + V.Destination).Distinct().ToList();
            routes.ForEach(origToDest =>
            {
                var vinString = string.Empty;
                // Vehicles are matched by rebuilding the same route text. With VIN1 and VIN2 on
                // A→B, the second row value is "VIN1\nVIN2\n", with a newline after each VIN.
                var vins = TMSConnector.DriverLoads[position].VehiclesOnLoad.Where(V => "From " + V.Origin + " to " + V.Destination == origToDest).Select(V => V.VIN).ToList();
                vins.ForEach(V =>
                {
                    vinString += V + "\n";
                });
                data.Add(Tuple.Create(origToDest, vinString));
            });
            // Each tuple gives one row: the route string and its newline-separated VIN list.
            list.Adapter = new UIHelper.SimpleListAdapter(Activity, Resource.Layout.LoadDetailsDialogItem, data);
            

            builder.SetView(view);
            return builder.Create();
        }
    }
}
