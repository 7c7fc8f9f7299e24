/*
 * Shows a pickup or drop-off agreement as a dialog and, once the user agrees, opens the signature
 * screen with the same signature type. OnCreateDialog turns the bundle string into a
 * SignatureType, builds the message with getAgreementText and sends the type back out as an intent
 * extra. getAgreementText picks the pickup or drop-off subload from TMSConnector's shared
 * selection, lists its vehicles as VIN text, and fills those lists into an agreement template
 * fetched from CrownWebService.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;

namespace Evmetor.Android
{
	[Activity (Label = "User Agreement", MainLauncher = false)]			
	class UserAgreementController : DialogFragment
	{
		/// <summary>
		/// The bundle must carry a PrisaLixSignatureView.dataKey string naming a SignatureType, or
		/// the dialog falls back to None.
		/// </summary>
		public static UserAgreementController NewInstance (Bundle bundle)
		{
			UserAgreementController agreementController = new UserAgreementController ();
			// OnCreateDialog later reads these arguments, so a bundle must be supplied here before
			// the dialog is shown.
			agreementController.Arguments = bundle;
            return agreementController;
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
            // The type is resolved once so the message text and the extra handed to the signature
            // screen always agree.
            PrisaLixSignatureView.SignatureType signatureType = setSignatureType ();
                     			
			AlertDialog.Builder dialogBuilder = new AlertDialog.Builder (Activity)
				.SetTitle ("Agreement")
                .SetMessage (getAgreementText(signatureType))
				.SetPositiveButton ("I Agree", (c, d) => {
					var intent = new Intent( Activity, typeof(PrisaLixSignatureView) );
					// The enum name is sent under the same dataKey that setSignatureType parses,
					// so the signature screen receives the type in the format this class reads.
					intent.PutExtra(PrisaLixSignatureView.dataKey, signatureType.ToString());
					StartActivity(intent);
				})
				.SetNegativeButton ("I Decline", (c, d) => {
					// Don't do anything just close it.
				})
				.SetIcon (Resources.GetDrawable (Resource.Drawable.icon));
			return dialogBuilder.Create();
		}

        private PrisaLixSignatureView.SignatureType setSignatureType()
        {
            // Matching is by exact enum name. A missing key gives null, which matches none of the
            // names, so the result is None, as is any unknown or differently cased string.
            String dataValue = Arguments.GetString (PrisaLixSignatureView.dataKey);
			if (dataValue == PrisaLixSignatureView.SignatureType.DriverPickup.ToString()) {
				return PrisaLixSignatureView.SignatureType.DriverPickup;
			} else if (dataValue == PrisaLixSignatureView.SignatureType.CustomerPickUp.ToString()) {
				return PrisaLixSignatureView.SignatureType.CustomerPickUp;
			} else if(dataValue == PrisaLixSignatureView.SignatureType.DriverDropOff.ToString()) {
				return PrisaLixSignatureView.SignatureType.DriverDropOff;
			} else if(dataValue == PrisaLixSignatureView.SignatureType.OtherDropOff.ToString()) {
				return PrisaLixSignatureView.SignatureType.OtherDropOff;
			} else
				return PrisaLixSignatureView.SignatureType.None;
        }

        /// <summary>
        /// Pickup types read SelectedSubloadPickup. Every other type, None included, reads
        /// SelectedSubloadDropoff.
        /// </summary>
        public string getAgreementText(PrisaLixSignatureView.SignatureType signatureType)
        {
            String agreementText = "";
            String damagedVins = "", damageText = "", allVins = "";

            Model.Subload subload;
            if (signatureType == PrisaLixSignatureView.SignatureType.CustomerPickUp || signatureType == PrisaLixSignatureView.SignatureType.DriverPickup)
                subload = Model.TMSConnector.SelectedSubloadPickup;
            else
                subload = Model.TMSConnector.SelectedSubloadDropoff;

            //build strings for damage
            if (subload.VehiclesOnSubload.Where(V => V.HasClaim == true).Count() == 0)
                damagedVins = "There are no damaged vehicles.";
            else
                damagedVins = subload.VehiclesOnSubload.Where(V => V.HasClaim == true).Select(V => V.VIN + (V.RemovalFlag == 1 ? " (not transporting) " : "") + "\n").Aggregate((C, N) => C + N);

            // damagedVins is set on both branches above, so the inspection sentence is always
            // included. It ends either with the no-damage message or with the claimed VINs, for
            // example "VIN1\nVIN2 (not transporting) \n" when VIN2 has RemovalFlag 1.
            if (damagedVins != "")
            {
                damageText = "I agree that the inspection report is accurate for the following VINs:\n\n" + damagedVins;
                
            }
            else
            { damageText = ""; }

            //builds strings for all VINs
            if (subload.VehiclesOnSubload.Where(V => V.RemovalFlag == 0).Count() != 0)
            {
                // Only vehicles still being transported (RemovalFlag 0) are listed, one VIN per
                // line. Aggregate needs a non-empty sequence, which the Count check above
                // guarantees.
                allVins = subload.VehiclesOnSubload
                    .Where(V => V.RemovalFlag == 0)
                    .Select(V => V.VIN + "\n")
                    .Aggregate((C, N) => C + N);
            }
            else
            {
                allVins = "All VINs have been removed.";
            }
            // Each template is fetched on demand, and its {VINS} and {Damage} placeholders are
            // replaced with the texts built above.
            CrownWebService CWS = new CrownWebService(Activity);
            switch (signatureType)
            {
                case PrisaLixSignatureView.SignatureType.DriverDropOff:
                    { agreementText = CWS.GetAgreement(Model.AgreementType.DriverDropOffDamage)
                            .Replace("{VINS}", allVins)
                            .Replace("{Damage}", damageText);
                        break;
                    }
                case PrisaLixSignatureView.SignatureType.OtherDropOff:
                    { agreementText = CWS.GetAgreement(Model.AgreementType.CustomerDropOffDamage)
                            .Replace("{VINS}", allVins)
                            .Replace("{Damage}", damageText);
                        break;
                    }
                case PrisaLixSignatureView.SignatureType.CustomerPickUp:
                    {
                        agreementText = CWS.GetAgreement(Model.AgreementType.CustomerPickup)
                            .Replace("{VINS}", allVins)
                            .Replace("{Damage}", damageText);
                        break;
                    }
                case PrisaLixSignatureView.SignatureType.DriverPickup:
                    { agreementText = CWS.GetAgreement(Model.AgreementType.DriverPickup)
                            .Replace("{VINS}", allVins)
                            .Replace("{Damage}", damageText);
                        break;
                    }
            }

            // For None no case matches, so the dialog shows an empty message.
            return agreementText;
        }
	}

}
