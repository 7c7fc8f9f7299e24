// Stand-in for Android.App.TabActivity and Android.Widget.TabHost/TabWidget (Mono.Android): one
// indicator view a tab in the TabWidget; the current tab's content is the root view of an activity made
// from the tab's intent, so the device's screen and click commands reach it. The `tab N` command
// chooses a tab as a touch on its indicator does: a disabled indicator can't be chosen.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.App
{
	public class TabActivity : Activity
	{
		Widget.TabHost host;
		internal bool GroupResumed;

		/// <summary>The TabHost of the content view (a default one when no content was set).</summary>
		public Widget.TabHost TabHost {
			get {
				if (host == null) {
					host = Widget.TabHost.Find<Widget.TabHost> (Content);
					if (host == null) {
						if (Content.ChildCount > 0)
							throw new InvalidOperationException ("Your content must have a TabHost whose id attribute is 'android.R.id.tabhost'");
						SetContentView (host = new Widget.TabHost (this));
					}
					host.Group = this;
				}
				return host;
			}
		}

		public Widget.TabWidget TabWidget => TabHost.TabWidget;

		protected internal override void OnResume ()
		{
			base.OnResume ();
			GroupResumed = true;
			if (host?.CurrentActivity != null)
				Widget.TabHost.Resume (host.CurrentActivity);
		}

		protected internal override void OnPause ()
		{
			base.OnPause ();
			GroupResumed = false;
			if (host?.CurrentActivity != null)
				Widget.TabHost.Pause (host.CurrentActivity);
		}

		protected internal override void OnDestroy ()
		{
			base.OnDestroy ();
			host?.DestroyAll ();
		}
	}

}

namespace Android.Widget
{
	public class TabHost : FrameLayout
	{
		readonly List<TabSpec> specs = new List<TabSpec> ();
		int current = -1;
		TabWidget widget;
		FrameLayout content;
		internal TabActivity Group;

		public TabHost (Context context) : base (context) { }
		public TabHost (Context context, IAttributeSet attrs) : base (context, attrs) { }

		public event EventHandler<TabChangeEventArgs> TabChanged;

		public class TabChangeEventArgs : EventArgs
		{
			public TabChangeEventArgs (string tabId) { TabId = tabId; }
			public string TabId { get; }
		}

		public sealed class TabSpec : Java.Lang.Object
		{
			internal string Label;
			internal Intent Intent;
			internal Activity Activity;

			internal TabSpec (string tag) { Tag = tag; }

			public string Tag { get; }
			public TabSpec SetIndicator (string label) { Label = label; return this; }
			public TabSpec SetIndicator (string label, Drawable icon) { Label = label; return this; }
			public TabSpec SetContent (Intent intent) { Intent = intent; return this; }
		}

		/// <summary>The first view of type T in the tree, the root included (exact: of that very class).</summary>
		internal static T Find<T> (View view, bool exact = false) where T : View
		{
			if (view is T t && (!exact || view.GetType () == typeof (T)))
				return t;
			if (view is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++) {
					var found = Find<T> (g.GetChildAt (i), exact);
					if (found != null)
						return found;
				}
			return null;
		}

		/// <summary>The layout's TabWidget and tab content (its first plain FrameLayout); a host without children gets both.</summary>
		void Setup ()
		{
			if (widget != null)
				return;
			// A TabHost with no children makes Android's setup() throw. This stub builds a tab row
			// and a content frame for it instead.
			if (ChildCount == 0) {
				var layout = new LinearLayout (Context);
				layout.AddView (new TabWidget (Context));
				layout.AddView (new FrameLayout (Context));
				AddView (layout);
			}
			// This stub finds the widget and the content by type: the first TabWidget, and the
			// first FrameLayout of exactly that class. Android finds them by the ids
			// android.R.id.tabs and android.R.id.tabcontent.
			widget = Find<TabWidget> (this) ?? throw new InvalidOperationException ("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
			for (int i = 0; i < ChildCount && content == null; i++)
				content = Find<FrameLayout> (GetChildAt (i), true);
			if (content == null)
				throw new InvalidOperationException ("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
		}

		/// <summary>
		/// On Android these getters give null until setup() has been called on the host. This stub
		/// runs Setup on first use instead.
		/// </summary>
		public TabWidget TabWidget { get { Setup (); return widget; } }
		public FrameLayout TabContentView { get { Setup (); return content; } }

		public TabSpec NewTabSpec (string tag) => new TabSpec (tag);

		public void AddTab (TabSpec tabSpec)
		{
			if (tabSpec.Label == null)
				throw new ArgumentException ("you must specify a way to create the tab indicator.");
			if (tabSpec.Intent == null)
				throw new ArgumentException ("you must specify a way to create the tab content");
			var indicator = new TextView (Context) { Text = tabSpec.Label };
			int index = specs.Count;
			indicator.Click += (s, e) => CurrentTab = index;
			TabWidget.AddView (indicator);
			specs.Add (tabSpec);
			if (current == -1)
				CurrentTab = 0;
		}

		public int CurrentTab {
			get => current;
			set {
				if (value < 0 || value >= specs.Count || value == current)
					return;
				if (current >= 0 && specs [current].Activity != null) {
					Pause (specs [current].Activity);
					TabContentView.RemoveView (specs [current].Activity.Content);
				}
				current = value;
				var view = Open (specs [value]);
				if (view.Parent == null)
					TabContentView.AddView (view);
				TabChanged?.Invoke (this, new TabChangeEventArgs (specs [value].Tag));
			}
		}

		public string CurrentTabTag => current >= 0 ? specs [current].Tag : null;
		internal Activity CurrentActivity => current >= 0 ? specs [current].Activity : null;

		/// <summary>The tab's activity: kept while its intent names the same class without ClearTop, else made anew from the intent.</summary>
		View Open (TabSpec spec)
		{
			var a = spec.Activity;
			if (a != null && a.Intent != spec.Intent && (a.Intent.Component != spec.Intent.Component || (spec.Intent.Flags & ActivityFlags.ClearTop) != 0)) {
				a.Destroy ();
				a = spec.Activity = null;
			}
			if (a == null) {
				a = spec.Activity = (Activity) Activator.CreateInstance (spec.Intent.Component, true);
				a.Intent = spec.Intent;
				a.Parent = Group;
				a.OnCreate (null);
				a.OnStart ();
			}
			if (Group == null || Group.GroupResumed)
				Resume (a);
			return a.Content;
		}

		internal static void Resume (Activity a)
		{
			if (!a.Resumed && !a.IsFinishing) {
				a.Resumed = true;
				a.OnResume ();
			}
		}

		internal static void Pause (Activity a)
		{
			if (a.Resumed) {
				a.Resumed = false;
				a.OnPause ();
			}
		}

		internal void DestroyAll ()
		{
			foreach (var s in specs)
				s.Activity?.Destroy ();
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Register ()
		{
			Device.Commands ["tab"] = args => {
				var host = (Device.TopActivity as TabActivity)?.TabHost ?? throw new DeviceException ("the screen shows no tabs");
				if (args.Length != 1 || !int.TryParse (args [0], out int n) || n < 0 || n >= host.specs.Count)
					throw new DeviceException ("usage: tab N (0 to " + (host.specs.Count - 1) + ")");
				var indicator = host.TabWidget.GetChildAt (n);
				if (!indicator.Enabled)
					throw new DeviceException ("tab " + n + " is disabled");
				indicator.PerformClick ();
			};
		}
	}

	public class TabWidget : LinearLayout
	{
		public TabWidget (Context context) : base (context) { }
		public TabWidget (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}
}
