// Stand-in for Mono.Android's Android.Views: the view tree, layout inflation from the app's
// Resources/layout XML, and options menus from Resources/menu XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = -0x80000000 }

	[Flags]
	public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 0x10, AdjustPan = 0x20 }

	public partial class View
	{
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

		public View (Context context) { Context = context; }
		/// <summary>
		/// The attribute set is ignored, so a view built with this constructor gets none of its XML
		/// attributes, while Android's constructor reads them; inflation in this stub sets them
		/// afterwards through Apply instead.
		/// </summary>
		public View (Context context, IAttributeSet attrs) : this (context) { }

		public Context Context { get; }
		public int Id { get; set; } = -1;
		public ViewGroup Parent { get; internal set; }
		public bool Enabled { get; set; } = true;
		public ViewStates Visibility { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public int MeasuredHeight { get; private set; }
		public int Width { get; internal set; }
		public int Height { get; internal set; }
		public Java.Lang.Object Tag { get; set; }
		internal int BackgroundResource, MinimumHeight;
		internal int [] Padding = new int [4];

		public event EventHandler Click;

		/// <summary>Calls the click listeners; true when there was one.</summary>
		public virtual bool PerformClick ()
		{
			var click = Click;
			click?.Invoke (this, EventArgs.Empty);
			return click != null;
		}

		public View FindViewById (int id) => Find (v => v.Id == id);
		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);
		internal virtual View Find (Func<View, bool> match) => match (this) ? this : null;

		public void SetBackgroundResource (int resid) => BackgroundResource = resid;
		/// <summary>
		/// Empty body: the colour is dropped, while Android replaces the view's background with it.
		/// </summary>
		public void SetBackgroundColor (Android.Graphics.Color color) { }
		public void SetPadding (int left, int top, int right, int bottom) => Padding = new [] { left, top, right, bottom };
		public void SetMinimumHeight (int minHeight) => MinimumHeight = minHeight;
		/// <summary>
		/// Invalidate and RequestLayout do nothing in this stub, while Android schedules a redraw
		/// or a new layout pass.
		/// </summary>
		public void Invalidate () { }
		public void RequestLayout () { }

		/// <summary>The device measures every view as one line of text (48 px a line, padding included).</summary>
		public void Measure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// Both measure specs are ignored and no width is measured, unlike Android, where
			// onMeasure honours the specs; the height is only MeasureHeight plus top and bottom
			// padding, raised to MinimumHeight.
			MeasuredHeight = Math.Max (MinimumHeight, MeasureHeight () + Padding [1] + Padding [3]);
		}

		internal virtual int MeasureHeight () => 48;

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int) mode;
		}

		/// <summary>Sets what a layout's attributes say (id, text, visibility ...).</summary>
		internal virtual void Apply (XElement e)
		{
			var id = (string) e.Attribute (A + "id");
			if (id != null) {
				var name = id.Substring (id.IndexOf ('/') + 1);
				Id = id.StartsWith ("@android:id/") ? Android.Resource.Id.Named (name) : Resources.Id ("id", name);
			}
			var vis = (string) e.Attribute (A + "visibility");
			if (vis != null)
				Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			if ((string) e.Attribute (A + "enabled") == "false")
				Enabled = false;
			// A missing layout_width or layout_height becomes WrapContent here, where Android's
			// inflater throws; a size such as 100dp keeps only its leading digits, 100, with no
			// conversion from dp to pixels by screen density as Android does.
			LayoutParameters = new ViewGroup.LayoutParams (Size ((string) e.Attribute (A + "layout_width")), Size ((string) e.Attribute (A + "layout_height")));
		}

		static int Size (string s) => s == null || s == "wrap_content" ? ViewGroup.LayoutParams.WrapContent : s == "match_parent" || s == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
			: int.TryParse (new string (s.TakeWhile (char.IsDigit).ToArray ()), out var n) ? n : ViewGroup.LayoutParams.WrapContent;

		internal static string Attr (XElement e, string name) => Resources.Text ((string) e.Attribute (A + name));

		internal bool Shown => Visibility == ViewStates.Visible;
	}

	public partial class ViewGroup
	{
		internal readonly List<View> Children = new List<View> ();

		public ViewGroup (Context context) : base (context) { }
		public ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }

		public int ChildCount => Children.Count;
		public View GetChildAt (int index) => index >= 0 && index < Children.Count ? Children [index] : null;

		public virtual void AddView (View child) => AddView (child, -1);
		public virtual void AddView (View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent.");
			child.Parent = this;
			if (index < 0)
				Children.Add (child);
			else
				Children.Insert (index, child);
		}
		public virtual void AddView (View child, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child);
		}

		public virtual void RemoveView (View view)
		{
			if (Children.Remove (view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var c in Children)
				c.Parent = null;
			Children.Clear ();
		}

		internal override View Find (Func<View, bool> match)
		{
			if (match (this))
				return this;
			foreach (var c in Children.ToList ()) {
				var v = c.Find (match);
				if (v != null)
					return v;
			}
			return null;
		}

		/// <summary>
		/// Children are stacked as in a vertical LinearLayout whatever the group's type, so a
		/// FrameLayout here is as tall as the sum of its children, not the tallest one as in
		/// Android.
		/// </summary>
		internal override int MeasureHeight () => Children.Where (c => c.Visibility != ViewStates.Gone).Sum (c => { c.Measure (0, 0); return c.MeasuredHeight; });

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1, WrapContent = -2;
			public int Width { get; set; }
			public int Height { get; set; }
			public LayoutParams (int width, int height) { Width = width; Height = height; }
		}

	}

	/// <summary>Makes views from the app's layout files (Resources/layout/NAME.xml).</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();
		readonly Context context;

		internal LayoutInflater (Context context) { this.context = context; }

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			XElement xml;
			using (var s = Resources.OpenResource ("layout", resource, out _))
				xml = XElement.Load (s);
			var view = Create (xml);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		View Create (XElement e)
		{
			// Every element is looked up as a view class, so merge and include tags end in
			// InflateException, while Android's inflater handles them.
			var view = (View) Activator.CreateInstance (ViewType (e.Name.LocalName), context);
			view.Apply (e);
			if (view is ViewGroup g)
				foreach (var c in e.Elements ())
					g.AddView (Create (c));
			return view;
		}

		/// <summary>An Android widget (Android.Widget, Android.Views, Android.Webkit) or a view class by its full name.</summary>
		static Type ViewType (string name)
		{
			lock (types) {
				if (types.TryGetValue (name, out var t))
					return t;
				var names = name.Contains ('.') ? new [] { name } : new [] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
				t = AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => names.Select (n => a.GetType (n))).FirstOrDefault (x => x != null && typeof (View).IsAssignableFrom (x));
				return types [name] = t ?? throw new InflateException ("Error inflating class " + name);
			}
		}
	}

	public class InflateException : Exception
	{
		public InflateException (string message) : base (message) { }
	}

	public interface IMenu
	{
		IMenuItem FindItem (int id);
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		IMenuItem SetEnabled (bool enabled);
	}

	class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem> ();
		public IMenuItem FindItem (int id) => Items.FirstOrDefault (i => i.ItemId == id);
	}

	class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; set; }
		internal string Title;
		internal bool IsEnabled = true, IsVisible = true;
		public IMenuItem SetEnabled (bool enabled) { IsEnabled = enabled; return this; }
	}

	/// <summary>Fills a menu from the app's Resources/menu/NAME.xml (item elements, also inside groups).</summary>
	public class MenuInflater : Java.Lang.Object
	{
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

		internal MenuInflater (Context context) { }

		public void Inflate (int menuRes, IMenu menu)
		{
			XElement xml;
			using (var s = Resources.OpenResource ("menu", menuRes, out _))
				xml = XElement.Load (s);
			// Descendants flattens the items of nested submenus into this one menu, where Android
			// builds a submenu; only id, title, visible and enabled are read, so order, icons,
			// checkable state and attributes of group elements are dropped.
			foreach (var e in xml.Descendants ("item")) {
				var id = (string) e.Attribute (A + "id");
				((Menu) menu).Items.Add (new MenuItem {
					ItemId = id == null ? 0 : Resources.Id ("id", id.Substring (id.IndexOf ('/') + 1)), Title = View.Attr (e, "title"),
					IsVisible = (string) e.Attribute (A + "visible") != "false", IsEnabled = (string) e.Attribute (A + "enabled") != "false"
				});
			}
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet { }
}
