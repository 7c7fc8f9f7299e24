/*
 * Configures the shared signature screen for drop-off. It supplies the drop-off signature types,
 * the drop-off upload call and the workflow markers. After signing, it opens the email picker for
 * the first vehicle's destination. STI is offered only when every vehicle on the selected drop-off
 * subload is eligible.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Android.Content.PM;

namespace Evmetor.Android
{
    [Activity(Label = "Drop-off Signature", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    class GetDropOffSignaturesViewController : BaseSignatureViewController
    {
        protected override bool STIEnabled
        {
            get
            {
                if (TMSConnector.SelectedSubloadDropoff == null)
                    InitializeSelectedLoad();
                // An empty vehicle list makes Exists false, so STI is enabled when there are no
                // vehicles.
                return !TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload.Exists(v => v.STIEligible == false);
            }
        }

        protected override Workflow WorkFlow
        {
            get { return Workflow.Dropoff; }
        }

        internal override PrisaLixSignatureView.SignatureType CustomerSigType
        {
            get { return PrisaLixSignatureView.SignatureType.OtherDropOff; }
        }

        internal override PrisaLixSignatureView.SignatureType DriverSigType
        {
            get { return PrisaLixSignatureView.SignatureType.DriverDropOff; }
        }

        /// <summary>
        /// Both this delegate and SendSigToWebService call SendDropoffSignature with the STI
        /// choice.
        /// </summary>
        internal override Func<bool, bool> SendSigMethod
        {
            get { return new Func<bool, bool>(WebService.SendDropoffSignature); }
        }

        protected override void SendEmail()
        {
            Intent intent = new Intent(this, typeof(EmailSelectlistController));
            intent.PutExtra("WORKFLOW", "DROPOFF");
            // Type and code come from the first vehicle, so the subload must hold at least one
            // vehicle. They become the filter for the dealer email list.
            intent.PutExtra("TYPE", TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationType);
            intent.PutExtra("CODE", TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationId);
            StartActivity(intent);
            // Finishing here removes the signature screen from the back stack once the email
            // picker opens.
            this.Finish();
        }

        protected override bool SendSigToWebService()
        {
            return WebService.SendDropoffSignature(STISelected);
        }

        /// <summary>
        /// The workflow and STI choice go into both the intent and shared preferences, so later
        /// screens can read them from either place.
        /// </summary>
        protected override void SetWorkFlow(Intent intent)
        {
            intent.PutExtra("WORKFLOW", "DROPOFF");
            intent.PutExtra("STI", STISelected);
            var spHelper = new Utility.SharedPreferenceHelper(this);
            spHelper.Add("WORKFLOW", "DROPOFF");
            spHelper.Add("STI", STISelected);
        }
    }
}
