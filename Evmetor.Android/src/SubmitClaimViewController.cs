/*
 * Final step of a damage claim. It shows the inspection location, area, type and severity chosen
 * on earlier screens, taken from shared TMSConnector state. After the driver confirms, it checks
 * that all four are set and sends the claim under a progress dialog. Follow-up dialogs then offer
 * more damage, notes and pictures, or a return to VIN detail. Every outcome calls
 * ResetClaimControllers, including cancel, a failed check and a failed send.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "Submit Claim",MainLauncher = false)]			
	public class SubmitClaimViewController : BaseTMSActivity
	{
		TextView InspcLoc;
		TextView DamArea;
		TextView DamType;
		TextView DamSev;

		Button AddDamageButton;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.SubmitClaimLayout);

			

			InspcLoc = FindViewById<TextView> (Resource.Id.InspcLoc);
			DamArea = FindViewById<TextView> (Resource.Id.DamArea);
			DamType = FindViewById<TextView> (Resource.Id.DamType);
			DamSev = FindViewById<TextView> (Resource.Id.DamSev);

			AddDamageButton = FindViewById<Button> (Resource.Id.AddDamageButton);

			InspcLoc.Text = TMSConnector.SelectedInspectionLocationDescription;
			DamArea.Text = TMSConnector.SelectedDamageAreaDescription;
			DamType.Text = TMSConnector.SelectedDamageTypeDescription;
			DamSev.Text = TMSConnector.SelectedDamageSeverityDescription;

			AddDamageButton.Click += AddDamage_Click;

		}

		void AddDamage_Click (object sender, EventArgs e)
		{
			// Set by the async send and read by the completion callback after it.
			bool success = false;

			UIHelper.ShowAlertDialog (this, "Confirm", "You are submitting this vehicle to the claim service.", "OK", "Cancel", async () => {

				/* add the damage */

				if (TMSConnector.SelectedDamageArea == null ||
				    TMSConnector.SelectedDamageType == null ||
				    TMSConnector.SelectedDamageSeverity == null ||
				    TMSConnector.SelectedInspectionLocation == null) {
					/* problem */
					TMSConnector.ResetClaimControllers ();
					// Cleared after the reset, so a second submit is refused the same way until
					// each step is chosen again.
					TMSConnector.SelectedInspectionLocation = null;
					TMSConnector.SelectedDamageSeverity = null;
					TMSConnector.SelectedDamageType = null;
					TMSConnector.SelectedDamageArea = null;
					// Stops before anything is sent.
					UIHelper.ShowAlertDialog (this, "Error", "At least one of the properties is not set", "OK");
					return;
				}
				/*send the damage in async */
				await UIHelper.ShowProgressBarAsync (this, "Processing Claim", "Please wait", async () => {
					success = await new CrownWebService (this).SendClaim ();
				}, () => {
					if (success) {
						/* add more? back to inspc location */
						UIHelper.ShowAlertDialog (this, "Damage Submitted", "Do you need to add more damages?", "YES", "NO", () => {
							TMSConnector.ResetClaimControllers ();
							this.StartActivity (new Intent (this, typeof(InspectionLocationController)));
							Finish ();
						}, () => {
							TMSConnector.ResetClaimControllers ();
							/* add notes ? */
							UIHelper.ShowAlertDialog (this, "Add Notes/Images", "Would you like to add notes or images to the damage(s)?", "YES", "NO", () => {
								this.StartActivity (new Intent (this, typeof(NotePictureController)));
								Finish ();
							}, () => {
								// go back to vin detail
								Finish ();
								// Finish only marks the activity to close, so this StartActivity
								// call still runs.
								this.StartActivity (new Intent (this, typeof(VINDetailController)));
							});
						});
					} else {
						// On failure the selections are reset, so the driver has to choose them
						// again before retrying.
						UIHelper.ShowAlertDialog (this, "Submission Failed", "Check your internet connection and try again", "OK", () => {
							TMSConnector.ResetClaimControllers ();
						}, false);
					}
				}); 

			}, () => {
				/* just go back to home page */
				TMSConnector.ResetClaimControllers ();
			});

		}		


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.RootDriverMenu, menu);
			return true;
		}
	}
}
