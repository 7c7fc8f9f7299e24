/*
 * Lists routes as rows, each holding a switch for every vehicle whose origin and destination match
 * that row's label, and tracks which VINs are switched on. Row labels come from the data list and
 * vehicles from source; a vehicle is placed by comparing its formatted route text with the label.
 * Each drawn switch row is kept in a table keyed by VIN, so EnableAllItems can set them all at
 * once.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;
using Evmetor.Android.Model;
using Android.Content.Res;
using Android.Graphics;
using static Evmetor.Android.Utility.UIHelper;

namespace Evmetor.Android
{
    class VehicleSelectionListAdapter : OneLineListAdapter
    {
        protected int childLayout;
        /// <summary>
        /// Holds the most recently drawn switch row for each VIN. A VIN is added only once its row
        /// has been drawn, so EnableAllItems reaches only those.
        /// </summary>
        Dictionary<string, LinearLayout> subviewLookUpTable = new Dictionary<string, LinearLayout>();
        List<string> selected = new List<string>();
		private List<Vehicle> source;

        public List<string> SelectedItems
        {
            get { return this.selected; }
        }

        public VehicleSelectionListAdapter(Activity context, int parentLayout, int childLayout, List<string> data, List<Vehicle> src) : base(context, parentLayout, data)
        {
            this.childLayout = childLayout;
            this.source = src;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var v = convertView;
            if (v == null)
                v = context.LayoutInflater.Inflate(this.layout, null);


            v.FindViewById<TextView>(Resource.Id.label).Text = data[position];

            var holder = v.FindViewById<LinearLayout>(Resource.Id.childHolder);

            // A recycled row still holds the previous row's switches, so they are removed before
            // this row's switches are added.
            holder.RemoveAllViews();

            // Append sub-views
            foreach (Vehicle vehicle in source)
            {
                string title = string.Format("From {0} To {1}", vehicle.Origin, vehicle.Destination);
                // The match is exact text, so a vehicle appears under a row only when its route
                // formats to that label, such as From A To B.
                if (title == data[position])
                {
					var subview = GenerateSubView(vehicle.VIN, vehicle.Make);
					holder.AddView(subview);

					var toggle = subview.FindViewById<Switch>(Resource.Id.toggleButton1);
					// A redrawn row shows the selection it had.
					toggle.Checked = selected.Contains(vehicle.VIN);
					// A vehicle with RemovalFlag 1 cannot be switched on, either by a tap or by
					// select-all.
					if(vehicle.RemovalFlag == 1)
					{
						toggle.Enabled = false;
					}
					toggle.Click += (sender, e) => {
                        // Each tap writes the switch state to the vehicle and keeps the VIN in
                        // selected only while the switch is on.
                        vehicle.IsReadyForStatusChange = toggle.Checked;
                        if (toggle.Checked)
                        {
                            selected.Add(vehicle.VIN);
                        }
                        else
                        {
                            selected.Remove(vehicle.VIN);
                        }
                    };

                    // A redraw replaces the stored row, so the table points at the switch now on
                    // screen.
                    if (!subviewLookUpTable.ContainsKey(vehicle.VIN))
                        subviewLookUpTable.Add(vehicle.VIN, subview);
                    else
                        subviewLookUpTable[vehicle.VIN] = subview;
                    }
                }
            return v;
            
            }

        public void EnableAllItems(bool isChecked)
        {
            foreach (var entry in subviewLookUpTable)
            {
                var childToggle = entry.Value.FindViewById<Switch>(Resource.Id.toggleButton1);
                // Disabled switches are always left unchecked, so select-all skips removal-flagged
                // vehicles; the selection then holds exactly the switches that are on.
                childToggle.Checked = childToggle.Enabled && isChecked;
                // Removing first keeps at most one entry per VIN, however often this runs.
                selected.Remove(entry.Key);
                if (childToggle.Checked)
                    selected.Add(entry.Key);
            }
        }

        private LinearLayout GenerateSubView(string text1, string text2)
        {
            var subview = (LinearLayout)context.LayoutInflater.Inflate(this.childLayout, null);

            var childLabel = subview.FindViewById<TextView>(Resource.Id.childLabel);
            childLabel.Text = text1;

            var childClue = subview.FindViewById<TextView>(Resource.Id.childClue);
            childClue.Text = text2;

            return subview;
        }
    }
}
