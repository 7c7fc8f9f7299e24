/*
 * Scans a vehicle's barcode with the camera and lets the driver check the VIN text before sending
 * it. OnCreate starts the scanner at once when the camera permission is held or the system
 * predates runtime permissions; otherwise it asks, and OnRequestPermissionsResult starts the
 * scanner once the permission is granted. Each start builds a new Scanner, runs the static decoder
 * setup and registers this activity as the callback, so barcodeDetected fills the edit box. The
 * scan button hands that text, with the selected vehicle's ID, to TMSConnector and closes the
 * screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using Uri = Android.Net.Uri;
using MWBarcodeScanner;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Android.Graphics;
using Drawing = System.Drawing;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Support.V4.App;
using Android.Support.V4.Content;

namespace Evmetor.Android
{
    /// <summary>
    /// Orientation, keyboard and screen size changes are declared as handled, so rotation does not
    /// recreate the activity or drop the running scanner; OnConfigurationChanged passes these
    /// changes to the scanner instead.
    /// </summary>
    [Activity(Label = "Scanning", Theme = "@style/Theme.Splash", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.ScreenSize)]                         
    public class MWBScanController : Activity, IScanSuccessCallback
    {

        Scanner scanner;
        EditText VINResult;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.BarCodeScan);

            VINResult = FindViewById<EditText>(Resource.Id.vin_str);

            // Before Android 6.0 the camera permission is granted at install, so the scanner can
            // start without asking.
            if(Build.VERSION.SdkInt < BuildVersionCodes.M) //below marshmallow
                startScanner(true);
            else if (ContextCompat.CheckSelfPermission(this, 
                global::Android.Manifest.Permission.Camera) != global::Android.Content.PM.Permission.Granted)
            {

                String[] permissions = { global::Android.Manifest.Permission.Camera };

                // When the user has declined before, a dialog explains the need first and requests
                // the permission only after OK is pressed.
                if (ActivityCompat.ShouldShowRequestPermissionRationale (this, global::Android.Manifest.Permission.Camera))
                {
                    global::Android.App.AlertDialog.Builder requestBuilder = new global::Android.App.AlertDialog.Builder(this);
                    requestBuilder.SetMessage("Camera permission is needed in order to start the scanner.")
                                        .SetTitle("Camera permission")
                                        .SetPositiveButton("OK",
                                                            (senderAlert, args) => ActivityCompat.RequestPermissions(this, permissions, 123))
                                        .Show();
                    // No return here: the cancel and scan buttons below are wired on this path too.
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, permissions, 123);     
                }
            }
            else
            {
                startScanner(true);
            }
            // Cancel discards the current reading by starting a fresh scanner, which replaces the
            // scanner field.
            var cancelButton = FindViewById<Button>(Resource.Id.cancel_btn);
            cancelButton.Click += delegate
            {
                startScanner(true);
            };

            var scanButton = FindViewById<Button>(Resource.Id.scan_btn);
            scanButton.Click += delegate
            {
                // Whatever is in the edit box is sent, including text the driver typed or
                // corrected after scanning.
                TMSConnector.HandleVINInput(this, TMSConnector.SelectedVehicle.ID, VINResult.Text);
                this.Finish();
            };

        }

        public override void OnRequestPermissionsResult(int requestCode,
                                   string[] permissions,
                                   [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
           
        {
            // 123 is the request code passed to RequestPermissions above; whether the code equals
            // 123 is handed to startScanner as its flag.
            if (requestCode == 123 || requestCode == 124)
            {
                // Only the first result is checked, since the camera is the only permission
                // requested.
                if (grantResults[0] == global::Android.Content.PM.Permission.Granted)
                {
                    RunOnUiThread(() =>
                    {
                        startScanner(requestCode == 123);
                    });
                }
                else 
                    Toast.MakeText(this, "Camera permission denied", ToastLength.Short).Show();
            }
        }

        public static Drawing.RectangleF RECT_LANDSCAPE_1D = new Drawing.RectangleF(6, 20, 88, 60);
        public static Drawing.RectangleF RECT_LANDSCAPE_2D = new Drawing.RectangleF(20, 6, 60, 88);
        public static Drawing.RectangleF RECT_PORTRAIT_1D = new Drawing.RectangleF(20, 6, 60, 88);
        public static Drawing.RectangleF RECT_PORTRAIT_2D = new Drawing.RectangleF(20, 6, 60, 88);
        public static Drawing.RectangleF RECT_FULL_1D = new Drawing.RectangleF(6, 6, 88, 88);
        public static Drawing.RectangleF RECT_FULL_2D = new Drawing.RectangleF(20, 6, 60, 88);
        public static Drawing.RectangleF RECT_DOTCODE = new Drawing.RectangleF(30, 20, 40, 60);



        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // The scanner exists only after a start, so a change that arrives while the permission
            // is still pending is skipped.
            if (scanner != null) scanner.onConfigChanged();
        }

        public void startScanner(bool test1)
        {
            // Every call makes a new Scanner and applies the decoder options again, so a cancel or
            // a permission grant restarts scanning from the same setup.
            scanner = new Scanner(this);
            scanner.setInterfaceOrientation("All");

            customDecoderInit();
            scanner.ScanWithCallback(this);
        }

        public static void customDecoderInit()
        {
            int result = 0;
            Console.WriteLine("Decoder initialization");
            int iReg = BarcodeConfig.MWB_registerSDK("YOUR_MWB_LICENSE_KEY");
            // The registration result is only written to the console: each code from 0 to -7 maps
            // to one message, and setup continues whatever the result.
            switch (iReg)
            {
                case 0:
                    Console.WriteLine("Registration OK");
                    break;
                case -1:
                    Console.WriteLine("Registration Invalid Key");
                    break;
                case -2:
                    Console.WriteLine("Registration Invalid Checksum");
                    break;
                case -3:
                    Console.WriteLine("Registration Invalid Application");
                    break;
                case -4:
                    Console.WriteLine("Registration Invalid SDK Version");
                    break;
                case -5:
                    Console.WriteLine("Registration Invalid Key Version");
                    break;
                case -6:
                    Console.WriteLine("Registration Invalid Platform");
                    break;
                case -7:
                    Console.WriteLine("Registration Key Expired");
                    break;
            }

            // OR-ing the type masks turns on every listed barcode type in one call to
            // MWB_setActiveCodes.
            uint decoders = BarcodeConfig.MWB_CODE_MASK_25 |
                            BarcodeConfig.MWB_CODE_MASK_39 |
                            BarcodeConfig.MWB_CODE_MASK_93 |
                            BarcodeConfig.MWB_CODE_MASK_128 |
                            BarcodeConfig.MWB_CODE_MASK_AZTEC |
                            BarcodeConfig.MWB_CODE_MASK_DM |
                            BarcodeConfig.MWB_CODE_MASK_EANUPC |
                            BarcodeConfig.MWB_CODE_MASK_PDF |
                            BarcodeConfig.MWB_CODE_MASK_QR |
                            BarcodeConfig.MWB_CODE_MASK_CODABAR |
                            BarcodeConfig.MWB_CODE_MASK_RSS |
                            BarcodeConfig.MWB_CODE_MASK_MAXICODE |
                            BarcodeConfig.MWB_CODE_MASK_POSTAL;

            BarcodeConfig.MWB_setActiveCodes(decoders);

            // Both directions are set so that a barcode is read whether it runs across or along
            // the frame.
            BarcodeConfig.MWB_setDirection(BarcodeConfig.MWB_SCANDIRECTION_HORIZONTAL | BarcodeConfig.MWB_SCANDIRECTION_VERTICAL);

            //set full:
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_39, RECT_FULL_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_128, RECT_FULL_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_DM, RECT_FULL_2D);

            // Code 39 reads shorter than five characters are not reported.
            BarcodeConfig.MWB_setMinLength(BarcodeConfig.MWB_CODE_MASK_39, 5);

            ScannerActivity.setParserMask(0); // 0:disable all parsers

            BarcodeConfig.MWB_setLevel(2);


            result = BarcodeConfig.MWB_getLibVersion();
            // The version is packed one field per byte: 0x030201 gives major 3, minor 2 and
            // release 1, logged as 3.2.1.
            int major = result >> 16;
            int minor = (result >> 8) & 0xff;
            int release = result & 0xff;
            string sdk_ver = major.ToString() + "." + minor.ToString() + "." + release.ToString();
            Console.WriteLine("Lib version: " + sdk_ver);
        }


        /// <summary>
        /// The scanner calls this with the decode result; a null result closes the screen without a
        /// value.
        /// </summary>
        public void barcodeDetected(MWResult result)
        {
            WriteToLog("barcodeDetected");
            if (result != null)
            {
                RunOnUiThread(() =>
                {
                    if (result.text.StartsWith("I") || result.text.StartsWith("i"))
                    {
                        WriteToLog("VIN Starts with I");
                        VINResult.SetText(result.text.Substring(1), TextView.BufferType.Editable);
                    }
                    else
                        VINResult.SetText(result.text, TextView.BufferType.Editable);

                });
            }
            else
            {
            	Finish();
            }

        }

        static void WriteToLog(string message){
            Log.Debug("TMSLogger", message);
        }

    }
}
