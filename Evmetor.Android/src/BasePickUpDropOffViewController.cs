/*
 * Base for pickup and drop-off screens that share a list with a sticky, parallax-scrolling header.
 * A subclass gives the layout and the list view. OnCreate sets the layout first so that
 * GetListView can find its view, then makes sure a selected load exists before attaching the
 * header. InitializeSelectedLoad runs again on every resume to rebuild TMSConnector state after
 * the process has been restored.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using StickyHeader;
using Evmetor.Android.Utility;
using Android.Content;
using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Android.Util;

namespace Evmetor.Android
{
	internal abstract class BasePickUpDropOffViewController: BaseTMSActivity
	{
		protected TextView StickyHeaderTitle;
		protected TextView StickySubtitle;
		private const int MIN_HEIGHT = 120;

		private string fontPath = "fonts/Lobster.ttf";

		// override this when inherited
		public abstract ListView GetListView();
		public abstract int GetLayoutView ();

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);

			SetContentView (GetLayoutView ());
			InitializeSelectedLoad ();

			StickyHeaderTitle = FindViewById <TextView> (Resource.Id.stickyHeaderTitle);
			StickySubtitle = FindViewById <TextView> (Resource.Id.stickySubtitle);

			var stickyLayout = FindViewById<FrameLayout>(Resource.Id.stickylayout);

			// The header sticks to the subclass's list and shrinks to no less than MIN_HEIGHT,
			// while the title moves at half the scroll rate.
			StickyHeaderBuilder.StickTo (GetListView())
				.SetHeader(Resource.Id.header, stickyLayout)
				.SetMinHeight(MIN_HEIGHT)
				.SetAnimator (() => StickyHeader.Animator.AnimatorBuilder.Create().ApplyVerticalParallax(StickyHeaderTitle, 0.5f))
				.Apply ();

			// reset readyforpickup and ready for dropoff
			TMSConnector.ResetReadyForStatusChange ();
        }

		protected override void OnResume() 
		{
			base.OnResume ();
			// load selected load
			InitializeSelectedLoad ();
		}
			
		/// <summary>
		/// Does nothing when a load is already selected. Otherwise it fetches the driver loads
		/// synchronously and selects the one at the position stored in shared preferences under
		/// SelectedLoadPosition.
		/// </summary>
		protected virtual void InitializeSelectedLoad()
		{
			// done for when user restore the app, and load page is newly created.
			if (TMSConnector.SelectedLoad == null)
			{
				Log.Debug ("TMSLogger", "In BasePickUpDropOffViewController InitializeLoad()"); 
				TMSConnector.getLoadsSync (this);
				var prefs = new SharedPreferenceHelper (this);
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [prefs.GetInt ("SelectedLoadPosition")];
				TMSConnector.setSelectedLoad ();
			}
		}

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.LogoutMenu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            
            switch (id)
            {
                // Logout ends the driver session and reopens the root page with ClearTop before
                // the base handler runs.
                case (Resource.Id.logout):
                    TMSConnector.LogoutDriver();
                    var intent = new Intent(ApplicationContext, typeof(RootPageController));
                    intent.AddFlags(ActivityFlags.ClearTop);

                    StartActivity(intent);
                    break;
            }
                
            return base.OnOptionsItemSelected(item);
        }
			
	}
}
