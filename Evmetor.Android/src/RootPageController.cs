/*
 * Signs a driver in when the app launches. If there is no network it opens NoInternetController
 * and closes itself; otherwise it loads any stored driver into the shared
 * TMSConnector.CurrentDriver, fills in the form, and signs on straight away when remember me is on
 * and a token exists. Sign-on runs CrownWebService off the UI thread and saves the returned token
 * in shared preferences. It then fetches the driver's loads behind a progress bar and opens the
 * load list, while any failure is shown as an alert on this page.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
    [Activity(Label = "Evmetor ePOD", MainLauncher = true, Theme = "@style/Theme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
    class RootPageController : Activity
    {
        /// <summary>
        /// The view fields stay null until OnCreate has set the layout, which happens only after
        /// the connectivity check passes.
        /// </summary>
        TextView usernameText = null;
        TextView passwordText = null;
        Switch remeberMeSwtich = null;
        Button loginButton = null;
        /// <summary>
        /// Static message that validateCredentials writes and the failed-login alert reads; the
        /// only text it ever gets is the empty-field message.
        /// </summary>
        public static string validationMsg = string.Empty;

        /// <summary>
        /// Order matters: the connectivity check runs before the layout is set, and the driver
        /// context and location service start before any stored driver is read. Without a
        /// connection the page has finished and goes no further.
        /// </summary>
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CheckConnectivity();
            // CheckConnectivity calls Finish when offline, which makes IsFinishing true, so
            // returning here avoids inflating the layout and starting the location service for a
            // page that is closing.
            if (IsFinishing) return;
            SetContentView(Resource.Layout.LoginPage);
            TMSConnector.CreateDriverContext();

            Intent serviceIntent = new Intent(this, typeof(LocationManagerService));
            StartService(serviceIntent);

            usernameText = FindViewById<TextView>(Resource.Id.user_name);
            passwordText = FindViewById<TextView>(Resource.Id.password);
            remeberMeSwtich = FindViewById<Switch>(Resource.Id.remember_me);
            loginButton = FindViewById<Button>(Resource.Id.login);

            // GetDriver is awaited only when no driver is already in memory, and it can still
            // leave CurrentDriver null, which is why the next check repeats the null test.
            if (TMSConnector.CurrentDriver == null)
            {
                await TMSConnector.GetDriver();

            }
            if (TMSConnector.CurrentDriver != null)
            {
                if (!string.IsNullOrEmpty(TMSConnector.CurrentDriver.Password) && !string.IsNullOrEmpty(TMSConnector.CurrentDriver.Password))
                {
                    // The form is prefilled only when a stored password exists; otherwise the
                    // fields stay as inflated.
                    usernameText.Text = TMSConnector.CurrentDriver.UserName;
                    passwordText.Text = TMSConnector.CurrentDriver.Password;
                    remeberMeSwtich.Checked = TMSConnector.CurrentDriver.shouldSavePassword;
                }
                // A stored token triggers sign-on without a button press while remember me is on,
                // using the credentials already on CurrentDriver; logout clears the flag.
                if (TMSConnector.CurrentDriver.shouldSavePassword && !string.IsNullOrEmpty(TMSConnector.CurrentDriver.Token))
                {
                    SignOn();
                }
            }

            // The click handler is attached only after the awaited driver lookup, so the button
            // does nothing until OnCreate has resumed past that await.
            loginButton.Click += handlerUserLogin;
        }

        #region Network Connectivity
        protected override void OnResume()
        {
            base.OnResume();
            // OnResume also runs right after OnCreate, so the first start checks twice, and
            // returning to this page while offline sends the user to NoInternetController.
            CheckConnectivity();
        }

        void CheckConnectivity()
        {
            if (!NetworkDetector.isInternetAvailable(this))
            {
                Log.Debug("TMSLogger", "No Connection Found");
                Intent noInternet = new Intent(this, typeof(NoInternetController));
                StartActivity(noInternet);
                Finish();
            }
        }

        #endregion

        /// <summary>
        /// On valid input it replaces CurrentDriver with a new Driver that holds only the typed
        /// name, password and switch state. On invalid input it alerts with validationMsg and
        /// clears both fields.
        /// </summary>
        void handlerUserLogin(object sender, EventArgs e)
        {
            if (validateCredentials())
            {
                TMSConnector.CurrentDriver = new Driver();
                TMSConnector.CurrentDriver.UserName = usernameText.Text;
                TMSConnector.CurrentDriver.Password = passwordText.Text;
                TMSConnector.CurrentDriver.shouldSavePassword = remeberMeSwtich.Checked;
                SignOn();

            }
            else
            {
                UIHelper.ShowAlertDialog(this, "Sign On Error", validationMsg, "OK", null, false);
                usernameText.Text = string.Empty;
                passwordText.Text = string.Empty;
            }
        }

        /// <summary>
        /// Declared async void, so callers neither wait for it nor see its exceptions, and every
        /// error has to be caught inside.
        /// </summary>
        async void SignOn()
        {
            try
            {
                // The synchronous sign-on call runs off the UI thread; its result message is read
                // from TMSConnector.SignOnMessage.
                bool signOnSuccess = await Task.Run(() => new CrownWebService(this).signOn());
                if (!signOnSuccess)
                {
                    UIHelper.ShowAlertDialog(this, "Sign On Error", TMSConnector.SignOnMessage, "OK", null, false);
                    Log.Debug("TMSLogger", "Sign On Error");
                }
                else
                {
                    // The token is written under "LoginToken" only when sign-on returned a
                    // non-empty one.
                    if (!string.IsNullOrEmpty(TMSConnector.CurrentDriver.Token))
                    {
                        SharedPreferenceHelper spHelper = new SharedPreferenceHelper(this);
                        spHelper.Add("LoginToken", TMSConnector.CurrentDriver.Token);
                        Log.Debug("TMSLogger", "Putting LoginToken in SharedPreference");
                    }
                    // getLoads runs as the progress bar's work delegate, and the second delegate
                    // passed here opens LoadListSwipeController.
                    await UIHelper.ShowProgressBarAsync(this, "Loading", "please wait",
                        async () =>
                        {
                            await TMSConnector.getLoads(this);
                        },
                        () =>
                        {
                            Intent loadListIntent = new Intent(this, typeof(LoadListSwipeController));
                            StartActivity(loadListIntent);
                        });
                }
            }
            catch (Exception e)
            {
                // A failed sign-on or load fetch leaves the user on this page with its message.
                Log.Debug("TMSLogger", "SignOn() " + e.Message);
                UIHelper.ShowAlertDialog(this, "Sign On Error", e.Message, "OK", null, false);
            }
        }

        private bool validateCredentials()
        {
            // Whitespace-only input fails like empty input: a username of "   " gives false and
            // sets the message.
            if (string.IsNullOrWhiteSpace(usernameText.Text) || string.IsNullOrWhiteSpace(passwordText.Text))
            {
                validationMsg = "username or password cannot be empty";
                return false;
            }
            return true;
        }
    }
}
