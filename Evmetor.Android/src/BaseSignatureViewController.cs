using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Evmetor.Android.Utility;
using Android.Graphics;



namespace Evmetor.Android
{
    [Activity(Label = "BaseSignatureViewController")]
    public abstract class BaseSignatureViewController : TabActivity
    {

        // these 2 fields must be overriden by subclasses,
        // inorder to determine which tab contains which signature.
        internal abstract PrisaLixSignatureView.SignatureType CustomerSigType { get; }
        /// <summary>
        /// The tab order is fixed: index 0 customer, 1 driver, 2 submit.
        /// </summary>
        internal abstract PrisaLixSignatureView.SignatureType DriverSigType { get; }

        // let subclass determine which signing method to call
        internal abstract Func<bool, bool> SendSigMethod { get; }
        protected abstract bool STIEnabled { get; }
        protected abstract void SetWorkFlow (Intent intent);
        // let subclass tell which workflow we're using
        protected abstract Workflow WorkFlow { get;  }
        protected CrownWebService WebService { get; private set; }
        protected abstract void SendEmail();
        protected abstract bool SendSigToWebService();

        private IMenu menu;

        bool hasOriginSignature = false;
        bool hasDriverSignature = false;

		private TabHost.TabSpec driverTab;
		/// <summary>
		/// Tags are matched against TabHost.CurrentTabTag and e.TabId; their order follows the tab
		/// indices.
		/// </summary>
		private readonly string[] tabTags = new [] { "Cus_Sign", "Driver_Sign", "Submit"};
        protected bool STISelected = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);
            
            this.SetContentView(Resource.Layout.MainSignLayout);
			// SelectedLoad must be restored before CheckSignatureCompleteness reads its LoadCache.
			InitializeSelectedLoad ();
            // check for internet connectivity
            CheckConnectivity();
            // customizing actionbar
            ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            WebService = new CrownWebService(this);

            // check if we need to enable 2nd and 3rd tab
            CheckSignatureCompleteness();
            
            CreateFragmentTab(typeof(EPODReportViewController), tabTags[0], "1. Customer Signature");
            // The driver tab is kept so RefreshTab can give it a new intent once STI is chosen.
            driverTab = CreateFragmentTab(typeof(EPODReportViewController), tabTags[1], "2. Driver Signature");
			CreateFragmentTab(typeof(SubmitSignaturesController), tabTags[2], "3. Submit Signatures");

            TabHost.TabChanged += TabHost_TabChanged;

            DisableIncompleteTabs();


            // menu is usually still null here because OnCreateOptionsMenu runs later; that method
            // sets the STI item instead.
            if (menu != null)
            {
                var item = menu.FindItem(Resource.Id.action_CompleteSTI);
                Log.Debug(TMSConnector.TAG, "OnPrepareOptionsMenu STIEnabled:" + this.STIEnabled.ToString());
                item.SetEnabled(STIEnabled);


            }

        }

        // check and open no connection page
        private void CheckConnectivity()
        {
            if (!NetworkDetector.isInternetAvailable(this))
            {
                Log.Debug("TMSLogger", "No Connection Found");
                Intent intent = new Intent(this, typeof(NoInternetController));
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask); // without these flags, there is an exception
                this.StartActivity(intent);
                Finish();
            }
        }

		/// <summary>
		/// Restores the load and also the pickup or drop-off subload, using the index saved for the
		/// current WorkFlow.
		/// </summary>
		protected void InitializeSelectedLoad()
		{
			// if this is restored, selecedLoad will be empty
			if (TMSConnector.SelectedLoad == null)
			{
				Log.Debug ("TMSLogger", "In BaseSignatureViewController InitializeLoad()");
				TMSConnector.getLoadsSync (this);
				var prefs = new SharedPreferenceHelper (this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [prefs.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();

				if (WorkFlow == Workflow.Pickup) 
				{
					int pickupPosition = prefs.GetInt ("SelectedSubloadPickupPosition");
					// A saved index outside the subload list throws here.
					TMSConnector.SelectedSubloadPickup = TMSConnector.SelectedLoad.SubloadsPickup [pickupPosition];
				} else {
					int dropoffPosition = prefs.GetInt ("SelectedSubloadDropoffPosition");
					TMSConnector.SelectedSubloadDropoff = TMSConnector.SelectedLoad.SubloadsDropoff [dropoffPosition];
				}
			}
		}

		void TabHost_TabChanged (object sender, TabHost.TabChangeEventArgs e)
		{
			// Submitting only happens when the third tab opens and both signatures are present.
			if (e.TabId == tabTags [2]) 
			{
				if (hasOriginSignature && hasDriverSignature) 
				{
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetTitle ("Success");
					alert.SetMessage ("Signatures are saved successfully");
					alert.SetPositiveButton ("OK", (senderAlert, args) => {
						// after user confirm signature is saved, send an easypod email
						SendEmail();
					});

					// The web call runs off the UI thread; the alert is shown back on the UI
					// thread.
					new Thread (() => {
						// send signature data to WebService
						var status =  SendSigToWebService();

						RunOnUiThread (() => {
							// Only brings up alert dialog when connection to web service is successful.
							if (status) {	                        
								alert.Show ();
							}

						});

					}).Start ();
				}
			}
		}

        /// <summary>
        /// Flags are only ever set to true here, never cleared, so they stay set while the activity
        /// lives.
        /// </summary>
        private void CheckSignatureCompleteness()
        {
            // if other signature is not null, then origin type signture has been captured
            if ((TMSConnector.SelectedLoad.LoadCache.OtherSignature != null) || this.STISelected )
            {
                hasOriginSignature = true;
            }
            // if driver signature is not null, then driver signature has been captured
            if (TMSConnector.SelectedLoad.LoadCache.DriverSignature != null)
            {
                hasDriverSignature = true;
            }

        }

        protected override void OnResume()
        {
            base.OnResume();

            // check for internet connectivity
            CheckConnectivity();

            // Set globals again
			InitializeSelectedLoad ();
            // set signature complete flag
            CheckSignatureCompleteness();
            // disable tabs if flags not set
            DisableIncompleteTabs();


        }

        /// <summary>
        /// Disable certain tabs if preconditions are not satisfied
        /// </summary>
        private void DisableIncompleteTabs()
        {
            // Tab state: no origin signature locks tabs 1 and 2; no driver signature locks 0 and
            // 2; when both are present, tab 0 is locked.
            Log.Debug("TMSLogger", hasOriginSignature.ToString() + " " + hasDriverSignature.ToString());
            // if neither of precondition is satisfied
            // disable both 2nd and 3rd tab
            if (!hasOriginSignature)
            {
                // lock both 2nd and 3rd tab
                TabWidget.GetChildAt(1).Enabled = false;
                TabWidget.GetChildAt(2).Enabled = false;

            }
            // if driver sig is not complete, disable last tab
            else if (!hasDriverSignature)
            {
                TabWidget.GetChildAt(0).Enabled = false;
                TabWidget.GetChildAt(1).Enabled = true;
                TabWidget.GetChildAt(2).Enabled = false;
                // Moves the user to the driver tab once the customer tab is locked.
                TabHost.CurrentTab = 1;
            }
            else
            {
                TabWidget.GetChildAt(0).Enabled = false;
                TabWidget.GetChildAt(1).Enabled = true;
				var last_view = TabWidget.GetChildAt(2);
                last_view.Enabled = true;
                // Highlights the submit tab once it is unlocked.
                last_view.SetBackgroundColor(Color.ParseColor("#fff68f"));
                TabHost.CurrentTab = 1;

                // if the driver signature has been taken, remove the clear sig button
                if (menu != null)
                {
                    // Once both signatures are taken, clearing a signature is turned off.
                    menu.FindItem(Resource.Id.action_clearSig).SetEnabled(false);
                }
            }

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            // Kept so DisableIncompleteTabs can update menu items later.
            this.menu = menu;
            this.MenuInflater.Inflate(Resource.Menu.signsubmenu, menu);
            if (menu != null)
            {
                
                var item = menu.FindItem(Resource.Id.action_CompleteSTI);
                Log.Debug(TMSConnector.TAG, "OnPrepareOptionsMenu STIEnabled:" + this.STIEnabled.ToString());
                item.SetEnabled(STIEnabled);
                
                
            }
            return true;
        }

        private void CreateButtonTab(string tag, string label, int drawableId = 0)
        {
            TabHost.TabSpec tabSpec = TabHost.NewTabSpec(tag);
            if (drawableId != 0)
            {
                Drawable drawable = Resources.GetDrawable(drawableId);
                tabSpec.SetIndicator(label, drawable);
            }
            else
            {
                tabSpec.SetIndicator(label);
            }


            TabHost.AddTab(tabSpec);

        }

        /// <summary>
        /// initiatial a fragment for tab view
        /// </summary>
        /// <param name="activityType">fragment class type</param>
        /// <param name="tag">used to identify tab</param>
        /// <param name="label">tab text label</param>
        /// <param name="drawableId">image label</param>
        private TabHost.TabSpec CreateFragmentTab(Type activityType, string tag, string label, int drawableId = 0)
        {

            Intent intent = new Intent(this, activityType);
            this.SetWorkFlow(intent);
            // NewTask is added to each tab's content intent.
            intent.AddFlags(ActivityFlags.NewTask);

            TabHost.TabSpec tabSpec = TabHost.NewTabSpec(tag);

            if (drawableId != 0)
            {
                Drawable drawable = Resources.GetDrawable(drawableId);
                tabSpec.SetIndicator(label, drawable);
            }
            else
            {
                tabSpec.SetIndicator(label);
            }

            tabSpec.SetContent(intent);
            TabHost.AddTab(tabSpec);

            return tabSpec;
        }



        /// <summary>
        /// Refreshs tab so activity inside the tab will be recreated based on STI value.
        /// </summary>
        /// <param name="selectedTab">Selected tab.</param>
        /// <param name="activityType">Activity type.</param>
        private void RefreshTab(TabHost.TabSpec selectedTab, Type activityType)
        {
            Log.Debug(TMSConnector.TAG, String.Format("STISelected: {0}", this.STISelected));
            Intent intent = new Intent(this, activityType);
            this.SetWorkFlow(intent);
            // The tab activity reads the "STI" extra to decide how it is built.
            intent.PutExtra("STI", this.STISelected);
            intent.AddFlags(ActivityFlags.ClearTop);
            selectedTab.SetContent(intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            switch (id)
            {
                case global::Android.Resource.Id.Home:
                    Finish();
                    break;
                case Resource.Id.action_sendeposmail:
                    SendEmail();
                    return true;
                case Resource.Id.logout:
                    // reset password
                    TMSConnector.LogoutDriver();

                    var intent = new Intent(ApplicationContext, typeof(RootPageController));
                    intent.AddFlags(ActivityFlags.ClearTop);

                    StartActivity(intent);
                    break;

                case Resource.Id.action_clearSig:
                    // When the submit tab is open, None is passed on.
                    PrisaLixSignatureView.SignatureType signatureType = PrisaLixSignatureView.SignatureType.None;
                    if (TabHost.CurrentTabTag == tabTags[0])
                    {
                        signatureType = CustomerSigType;
                    }
                    else if (TabHost.CurrentTabTag == tabTags[1])
                    {
                        signatureType = DriverSigType;
                    }
                    var ft = FragmentManager.BeginTransaction();
                    // Any open "agreement" dialog is removed first, so only one is shown.
                    var prev = FragmentManager.FindFragmentByTag("agreement");
                    if (prev != null)
                    {
                        ft.Remove(prev);

                    }
                    ft.AddToBackStack(null);

                    var args = new Bundle();
                    args.PutString(PrisaLixSignatureView.dataKey, signatureType.ToString());
                    // create and show fragment
                    var df = UserAgreementController.NewInstance(args);
                    df.Show(ft, "agreement");
                    return true;
                case Resource.Id.action_CompleteSTI:
                    STISelected = true;
					Toast.MakeText(this, "You selected the STI mode", ToastLength.Long).Show ();

                    // This marker value is stored as the signee when the STI mode is chosen.
                    TMSConnector.SelectedLoad.LoadCache.OtherSignee = "STIB8E8STI";
                    RefreshTab(driverTab, typeof(EPODReportViewController));

                    // STI stands in for the customer signature, so the driver tab unlocks right
                    // away.
                    hasOriginSignature = true;
                    DisableIncompleteTabs();
                    return true;
                default:
                    break;


            }
            return base.OnOptionsItemSelected(item);


        }

    }
}
