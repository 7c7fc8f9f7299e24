/*
 * Configures the shared signature screen for pickup. It supplies the pickup signature types, the
 * pickup upload call and the workflow markers, and opens the email picker for the first vehicle's
 * origin. STI is offered only if every vehicle on the selected pickup subload is eligible.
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

namespace Evmetor.Android
{
    [Activity(Label = "Pick Up Signature", MainLauncher = false)]
    class GetPickUpSignaturesViewController : BaseSignatureViewController
    {
        public string TAG { get; private set; }

        protected override bool STIEnabled
        {
            get
            {
                if (TMSConnector.SelectedSubloadPickup == null)
                    InitializeSelectedLoad();
                // If no pickup subload is selected, it is initialized first. An empty vehicle list
                // still yields true.
                return !TMSConnector.SelectedSubloadPickup.VehiclesOnSubload.Exists(v => v.STIEligible == false);
            }
        }

        protected override Workflow WorkFlow
        {
            get { return Workflow.Pickup; }
        }

        internal override PrisaLixSignatureView.SignatureType CustomerSigType
        {
            get { return PrisaLixSignatureView.SignatureType.CustomerPickUp; }
        }

        internal override PrisaLixSignatureView.SignatureType DriverSigType
        {
            get { return PrisaLixSignatureView.SignatureType.DriverPickup; }
        }

        internal override Func<bool, bool> SendSigMethod
        {
            // Wraps the same SendPickupSignature call that SendSigToWebService makes directly.
            get { return new Func<bool, bool>(WebService.SendPickupSignature); }
        }

        protected override void SendEmail()
        {
            Intent intent = new Intent(this, typeof(EmailSelectlistController));
            intent.PutExtra("WORKFLOW", "PICKUP");
            // Origin type and id come from the first vehicle, so at least one vehicle must be on
            // the subload. The picker uses them to filter dealer addresses.
            intent.PutExtra("TYPE", TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginType);
            intent.PutExtra("CODE", TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginId);
            StartActivity(intent);
            this.Finish();
        }

        protected override bool SendSigToWebService()
        {
            return WebService.SendPickupSignature(STISelected);
        }

        protected override void SetWorkFlow(Intent intent)
        {
            // Both the intent and shared preferences receive "PICKUP" and the STI choice, so the
            // next screen can read either one.
            intent.PutExtra("WORKFLOW", "PICKUP");
            intent.PutExtra("STI", STISelected);
            var spHelper = new Utility.SharedPreferenceHelper(this);
            spHelper.Add("WORKFLOW", "PICKUP");
            spHelper.Add("STI", STISelected);
        }
    }
}
