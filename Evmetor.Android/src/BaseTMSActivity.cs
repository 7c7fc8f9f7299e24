/*
 * Common base activity that sends the user to the no-connection screen whenever the activity is
 * created or resumed without internet. It also makes the action bar's home button close the
 * current screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Evmetor.Android
{
	public class BaseTMSActivity : global::Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RedirectIfConnectionNotAvailable();
            ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            RedirectIfConnectionNotAvailable();  
        }

        /// <summary>
        /// Finishing here does not stop the caller, so the rest of OnCreate, and any subclass code
        /// after base.OnCreate, still runs.
        /// </summary>
        private void RedirectIfConnectionNotAvailable()
        {
            if (!NetworkDetector.isInternetAvailable(this))
            {
                global::Android.Util.Log.Debug("TMSLogger", "No Connection Found");
                Intent intent = new Intent(this, typeof(NoInternetController));
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask); // without these flags, there is an exception
                this.StartActivity(intent);
                this.Finish();
                return;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home finishes the activity, and the base handler still runs afterwards.
                case global::Android.Resource.Id.Home:
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }


    }
}
