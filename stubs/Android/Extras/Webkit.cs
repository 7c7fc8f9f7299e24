// Stand-in for Android.Webkit (Mono.Android): a WebView that records each URL it is given and shows the
// current one on the device's screen. It fetches nothing.
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebView : View
	{
		const string StateKey = "WebView.urls";
		/// <summary>Every URL loaded, in order; the last is the current page.</summary>
		internal readonly List<string> Urls = new List<string> ();

		public WebView (Context context) : base (context) { }
		public WebView (Context context, IAttributeSet attrs) : base (context, attrs) { }

		public WebSettings Settings { get; } = new WebSettings ();
		public string Url => Urls.Count > 0 ? Urls [Urls.Count - 1] : null;
		internal WebViewClient Client;

		public void SetWebViewClient (WebViewClient client) => Client = client;

		public void LoadUrl (string url) => Urls.Add (url);

		public void SaveState (Bundle outState) => outState.PutString (StateKey, string.Join ("\n", Urls));

		public void RestoreState (Bundle inState)
		{
			var urls = inState.GetString (StateKey);
			if (urls != null) {
				Urls.Clear ();
				Urls.AddRange (urls.Split ('\n'));
			}
		}

		internal override string ScreenText () => Url;
	}

	public class WebViewClient : Java.Lang.Object
	{
	}

	public class WebSettings : Java.Lang.Object
	{
		public enum PluginState { On = 0, OnDemand = 1, Off = 2 }

		public bool JavaScriptEnabled { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DisplayZoomControls { get; set; } = true;
		internal PluginState Plugins = PluginState.Off;

		public void SetPluginState (PluginState state) => Plugins = state;
	}
}
