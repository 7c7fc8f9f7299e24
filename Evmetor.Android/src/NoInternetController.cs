/*
 * Shows a try-again screen while the network is down and returns to the root screen once a
 * connection is found.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Util;
using Evmetor.Android.Model;

namespace Evmetor.Android
{
    [Activity(Label = "No Internet")]
    public class NoInternetController : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Log.Debug(@"TMSLogger", "No Internet Controller");
            SetContentView(Resource.Layout.TryAgain);
            var tryAgainButton = FindViewById<Button>(Resource.Id.try_again);
            tryAgainButton.Click += TryAgain_Click;
            ActionBar.SetIcon(global::Android.Resource.Color.Transparent);

            Toast.MakeText(this, "Please check your network connection and try again.", ToastLength.Long).Show();

        }

        private void TryAgain_Click(object sender, EventArgs e)
        {
            // With no connection yet, a tap does nothing and the screen stays. With one, the root
            // screen starts and this screen finishes, so back does not return here.
            if (NetworkDetector.isInternetAvailable(this))
            {
                Intent nextScreen = new Intent(this, typeof(RootPageController));
                StartActivity(nextScreen);

                Finish();
            }

        }
    }
}
