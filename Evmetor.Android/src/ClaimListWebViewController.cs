using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Evmetor.Android.Model;

namespace Evmetor.Android
{
	/// <summary>
	/// Handling rotation itself stops the activity being recreated, so the page is not reloaded.
	/// </summary>
	[Activity(Label = "Claim Information", ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class ClaimListWebViewController:BaseTMSActivity
	{
		WebView webView;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.ClaimListWebView);

			webView = FindViewById<WebView> (Resource.Id.webView);


			// A restored WebView keeps its page but not its settings, so both get them; a new one
			// loads the page again.
			webView.Settings.JavaScriptEnabled = true; 
			webView.Settings.SetPluginState(WebSettings.PluginState.On);
			if (savedInstanceState != null) {
				webView.RestoreState(savedInstanceState);
			} else {
				var carrierId = Resources.GetString(Resource.String.carrierID);
				webView.LoadUrl(string.Format("https://images.fleetportal.example/ViewDamages.aspx?vehicleID={0}&carrier={1}", TMSConnector.SelectedVehicle.ID,carrierId));
			}

		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			webView.SaveState(outState);
		}
	}
}
