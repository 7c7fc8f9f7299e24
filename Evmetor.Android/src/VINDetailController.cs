/*
 * Activity that shows the year, make, model, weight and bay or unit number of
 * TMSConnector.SelectedVehicle. It offers buttons for notes, pictures, adding damage and viewing
 * claims, plus a menu to add a VIN, edit the unit number or log out. When no vehicle is selected,
 * it first rebuilds the load and vehicle selection from positions saved in shared preferences.
 * OnCreate and OnResume both run that restore before filling the text views. OnCreate then loads
 * claims asynchronously.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using System;
using ZXing;
using ZXing.Mobile;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity (Label = "VIN Details", MainLauncher = false)]
    public class VINDetailController : BaseTMSActivity
    {
	    ZXing.Result result = null;

		private TextView vin;
		private TextView bay;
		private TextView year;
		private TextView make;
		private TextView model;
		private TextView weight;
        private Button noteInPic;
        private Button addDamage;
        private Button viewDamage;
        MobileBarcodeScanner scanner;

        /// <summary>
        /// async void lets claims load after the screen is already filled. Every view is bound and
        /// populated before the await, so the details show while GetClaimsAsync runs.
        /// </summary>
        protected async override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView (Resource.Layout.VINDetails);

            Typeface font = Typeface.CreateFromAsset(Assets, "fonts/RobotoSlab_Light.ttf");
            Typeface lbFont = Typeface.CreateFromAsset(Assets, "fonts/RobotoSlab_Regular.ttf");

            noteInPic = FindViewById<Button>(Resource.Id.noteInPic);
            noteInPic.Click += NoteInPic_Click;
            
            addDamage = FindViewById<Button>(Resource.Id.addDamage);
            addDamage.Click += AddDamage_Click;           

            viewDamage = FindViewById<Button>(Resource.Id.viewDamage);
            viewDamage.Click += ViewDamage_Click;

            vin = FindViewById<TextView>(Resource.Id.vin);
            bay = FindViewById<TextView>(Resource.Id.bay);   
            year = FindViewById<TextView>(Resource.Id.year);
            make = FindViewById<TextView>(Resource.Id.make);
            model = FindViewById<TextView>(Resource.Id.model);
            weight = FindViewById<TextView>(Resource.Id.weight);
            InitFonts(font, lbFont);

			InitializeVehicle ();
			LoadVINData ();

            //load claims
            await TMSConnector.GetClaimsAsync(this);
        }

        private void InitializeVehicle()
        {
            // Restoring runs only when no vehicle is selected. Otherwise the existing selection is
            // kept untouched.
            if (TMSConnector.SelectedVehicle == null)
            {
            // DriverLoads must be loaded synchronously before it is indexed by the saved load
            // position on the next lines.
            TMSConnector.getLoadsSync(this);
            SharedPreferenceHelper SPHelper = new SharedPreferenceHelper(this);
            TMSConnector.SelectedLoad = TMSConnector.DriverLoads[SPHelper.GetInt("SelectedLoadPosition")];
            // setSelectedLoad runs before the vehicle list is sorted and indexed.
            TMSConnector.setSelectedLoad();
            // The saved position counts in the list as the load screen shows it, sorted by status.
            TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy(V => V.Status).ToList();
            TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad[SPHelper.GetInt("SelectedVehiclePosition")];
            }
        }

        private void LoadVINData()
        {
            vin.Text = TMSConnector.SelectedVehicle.VIN;
            bay.Text = TMSConnector.SelectedVehicle.BayLocation;
            year.Text = TMSConnector.SelectedVehicle.Year;
            make.Text = TMSConnector.SelectedVehicle.Make;
            model.Text = TMSConnector.SelectedVehicle.Model;
            weight.Text = TMSConnector.SelectedVehicle.Weight;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnResume also follows OnCreate, so on first start the fields are filled twice. The
            // restore is skipped the second time because a vehicle is already selected.
            InitializeVehicle();
            LoadVINData();
        }

        private void InitFonts(Typeface font, Typeface lbFont)
        {
            vin.Typeface = lbFont;
            bay.Typeface = font;
            year.Typeface = font;
            make.Typeface = font;
            model.Typeface = font;
            weight.Typeface = font;

            noteInPic.Typeface = font;

            // Labels are looked up here only for their fonts and are not kept as fields.
            FindViewById<TextView>(Resource.Id.bayLabel).Typeface = lbFont;
            FindViewById<TextView>(Resource.Id.yearLabel).Typeface = lbFont;
            FindViewById<TextView>(Resource.Id.makeLabel).Typeface = lbFont;
            FindViewById<TextView>(Resource.Id.modelLabel).Typeface = lbFont;
            FindViewById<TextView>(Resource.Id.weightLabel).Typeface = lbFont;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate (Resource.Menu.vin_detail_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {

                case (Resource.Id.action_add_vin):
                    {
                        // The first callback belongs to the "Scan VIN" button and checks for a
                        // camera before opening the scanner. The second belongs to "Enter VIN" and
                        // opens manual entry.
                        UIHelper.ShowAlertDialog(this, "Add VIN", "How would you like to add the VIN?", "Scan VIN", "Enter VIN",
                            ()=>
                            {
                                // Launch the MWB scanner
								if (PackageManager.HasSystemFeature(PackageManager.FeatureCamera))
									StartActivity(new Intent(this, typeof(MWBScanController)));
								else
									UIHelper.ShowAlertDialog(this, "No Camera", "Youre device does not have a camera.", "OK");
                            },//scan VIN
                            ()=>
                            {
                                StartActivity (new Intent(this, typeof(VINInputController)));
                            });
                        break;
                    }

                case (Resource.Id.action_edit_unit):
                    {
                        // Make a dialog with an edit text.
                        AlertDialog.Builder alert = new AlertDialog.Builder (this);
                            alert.SetTitle ("Edit Unit Number");
						EditText unitNumberInput = new EditText (this);
                        // Offer to Edit it manually.
                        alert.SetView (unitNumberInput);
                        alert.SetPositiveButton ("OK", (c, d) => {
                            // The unit number is saved through the connector first. Then the same
                            // text is written into the vehicle's BayLocation and the bay field, so
                            // the screen and the model show the new value without a reload.
                            TMSConnector.SaveVehicleUnitNumber (this, Convert.ToInt32(TMSConnector.SelectedVehicle.ID), unitNumberInput.Text);
                            bay.Text = TMSConnector.SelectedVehicle.BayLocation = unitNumberInput.Text;
                        });
                        alert.Show ();
                        break;
                    }
                case (Resource.Id.action_logout):
                    {
                        TMSConnector.LogoutDriver();

                        var intent = new Intent (ApplicationContext, typeof(RootPageController));
                        // ClearTop brings the root page forward and removes the activities stacked
                        // above it, so Back after logout does not return to load screens.
                        intent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity (intent);
                        break;
                    }
            }
            // The base result is returned even for items handled above.
            return base.OnOptionsItemSelected (item);
        }

        void NoteInPic_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(CrossPlatformNotePictureController)));
        }

        void AddDamage_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(InspectionLocationController)));

			// Finishing removes this screen from the back stack, so leaving the inspection flow
			// does not return here. Reopening it later relies on the restore in InitializeVehicle.
			Finish ();
        }

        void ViewDamage_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(ClaimListWebViewController)));
        }
    }
}
