namespace Evmetor.Android
{
	using global::Android.App;
	using global::Android.Content;
	using global::Android.Views;
	using global::Android.Webkit;
	using global::Android.Widget;
	using Evmetor.Android.Model;
	using Evmetor.Android.Utility;
	using System.Threading;
	using global::Android.Net;
	using global::Android.Graphics;
	using global::Android.Util;

	[Activity(Label = "Contract and Manifest")]
	public class ManifestViewController : BaseTMSActivity
	{
		string url = string.Empty;
		ProgressDialog progressDialog;
		WebView webView;
		IMenu menu;

		protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.ManifestWebView);	
			InitializeLoad ();

			// OnCreateOptionsMenu has usually not run yet, so menu is normally null here; the Sign
			// item is set there instead.
			if (this.menu != null) 
			{
				this.menu.FindItem(Resource.Id.Sign).SetEnabled (!TMSConnector.SelectedLoad.isManifestSigned);
			}

			progressDialog = new ProgressDialog(this);
            progressDialog.SetTitle("Loading");
            progressDialog.SetMessage("loading document, please wait...");
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(Resources.GetDrawable(Resource.Drawable.IconNoRound));
			progressDialog.Show();

			// Create a web service call to get the url
            new Thread(() => {

				// The URL is fetched on a background thread; the WebView can only be touched on
				// the UI thread, hence RunOnUiThread.
				url = new CrownWebService(this).GetManifestURL();
                RunOnUiThread(() => {
					loadWebView();
				});
			}).Start();

		}

		// Initializes the load IF the SelectedLoad is null
		void InitializeLoad()
		{
			// The selected load can be null when the screen is restored without the list, for
			// example after the process restarts. It is rebuilt from the saved row position.
			if (TMSConnector.SelectedLoad == null)
			{
				Log.Debug ("TMSLogger", "In ManifestViewController InitializeLoad()");

				TMSConnector.getLoadsSync (this);

				// Use our shared preference helper to get the selected loads position and set the selected load to that load position
				SharedPreferenceHelper shPref = new SharedPreferenceHelper (this);

				// This assumes the reloaded list has the same order as when the position was
				// saved. GetInt's default is used if nothing was saved.
				TMSConnector.SelectedLoad = TMSConnector.DriverLoads [shPref.GetInt("SelectedLoadPosition")];


				TMSConnector.setSelectedLoad ();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			Log.Debug ("TMSLogger", "In ManifestViewController OnResume()");  

			// Sets the Load if we are coming in without first setting it
			InitializeLoad();
		}

			void loadWebView()
			{
				//Initialize the webview and load the page
			webView = base.FindViewById<WebView>(Resource.Id.ManifestWebView);
			webView.Settings.JavaScriptEnabled = true;
			webView.Settings.SetPluginState(WebSettings.PluginState.On);
			// The document is shown through the Google Docs viewer, which needs the manifest URL
			// appended as its url parameter.
			webView.LoadUrl("https://docs.google.com/gview?embedded=true&url=" + url);
				progressDialog.Hide();
			}

		/*
		* Allows you to define options that will show up in the top bar. Refer to the R.Menu.ManifestSignaturePageTopMenu.xml file
		* to determine the options which are available
		*/
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			this.menu = menu;
			base.MenuInflater.Inflate(Resource.Menu.ManifestSignaturePageTopMenu, menu);

			// Do we need to enable signature button or not.
			if (this.menu != null) 
			{
				this.menu.FindItem(Resource.Id.Sign).SetEnabled (!TMSConnector.SelectedLoad.isManifestSigned);
			}

			return true;
		}
		/*
		* Runs the set of commands that happen when you either go back or click one of the options defined in the 
		* menu file in OnCreateOptionsMenu. 
		*/
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.Sign:
					Intent loadSegue = new Intent(this, typeof(ManifrstSignatureViewController));
					StartActivity(loadSegue);
					// This screen closes so that Back from the signature screen returns to the
					// load list.
					Finish();

					return true;

				case Resource.Id.LogoutButton:
					// Logout button, the code after handles the logic for resetting everything, just have to navigate back
					TMSConnector.LogoutDriver();

					// Create a new intent to run after the switch statement (kind of like a segue in iOS)
					var logoutIntent = new Intent(base.ApplicationContext, typeof(RootPageController));
					logoutIntent.AddFlags (ActivityFlags.ClearTop);
					StartActivity (logoutIntent);
					break;
			}

			// https://developer.xamarin.com/guides/android/user_interface/menus/
			return base.OnOptionsItemSelected(item);
		}
	}
}
