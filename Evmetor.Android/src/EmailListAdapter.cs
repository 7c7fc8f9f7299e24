/*
 * Backs a list view with email entries: each row shows the address, a star for the primary
 * address, and a switch whose changes are written back into the item list. The list is held by
 * reference, so a caller that adds to it and calls RefreshData gets the new rows.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Evmetor.Android.Model;

namespace Evmetor.Android
{
    public class EmailListAdapter : BaseAdapter<EmailListItem>
    {
        /// <summary>
        /// Count and the indexer read this list on every call, so it must be non-null before the
        /// list view asks for rows.
        /// </summary>
        public List<EmailListItem> data { get; set; }
        Activity context;

        public EmailListAdapter(Activity context, List<EmailListItem> data) : base()
        {
            this.context = context;
            this.data = data;
        }

        public override EmailListItem this[int position]
        {
            get { return data[position]; }
        }

        public override int Count
        {
            get { return data.Count; }
        }

        /// <summary>
        /// The id is just the position, so it does not follow an entry when the list is replaced or
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public void RefreshData(List<EmailListItem> data)
        {
            this.data = data;
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Every call inflates a fresh row, so each switch handler below belongs to one row
            // view.
            View view = context.LayoutInflater.Inflate(Resource.Layout.EmailListItem, null);

            TextView textView = view.FindViewById<TextView>(Resource.Id.EmailItemText);
            textView.Text = data[position].Email;

            //Show main email picture if the email is the main one
            ImageView imageView = view.FindViewById<ImageView>(Resource.Id.EmailItemImage);
            if (data[position].IsPrimaryEmail)
            {
                imageView.SetImageResource(global::Android.Resource.Drawable.StarBigOn);
            }
            else
            {
                imageView.SetImageResource(global::Android.Resource.Drawable.StarBigOff);
            }

            // Gather checkbox data in class on checked changed
            Switch emailSwitch = view.FindViewById<Switch>(Resource.Id.EmailItemCheckBox);
            emailSwitch.Checked = data[position].Checked;
            // The handler is attached after Checked is set, so that first assignment does not fire
            // it. Each later change flips the stored flag rather than copying e.IsChecked.
            emailSwitch.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) =>
            {
                data[position].Checked = !data[position].Checked;
                System.Diagnostics.Debug.Write("checked changed to " + data[position].Checked + " for " + position);
            };

            return view;
        }
    }
}
