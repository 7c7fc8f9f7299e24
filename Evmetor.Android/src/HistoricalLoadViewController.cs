/*
 * Shows the current driver's archived loads in an embedded web view. The page address carries the
 * company id, read from a string resource, and the driver's base id.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using Evmetor.Android.Model;

namespace Evmetor.Android
{
    [Activity(Label = "View Historical Loads")]
    public class HistoricalLoadViewController : BaseTMSActivity
    {
        private WebView webView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.archiveLayout);
            webView = this.FindViewById<WebView>(Resource.Id.archiveWebView);
            // JavaScript is enabled because the page runs inside the WebView rather than an
            // external browser.
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.On);
            string wsid = Application.Context.Resources.GetString(Resource.String.WebServiceId);
            int driverId = TMSConnector.CurrentDriver.BaseId;
            // The company id is URL-escaped because it comes from a resource string; the driver id
            // is an integer and needs no escaping.
            webView.LoadUrl("https://mobile.tms.example/webepod/LoadsArchive?CompanyID=" + Uri.EscapeDataString(wsid) + "&driverID=" + driverId);
        }
    }
}
