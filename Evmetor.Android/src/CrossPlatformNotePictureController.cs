/*
 * Lets a driver photograph vehicle damage, attach a note and send both to the server. Creation
 * restores the selected vehicle when shared TMSConnector state has none, and it clears the pending
 * picture list. The button opens the camera through MediaPicker. OnActivityResult reads the saved
 * photo into imageData and shows it. The done menu item wraps the bytes, the note and a VIN-based
 * name into a VehicleDamageImageInformation, adds it to TMSConnector.Pictures and starts the
 * upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Net;
using Java.Lang;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Xamarin.Media;

namespace Evmetor.Android
{
	[Activity (Label = "Add Notes/Pictures")]			
	public class CrossPlatformNotePictureController : BaseTMSActivity
	{
		EditText notes;
		Button button;
		ImageView damageImage;
		/// <summary>
		/// Stays null until a photo has been read; while it is null or empty, the done item adds
		/// nothing.
		/// </summary>
		byte[] imageData = null;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.NotePictureLayout);
			LoadSelectedVehicle ();
			notes = FindViewById<EditText> (Resource.Id.notes);
			damageImage = FindViewById<ImageView> (Resource.Id.damageImage);
			button = FindViewById<Button> (Resource.Id.buttonTakePicture);
			button.Click += Button_Click;

			// Drops any pictures collected before this screen opened.
			TMSConnector.Pictures?.Clear ();
		}
		void Button_Click (object sender, EventArgs e)
		{
			var picker = new MediaPicker (this);
			if (!picker.IsCameraAvailable)
				Toast.MakeText (this, "No camera detected on this device!", ToastLength.Long).Show ();
			else {
				try {
					// A fresh GUID names each photo, so every shot gets its own file in the
					// EPODDamagePicture directory.
					var intent = picker.GetTakePhotoUI (new StoreCameraMediaOptions {
						Name = string.Format ("{0}.jpg", System.Guid.NewGuid ().ToString ()),
						Directory = "EPODDamagePicture"
					});
					// OnActivityResult does not check this request code, only the result code.
					StartActivityForResult (intent, 0x1);
				} catch (System.Exception ex) {
					Toast.MakeText (this, "Unable to open the camera on your phone.", ToastLength.Long).Show ();
				}
			}
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.ClaimNotePictureMenu, menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) {
			case (Resource.Id.action_done):
				if (TMSConnector.Pictures == null)
					TMSConnector.Pictures = new List<VehicleDamageImageInformation> ();
				// Count() is the LINQ extension over the array, so an empty array is skipped just
				// like null.
				if (imageData != null && imageData.Count() > 0) {
					TMSConnector.Pictures.Add (new VehicleDamageImageInformation () {
						Name = string.Format ("{0}_{1}", TMSConnector.SelectedVehicle.VIN, DateTime.Now.ToString ("M_d_yyy_H_mm_ss")),
						Note = notes.Text,
						Image = imageData
					});
					// The upload starts only when a picture was added here, and its return value
					// is not used.
					UploadDamageImage ();
				}
				break;
			}

			return base.OnOptionsItemSelected (item);
		}

		bool UploadDamageImage ()
		{
			bool isSuccess = false;
			// The first callback performs the send and stores its result. The second callback
			// reacts to that result: on success the screen closes, otherwise an alert appears and
			// the screen stays open with its picture and note.
			UIHelper.ShowProgressBar (this, "Saving", "saving damage notes and pictures", () => {
				CrownWebService service = new CrownWebService(this);
				isSuccess = service.SendVehicleDamageImagesToServerSync ();
			}, () => {
				if (isSuccess)
					Finish ();
				else
					UIHelper.ShowAlertDialog (this, "Error", "Unable to send image", "OK");
			});
			return isSuccess;
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			// A cancelled camera leaves imageData and the preview as they were.
			if (resultCode == Result.Canceled)
				return;
			// The continuation runs on the UI thread, which SetImageBitmap requires. A photo that
			// can't be read is reported, and the file and its stream are closed once read.
			data.GetMediaFileExtraAsync (this).ContinueWith (t => {
				if (t.IsFaulted) {
					Toast.MakeText (this, "Unable to read the picture.", ToastLength.Long).Show ();
					return;
				}
				using (var file = t.Result)
				using (var stream = file.GetStream ())
					imageData = ReadFully (stream);
				// The preview is decoded from the same bytes that are stored for upload.
				Bitmap bitmap = BitmapFactory.DecodeByteArray (imageData, 0, imageData.Length);

				damageImage.SetImageBitmap (bitmap);
			}, TaskScheduler.FromCurrentSynchronizationContext ());
		}

		public static byte[] ReadFully (Stream input)
		{
			// Copies whatever remains of the stream into memory; closing the input is left to the
			// caller.
			using (var ms = new MemoryStream()) {
				input.CopyTo (ms);
				return ms.ToArray ();
			}
		}	

		void LoadSelectedVehicle ()
		{
			// Only when no vehicle is selected: reloads the driver's loads synchronously, then
			// picks the load and the vehicle by the positions saved in shared preferences.
			if (TMSConnector.SelectedVehicle == null) {
				TMSConnector.getLoadsSync (this);
				SharedPreferenceHelper helper = new SharedPreferenceHelper (this);
				// The saved load position must fall within DriverLoads.
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [helper.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
				// The saved position counts in the list as the load screen shows it, sorted by status.
				TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy (V => V.Status).ToList ();
				TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad [helper.GetInt ("SelectedVehiclePosition")];
			}
		}
	}
}
