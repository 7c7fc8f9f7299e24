/*
 * Shows a small dialog with an email field and two buttons, and passes the typed text to the
 * caller-supplied handler that matches the pressed button. OnCreateDialog inflates the layout,
 * keeps the three views in fields and wires both buttons. Each click handler raises its own
 * delegate and then dismisses the dialog.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Evmetor.Android
{
    [Activity(Label = "Add Dealer Email")]
    public class AddDealerEmailController : DialogFragment
    {
        private EditText emailText;
        private Button addDealerButton;
        private Button addOtherButton;


        /// <summary>
        /// Both delegates are public fields, not events, and either may stay null, in which case
        /// its button only closes the dialog. The string passed is the raw EditText content, which
        /// can be empty.
        /// </summary>
        public EventHandler<string> AddDealerClicked;
        public EventHandler<string> AddOtherClicked;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.AddDealerEmailDialogView, null);
            emailText = view.FindViewById<EditText>(Resource.Id.dealerEmailEditText);
            addDealerButton = view.FindViewById<Button>(Resource.Id.addDealerButton);
            addOtherButton = view.FindViewById<Button>(Resource.Id.addOtherButton);
            addDealerButton.Click += AddDealerButton_Click;
            addOtherButton.Click += AddOtherButton_Click;
            builder.SetTitle("Add New Email");
            builder.SetView(view);
            return builder.Create();
        }

        void AddOtherButton_Click(object sender, EventArgs e)
        {
            if (AddOtherClicked != null)
            {
                AddOtherClicked(this, emailText.Text);
            }
            Dialog.Dismiss();
        }

        void AddDealerButton_Click(object sender, EventArgs e)
        {
            if (AddDealerClicked != null)
            {
                AddDealerClicked(this, emailText.Text);
            }
            Dialog.Dismiss();

        }

    }
}
