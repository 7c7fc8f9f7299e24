/*
 * Lets a driver pick email recipients for a pickup or drop-off and send the load's documents to
 * them. The activity reads the workflow, location type and code from its intent. It makes sure a
 * selected load and the location emails are present in TMSConnector, then fills two lists: dealer
 * emails filtered to that workflow, type and code, and an "other" list seeded with the driver's
 * own address. Menu actions send the checked entries, log out, or open a dialog that appends new
 * addresses. ListUtils resizes each list view to its full content after every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Evmetor.Android.Utility;


using System.Text.RegularExpressions;

namespace Evmetor.Android
{
    public static class ListUtils
    {
        /// <summary>
        /// Sizes a list view to the sum of its rows' measured heights plus dividers, so every row
        /// is laid out without scrolling. It builds a throwaway row view for each adapter position.
        /// </summary>
        public static void setDynamicHeight(ListView mListView)
        {
            IListAdapter mListAdapter = mListView.Adapter;
            if (mListAdapter == null) return;

            int height = 0;
            // The width spec is unspecified, so rows measure at their natural width. The list's
            // current Width is passed only as a size hint.
            int widthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(mListView.Width, MeasureSpecMode.Unspecified);
            for (int i = 0; i < mListAdapter.Count; i++)
            {
                View listItem = mListAdapter.GetView(i, null, mListView);
                // A height spec of 0 is the unspecified mode with size 0, so each row reports its
                // natural height.
                listItem.Measure(widthMeasureSpec, 0);
                height += listItem.MeasuredHeight;
            }
            ViewGroup.LayoutParams lp = mListView.LayoutParameters; 
            // Dividers sit only between rows, so three rows of 50 with a divider of 2 give 150 + 2
            // * 2 = 154. With no rows there is no divider and the height is 0.
            lp.Height = height + (mListView.DividerHeight * Math.Max(0, mListAdapter.Count - 1));
            mListView.LayoutParameters = lp;
            mListView.RequestLayout();
        }
    }

    [Activity(Label = "Emails")]
    class EmailSelectlistController : BaseTMSActivity
    {
        private ListView dealerList;
        private ListView otherList;
        private EmailListAdapter dealerListAdapter;
        private EmailListAdapter otherListAdapter;

        /// <summary>
        /// These stay null until OnCreate's awaited fetch is done, and the menu handlers check for
        /// that.
        /// </summary>
        public List<EmailListItem> dealerEmailData;
        public List<EmailListItem> otherEmailData;

        private string locationType;
        private string locationCode;
        private Evmetor.Android.androidServer.Workflow workFlow;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EmailSelectList);
            dealerList = FindViewById<ListView>(Resource.Id.DealerMailList);
            otherList = FindViewById<ListView>(Resource.Id.OtherMailList);

            // Any value other than "PICKUP", including a missing extra, selects Dropoff.
            workFlow = Intent.GetStringExtra("WORKFLOW") == "PICKUP" ?
                Evmetor.Android.androidServer.Workflow.Pickup : Evmetor.Android.androidServer.Workflow.Dropoff;
            locationType = Intent.GetStringExtra("TYPE");
            locationCode = Intent.GetStringExtra("CODE");

            // Get emails from web service and load them in the list view
            // Always load data because the user could add a new dealer so the code has to be pulled again.

            await InitializeLoad();

            // The filter uses the same workflow, type and code that handleEmailEntered stamps on
            // new entries. Added dealer addresses therefore match this list's criteria.
            dealerEmailData = TMSConnector.LocationEmails.Where(e => e.WorkFlow == workFlow &&
                e.Type == locationType && e.Code == locationCode).ToList();
            dealerListAdapter = new EmailListAdapter(this, dealerEmailData);
            dealerList.Adapter = dealerListAdapter;

            otherEmailData = new List<EmailListItem>();
            otherEmailData.Add(new EmailListItem(TMSConnector.importantEmails["My Email"], true, false));
            otherListAdapter = new EmailListAdapter(this, otherEmailData);
            otherList.Adapter = otherListAdapter;

            // Heights are set after the adapters are attached, because setDynamicHeight returns
            // early when a list has no adapter.
            ListUtils.setDynamicHeight(dealerList);
            ListUtils.setDynamicHeight(otherList);
        }

        protected override async void OnResume()
        {
            base.OnResume();

            // InitializeLoad fetches only what is still null, so once both values are loaded this
            // call does nothing.
            await InitializeLoad();
        }

        /// <summary>
        /// Fills in a missing selected load, then missing location emails. The emails are requested
        /// by the load's id, so the load must be resolved first.
        /// </summary>
        async Task InitializeLoad()
        {
            if (TMSConnector.SelectedLoad == null)
            {
                TMSConnector.getLoadsSync(this);
                SharedPreferenceHelper spHelper = new SharedPreferenceHelper(this);
                // The load is chosen by the list position saved in shared preferences, so it
                // depends on getLoadsSync having filled DriverLoads first.
                TMSConnector.SelectedLoad = TMSConnector.DriverLoads[spHelper.GetInt("SelectedLoadPosition")];
                TMSConnector.setSelectedLoad();
                // Vehicles are sorted by status; a null vehicle list stays null because of the
                // null-conditional call.
                TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy(V => V.Status).ToList();
            }

            if (TMSConnector.LocationEmails == null)
            {
                await TMSConnector.GetLocationEmails(this, Convert.ToInt32(TMSConnector.SelectedLoad.LoadID));
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.homeMenu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every case falls through to the base handler's return value after its own work.
            switch (item.ItemId)
            {

                case Resource.Id.sendEmail_button:
                    // The lists are filled once OnCreate's fetch is done; until then there is
                    // nothing to send or add to.
                    if (dealerEmailData == null) break;

                    // Gather emails that have checked checkbox and send email
                    var emailsToSend = new List<EmailListItem>();
                    // Dealer entries come first, then the other entries, each in list order. Only
                    // items whose switch left Checked true are sent.
                    emailsToSend.AddRange(dealerEmailData.Where(e => e.Checked));
                    emailsToSend.AddRange(otherEmailData.Where(e => e.Checked));

                    System.Diagnostics.Debug.WriteLine("Sending email documents to dealers loadid: " + Convert.ToInt32(TMSConnector.SelectedLoad.LoadID));

                    CrownWebService service = new CrownWebService(this);

                    // Run in the background since email take some time
                    UIHelper.Promise<bool>(this, "Sending Email", "Please wait", () =>
                    {
                        // The workflow read in OnCreate picks the pickup or drop-off service call;
                        // both get the same load id, recipients, type and code.
                        if (workFlow == Evmetor.Android.androidServer.Workflow.Pickup)
                            return service.EmailPickupePOD(Convert.ToInt32(TMSConnector.SelectedLoad.LoadID), emailsToSend, locationType, locationCode);
                        return service.EmailDropoffePOD(Convert.ToInt32(TMSConnector.SelectedLoad.LoadID), emailsToSend, locationType, locationCode);
                    }, (emailStatus) =>
                    {
                        // On success the activity returns to the selected-load screen with
                        // ClearTop, which removes the activities above it, and then finishes. On
                        // failure it stays open, so the driver can retry with the same selections.
                        if (emailStatus)
                        {
                            Toast.MakeText(this, "Email sent", ToastLength.Long).Show();

                            Intent intent = new Intent(this, typeof(SelectedLoadViewController));
                            intent.AddFlags(ActivityFlags.ClearTop);
                            StartActivity(intent);
                            Finish();
                        }
                        else
                        {
                            Toast.MakeText(this, "Failed to send email", ToastLength.Long).Show();
                        }
                    });
                    break;
                case Resource.Id.logout_button:

                    TMSConnector.LogoutDriver();
                    // ClearTop returns to the root page and removes the activities stacked above
                    // it.
                    Intent logoutIntent = new Intent(ApplicationContext, typeof(RootPageController));
                    logoutIntent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(logoutIntent);

                    break;
                case Resource.Id.addDealer:
                    if (dealerEmailData == null) break;
                    var transaction = FragmentManager.BeginTransaction();
                    // Any earlier dialog with the same tag is removed in the same transaction, so
                    // only one add-email dialog is shown.
                    var prev = FragmentManager.FindFragmentByTag("SelectDealerEmail");
                    if (prev != null)
                    {
                        transaction.Remove(prev);
                    }
                    transaction.AddToBackStack(null);

                    AddDealerEmailController addDealerEmail = new AddDealerEmailController();
                    // Dealer addresses are marked to be stored; addresses added to the other list
                    // are not.
                    addDealerEmail.AddDealerClicked += (object sender, string emailEntered) =>
                    {
                        handleEmailEntered(emailEntered, dealerEmailData, dealerListAdapter,
                            dealerList, true);
                    };
                    addDealerEmail.AddOtherClicked += (object sender, string emailEntered) =>
                    {
                        handleEmailEntered(emailEntered, otherEmailData, otherListAdapter,
                            otherList, false);
                    };
                    addDealerEmail.Show(transaction, "SelectDealerEmail");

                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Checks the entered address, then appends it to the given list, refreshes that adapter
        /// and resizes the list view. The same method serves both lists; storeThisEmail becomes the
        /// item's IsNewEmail flag.
        /// </summary>
        private void handleEmailEntered(string emailEntered, List<EmailListItem> emailData,
            EmailListAdapter emailAdapter, ListView emailListView, bool storeThisEmail)
        {
            // isEmailInvalid returns true for bad input, so this branch runs only for an address
            // that passes the check.
            if (!isEmailInvalid(emailEntered))
            {
                Toast.MakeText(this, string.Format("{0} has been addded", emailEntered), ToastLength.Long).Show();

                // Add email to the list and load it in listview
                var emailListItem = new EmailListItem(emailEntered, false, true);
                // The new item gets this screen's type, code and workflow, so it matches the
                // dealer filter used in OnCreate.
                emailListItem.Type = this.locationType;
                emailListItem.Code = this.locationCode;
                emailListItem.WorkFlow = this.workFlow;
                emailListItem.IsNewEmail = storeThisEmail;

                emailData.Add(emailListItem);
                // The same list instance is passed back, so this mainly triggers
                // NotifyDataSetChanged to redraw the rows.
                emailAdapter.RefreshData(emailData);
                ListUtils.setDynamicHeight(emailListView);
            }
            else
            {
                Toast.MakeText(this, "Please enter a valid email", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Returns true when the input is null, empty, whitespace or does not match the pattern,
        /// with letters matched case-insensitively. A match that runs past the 500 ms timeout
        /// throws RegexMatchTimeoutException instead of returning.
        /// </summary>
        private bool isEmailInvalid(string entered)
        {
            return string.IsNullOrWhiteSpace(entered) || !Regex.IsMatch(entered,
                @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(500));
        }
    }
}
