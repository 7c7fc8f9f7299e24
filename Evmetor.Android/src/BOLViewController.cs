/*
 * Shows a bill of lading for the load whose ID arrives in the LOADID intent extra. The report URL
 * is fetched from the web service on a background thread. loadWebView then runs on the UI thread
 * to display it through an embedded document viewer and close the spinner.
 */
using System;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;

namespace Evmetor.Android
{
	[Activity(Label = "Bill of Lading")]	
	public class BOLViewController:BaseTMSActivity
	{
		private string url = string.Empty;
		private ProgressDialog progressDialog;
		private WebView webView;
		IMenu menu;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.ViewDamageWeb);

			string loadID =  Intent.GetStringExtra ("LOADID") ?? String.Empty;

			// With no LOADID nothing is fetched, the spinner is never created and the web view
			// stays blank.
			if (loadID != String.Empty) 
			{
				progressDialog = new ProgressDialog (this);
				progressDialog.SetTitle ("Loading");
				progressDialog.SetMessage ("loading document, please wait...");
				progressDialog.SetProgressStyle (ProgressDialogStyle.Spinner);
				progressDialog.SetIcon (Resources.GetDrawable (Resource.Drawable.transparent));
				progressDialog.Show ();

				new Thread (() => {
					url = new CrownWebService (this).GetBOLReportURL (loadID);
					RunOnUiThread (() => {
						loadWebView ();
					});

				}).Start ();
			}
		}

		/// <summary>
		/// Called only from the worker's RunOnUiThread callback, after url has been set. It relies
		/// on progressDialog having been created and shown in OnCreate.
		/// </summary>
		private void loadWebView()
		{
			webView = FindViewById<WebView> (Resource.Id.webView);			

			webView.Settings.JavaScriptEnabled = true;
			webView.Settings.SetPluginState (WebSettings.PluginState.On);
			webView.LoadUrl ("https://docs.google.com/gview?embedded=true&url=" + url);

			global::Android.Util.Log.Debug ("TMSLogger", "BOL Google URL " + TMSConnector.GOOGLE_DOC + url);
			progressDialog.Dismiss ();
		}	
	}
}
