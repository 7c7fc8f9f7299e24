/*
 * Collects an email address and asks CrownWebService to send the load's documents there, naming
 * them Departure or Delivery from the WORKFLOW extra. A dialog fragment offers four labels; when
 * it is dismissed it raises DialogClosed with the chosen label, and the activity copies the
 * matching address from TMSConnector's email tables into the text box. Submit checks the address
 * against a pattern, sends it under a progress dialog and returns to SelectedLoadViewController.
 * Cancel returns without sending.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Email")]
	public class EmailListController : BaseTMSActivity
	{
		TextView fillEmailAddress;
		EditText editEmail;
		Button submitButton;
		Button cancelButton;
		string workFlow;
		string locationType;
		string locationCode;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.Email);
			// Missing extras default to PICKUP for the workflow and to empty strings for the
			// location code and type.
			workFlow = Intent.GetStringExtra ("WORKFLOW") == null ? "PICKUP" : Intent.GetStringExtra ("WORKFLOW");
			locationCode = Intent.GetStringExtra ("CODE") == null ? "" : Intent.GetStringExtra ("CODE");
			locationType = Intent.GetStringExtra ("TYPE") == null ? "" : Intent.GetStringExtra ("TYPE");

			fillEmailAddress = FindViewById<TextView> (Resource.Id.fillEmailAddress);
			fillEmailAddress.Click += FillEmailAddress_Click;
			editEmail = FindViewById<EditText> (Resource.Id.editDocumentEmail);

			submitButton = FindViewById<Button> (Resource.Id.submitButton);
			submitButton.Click += (object sender, EventArgs e) => {
				string entered = editEmail.Text.Trim ();
				if (string.IsNullOrWhiteSpace (entered) || (!Regex.IsMatch (entered, 
					"^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$",
					RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds (500)))) {
					UIHelper.ShowAlertDialog (this, "Invalid Email", 
						"It appears you have entered an invalid email. Check the address you typed in and try again.",
						"OK", () => {
						});
				} else {
					UIHelper.ShowProgressBar (this, "Processing", "Please wait...", () => {
						// Only PICKUP maps to Departure; any other workflow value sends Delivery.
						new CrownWebService (this).EmailDocuments (workFlow == "PICKUP" ? "Departure" : "Delivery", entered, locationCode, locationType);
					}, () => {
						StartActivity (new Intent (this, typeof(SelectedLoadViewController)));
						Finish ();
					});
				}
			};

			cancelButton = FindViewById<Button> (Resource.Id.cancelButton);
			cancelButton.Click += (object sender, EventArgs e) => {
				StartActivity (new Intent (this, typeof(SelectedLoadViewController)));
				Finish ();
			};
		}

		void FillEmailAddress_Click (object sender, EventArgs e)
		{
			// Create and show the dialog.
			FragmentTransaction ft = FragmentManager.BeginTransaction ();
			// An earlier dialog under the same tag is removed first, so only one list is shown.
			Fragment prev = FragmentManager.FindFragmentByTag ("Email");
			if (prev != null) 
			{
				ft.Remove (prev);
			}
			ft.AddToBackStack (null);

			// Create and show the dialog.
			EmailListFragController newFragment = new EmailListFragController ();
			newFragment.DialogClosed += EmailFrag_DialogClosed;
			newFragment.Show (ft, "Email");
		}

		void EmailFrag_DialogClosed (object sender, String e)
		{
			// importantEmails wins when both tables hold the label; if neither holds it, the text
			// box keeps what was typed.
			if (TMSConnector.importantEmails.ContainsKey (e)) {
				editEmail.Text = TMSConnector.importantEmails [e];
			} else if (TMSConnector.OtherEmails.ContainsKey (e)) {
				editEmail.Text = TMSConnector.OtherEmails [e];
			} 

		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.driver_settings_menu, menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int itemId = item.ItemId;
			switch (itemId) {
			case Resource.Id.logout:
				TMSConnector.LogoutDriver();
				Intent logoutIntent = new Intent (ApplicationContext, typeof(RootPageController));
				logoutIntent.AddFlags (ActivityFlags.ClearTop);
				StartActivity (logoutIntent);
				break;
			}
			return base.OnOptionsItemSelected (item);
		}
	}

	[Activity (Label = "EmailListFragController")]
	public class EmailListFragController : DialogFragment
	{
		/// <summary>
		/// The empty default handler lets OnDismiss raise the event even when nothing has
		/// subscribed.
		/// </summary>
		public event EventHandler<String> DialogClosed = delegate { };

		String Selected = string.Empty;
		String[] choices = {
			"My Email",
			"Origin Email",
			"Destination Email",
			"Boss Email"
			};

		public override void OnDismiss (IDialogInterface dialog)
		{
			base.OnDismiss (dialog);
			// Raised on every dismissal, carrying the last tapped label, or an empty string if
			// none was tapped.
			DialogClosed (this, Selected);
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder (Activity)
				.SetTitle ("Fill With Email Address")
				.SetItems (choices, (sender, args) => {
					Selected = choices [args.Which];
					Log.Debug ("TMSLogger", Selected);
				});

			return builder.Create ();
		}
	}
}
