/*
 * Collects the driver's manifest signature. The screen shows the manifest agreement text from the
 * web service and the current manifest total, with a signature pad added to a placeholder layout.
 * Saving first requires the agreement switch to be on and enough pad points. It then stores the
 * pad image as JPEG bytes on the selected load's cache and sends the signature in a background
 * step behind a progress bar. If the send succeeds, the load is marked signed and the screen
 * closes once the user confirms.
 */
namespace Evmetor.Android
{
	using System;
	using System.IO;
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
	using global::Android.Runtime;
	using global::Android.Views;
	using global::Android.Widget;
	using SignaturePad;
	using Evmetor.Android.Model;
	using Evmetor.Android.Utility;

	[Activity(Label = "Signature")]
	public class ManifrstSignatureViewController : BaseTMSActivity
	{
		TextView agreementText;
		TextView totalText;
		LinearLayout signaturePlaceHolder;
		SignaturePadView signaturePad;
		Switch agreementSwitch;
		/// <summary>
		/// Created in OnCreate and used again when saving, to send the signature.
		/// </summary>
		CrownWebService webService;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView (Resource.Layout.ManifestSignatureView);
			webService = new CrownWebService (this);

			agreementText = (TextView)base.FindViewById (Resource.Id.ManifestSignatureAgreementHTML);
			agreementText.Text = webService.GetAgreement (AgreementType.Manifest);

			totalText = (TextView)base.FindViewById (Resource.Id.ManifestSignatureTotalTextView);
			totalText.Text = String.Format ("Total: {0}", TMSConnector.CurrentManifestTotal);

			signaturePlaceHolder = (LinearLayout)base.FindViewById (Resource.Id.ManifestSignaturePlaceHolder);
			agreementSwitch = (Switch)base.FindViewById (Resource.Id.ManifestSignatureAgreementSwitch);

			// Signature Pad
			signaturePad = new SignaturePadView (this)
			{ 
				BackgroundColor = global::Android.Graphics.Color.ParseColor("#f7f7f7"),
				StrokeColor = global::Android.Graphics.Color.Black,
				StrokeWidth = 5f
			};

			var wrapContent = ViewGroup.LayoutParams.WrapContent;
			// The pad wraps its content inside the placeholder, so the placeholder's layout sets
			// where it sits.
			signaturePlaceHolder.AddView (signaturePad, new ViewGroup.LayoutParams (wrapContent,wrapContent));

		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			base.MenuInflater.Inflate (Resource.Menu.SaveLogoutTopMenu, menu);

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{

				case Resource.Id.BarItemSave:
					// The Save menu item is the path into saveSignature, and with it all the
					// agreement and point checks.
					saveSignature ();
					break;

				case Resource.Id.LogoutButton:
					// Logout button, the code after handles the logic for resetting everything, just have to navigate back
					TMSConnector.LogoutDriver();

					// Create a new intent to run after the switch statement (kind of like a segue in iOS)
					var logoutIntent = new Intent(base.ApplicationContext, typeof(RootPageController));
					logoutIntent.AddFlags (ActivityFlags.ClearTop);
					StartActivity (logoutIntent);
					break;
			}

			// https://developer.xamarin.com/guides/android/user_interface/menus/
			return base.OnOptionsItemSelected(item);
		}

		void resetSignaturePad (object sender, System.EventArgs e)
		{
			signaturePad.Clear ();
		}

		void handleSaveSignature (object sender, System.EventArgs e)
		{
			saveSignature ();
		}

		void saveSignature()
		{
			if (agreementSwitch.Checked) {
				// The check is strictly greater than, so a pad holding exactly SIGNATURE_POINTS
				// points gets the Invalid Signature alert.
				if (signaturePad.Points.Length > TMSConnector.SIGNATURE_POINTS) {
					// Save the bitmap image as byte data
					var bitmap = signaturePad.GetImage (global::Android.Graphics.Color.Black, global::Android.Graphics.Color.White, true, true);
					// The bytes go onto the selected load's cache before the send starts; quality
					// 100 keeps the JPEG at full quality.
					var stream = new MemoryStream ();
					bitmap.Compress (global::Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);
					TMSConnector.SelectedLoad.LoadCache.DriverSignature = stream.ToArray ();

					// Both delegates capture this flag: the first sets it during the long-running
					// send, and the second reads it afterwards.
					var success = false;

					UIHelper.ShowProgressBar (this, "Saving Manifest", "please wait...",
						// Handler to perform long running action
						delegate {
							// Send the signature to the web service
							success = webService.SendManifestSignature();
						},
						// Handler to run after the action to save
						delegate {
							// When the send fails, no message is shown and the load stays
							// unsigned.
							if (success) {
								// Screens that read isManifestSigned now treat the load as signed:
								// the list shows its VIN count, and the manifest screen disables
								// Sign.
								TMSConnector.SelectedLoad.isManifestSigned = true;
								UIHelper.ShowAlertDialog(this, "Signature Saved", "Success", "OK", 
									() => { 
										// The screen closes only after the user dismisses the
										// success alert.
										Finish();
									}, false);
							}
						}
					);

				}
				else
				{
					// The user stays on this screen with the pad unchanged and can keep drawing.
					UIHelper.ShowAlertDialog(this, "Invalid Signature", "The signature you input seems to be invalid. Try again.", "OK", null, false);
				}
			}
			else
			{
				// Nothing is captured or sent until the agreement switch is on.
				UIHelper.ShowAlertDialog(this, "Agreement Must Be Checked", "You must agree to the terms of the manifest before you can sign.", "OK", null, false);
			}
		}
	}
}
