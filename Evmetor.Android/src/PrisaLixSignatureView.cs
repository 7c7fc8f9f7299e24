/*
 * Captures a handwritten signature and stores it for the selected load. The role comes from the
 * SignatureType string extra, which must be an enum name. Saving from the menu rejects blank or
 * too-short strokes and encodes the pad as JPEG. It then writes the bytes and the signer's name
 * into the driver or other slot of SelectedLoad.LoadCache, copies the bytes into shared
 * preferences under the role's name and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Evmetor.Android.Model;
using Android.Content;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity(Label = "Signature")]
	class PrisaLixSignatureView : BaseTMSActivity
    {
        public enum SignatureType
        {
            None,
            CustomerPickUp,
            DriverPickup,
            DriverDropOff,
            DriverPickupDamage,
            DriverDropOffDamage,
            OtherPickup,
            OtherDropOff,
            OtherPickupDamage,
            OtherDropOffDamage,
        }
		/// <summary>
		/// Intent extra key under which callers pass a SignatureType name.
		/// </summary>
		public static string dataKey = "SignatureType"; 
		static readonly Dictionary<SignatureType, String> SignatureCaptions =
			new Dictionary<SignatureType, String> {
			{ SignatureType.CustomerPickUp, "Customer Departure Signature"},
			{ SignatureType.DriverPickup, "Driver Departure Signature"},
			{ SignatureType.DriverDropOff, "Driver Destination Release Signature"},
			{ SignatureType.DriverPickupDamage, "Driver Origin Damage Signature"},
			{ SignatureType.DriverDropOffDamage, "Driver Destination Damage Signature"},
			{ SignatureType.OtherPickup, "Origin Release Signature"},
			{ SignatureType.OtherDropOff, "Destination Acceptance Signature"},
			{ SignatureType.OtherPickupDamage, "Origin Damage Signature"},
			{ SignatureType.OtherDropOffDamage, "Destination Damage Signature"},
		};

        private SignaturePad.SignaturePadView signaturePad;
		private SignatureType signatureType;
		private EditText signer;
		private EditText remark;
        
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The pad is built in code and added to SignatureLayout only after SetContentView,
			// since the layout must exist before FindViewById can return it.
			signaturePad = new SignaturePad.SignaturePadView(this) {
				BackgroundColor = Color.White,
				StrokeColor = Color.Black,
				StrokeWidth = 5
			};
			
			SetContentView (Resource.Layout.SignatureView);
			signatureType = setSignatureType ();
			var signatureLayout = FindViewById<LinearLayout>(Resource.Id.SignatureLayout);
			signatureLayout.AddView(signaturePad, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			signer = FindViewById<EditText> (Resource.Id.Signer);
				
		}



		/// <summary>
		/// Compares the extra with enum names. Only DriverPickup, CustomerPickUp, DriverDropOff and
		/// OtherDropOff are recognized, so "DriverDropOff" yields DriverDropOff, while any other
		/// text, or a missing extra, yields None.
		/// </summary>
		private SignatureType setSignatureType(){
			string dataValue = Intent.GetStringExtra (dataKey);
			if (dataValue == SignatureType.DriverPickup.ToString ())
				return SignatureType.DriverPickup;
			else if (dataValue == SignatureType.CustomerPickUp.ToString ())
				return SignatureType.CustomerPickUp;
			else if (dataValue == SignatureType.DriverDropOff.ToString ())
				return SignatureType.DriverDropOff;
			else if (dataValue == SignatureType.OtherDropOff.ToString ())
				return SignatureType.OtherDropOff;
			else
				return SignatureType.None;
		} 

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.signature_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            switch (itemId)
            {
                case Resource.Id.SaveSignature:
                    SaveSignature();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }
            
        public void SaveSignature()
        {
            // Blank is checked first, and an empty pad is left as it is.
            if (signaturePad.IsBlank)
            {
                UIHelper.ShowAlertDialog(this, "Blank Signature", "You need to provide a signature when you press SAVE...", "OK");
                return;
            }
            // A signature with fewer points than TMSConnector.SIGNATURE_POINTS is rejected and the
            // pad cleared, so the signer must start over.
            if (signaturePad.Points.Length < TMSConnector.SIGNATURE_POINTS)
            {
                UIHelper.ShowAlertDialog(this, "Invalid Signature", "The signature provided does not seem to be valid. Try again...", "OK");
                signaturePad.Clear();
                return;
            }
            var image = signaturePad.GetImage(Color.Black, Color.White, true, true);
            var stream = new MemoryStream();
            // Quality 100 gives the JPEG its highest quality; the same stream bytes go to
            // LoadCache and to shared preferences.
            image.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);

			// Driver roles fill DriverSignature and DriverSignee; customer and other roles fill
			// OtherSignature and OtherSignee. None writes nothing to LoadCache.
			switch (signatureType) {
			case SignatureType.DriverPickup:
			case SignatureType.DriverDropOff:
				TMSConnector.SelectedLoad.LoadCache.DriverSignature = stream.ToArray ();
				TMSConnector.SelectedLoad.LoadCache.DriverSignee = signer.Text;
				break;
			case SignatureType.CustomerPickUp:
			case SignatureType.OtherPickup:
			case SignatureType.OtherDropOff:
				TMSConnector.SelectedLoad.LoadCache.OtherSignature = stream.ToArray ();
				TMSConnector.SelectedLoad.LoadCache.OtherSignee = signer.Text;
				break;
			default:
				break;
			}
			SharedPreferenceHelper shared = new SharedPreferenceHelper (this);
			// The preference key is the role's enum name, for example DriverPickup; a None role is
			// saved under None.
			shared.Add( Enum.GetName(typeof(SignatureType),signatureType), stream == null?null:stream.ToArray ());
			signaturePad.Clear ();

            // No activity result is set; other screens see the signature only through LoadCache
            // and shared preferences.
            Finish();
        }

	}
}
