using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Evmetor.Android
{
	[Application (Label = "@string/app_name", Debuggable = false)]
	class TMSApplication :Application
	{
		public TMSApplication (IntPtr handle, JniHandleOwnership ownerShip)
			: base (handle, ownerShip)
		{			
		}

		public override void OnCreate ()
		{			
			base.OnCreate ();
			AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;			
		}

		void AndroidEnvironment_UnhandledExceptionRaiser (object sender, RaiseThrowableEventArgs e)
		{			
			// A crash without a connection opens the no-internet screen; otherwise the app returns
			// to the start screen. Started from the application, the screen needs a new task, and
			// the crash is handled so the process lives on to show it.
			if (!NetworkDetector.isInternetAvailable (this)) {
				StartActivity (new Intent (this, typeof(NoInternetController)).AddFlags (ActivityFlags.NewTask));
			} else {
				StartActivity (new Intent (this, typeof(RootPageController)).AddFlags (ActivityFlags.NewTask));
			}
			e.Handled = true;
		}
				
	}
}
