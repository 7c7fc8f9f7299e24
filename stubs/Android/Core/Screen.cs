// Stand-in for the phone's screen and touch input: the device's text commands screen, type, click,
// item, menu, dialog, back, network and start, and what `screen` prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
	public static partial class Device
	{
		/// <summary>
		/// Lets text commands stand for looking at the screen and touching it. A view is found by
		/// the name of the app's Resource.Id field holding its id, read once by reflection and then
		/// cached. The search walks only shown views: the open dialogs over the top activity,
		/// topmost first, then the activity's own tree. A view with no named id is matched by its
		/// type name instead. `screen` prints the activity, its views, its dialogs bottom-up and
		/// its visible menu items, plus the pending toasts, which it then clears. The other
		/// commands, registered at module initialization, throw DeviceException, which Run prints
		/// as an error, when their target is missing, disabled or of the wrong kind.
		/// </summary>
		static Dictionary<int, string> idNames;

		/// <summary>The name of the app's Resource.Id field with that value, or null.</summary>
		internal static string IdName (int id)
		{
			if (idNames == null) {
				var t = AppAssembly?.GetTypes ().FirstOrDefault (x => x.Name == "Id" && x.DeclaringType?.Name == "Resource");
				if (t == null)
					return null;
				idNames = new Dictionary<int, string> ();
				foreach (var f in t.GetFields (BindingFlags.Public | BindingFlags.Static))
					if (f.FieldType == typeof (int))
						idNames.TryAdd ((int) f.GetValue (null), f.Name);
			}
			return idNames.TryGetValue (id, out var n) ? n : null;
		}

		/// <summary>The dialogs over the top activity, the topmost first.</summary>
		internal static List<Dialog> OpenDialogs {
			get {
				var top = TopActivity;
				return Dialogs.Where (d => d.Owner == top).Reverse ().ToList ();
			}
		}

		/// <summary>The roots of what is on screen: the open dialogs' views (topmost first), then the activity's.</summary>
		static IEnumerable<View> Roots => OpenDialogs.Select (d => d.ContentView).Where (v => v != null).Concat (TopActivity == null ? new View [0] : new View [] { TopActivity.Content });

		static IEnumerable<View> Shown (View v)
		{
			if (!v.Shown)
				yield break;
			yield return v;
			if (v is ViewGroup g)
				foreach (var c in g.Children.ToList ())
					foreach (var d in Shown (c))
						yield return d;
		}

		/// <summary>The views on screen with that Resource.Id name, the open dialog's first, in tree order.</summary>
		public static IList<View> FindViews (string idName) => Roots.SelectMany (Shown).Where (v => v.Id != -1 && IdName (v.Id) == idName).ToList ();

		/// <summary>The Nth view with that id name, or with that type name when it has no id (for views made in code).</summary>
		static View View (string name, int n = 0)
		{
			var views = FindViews (name);
			if (views.Count == 0)
				views = Roots.SelectMany (Shown).Where (v => IdName (v.Id) == null && v.GetType ().Name == name).ToList ();
			if (n >= views.Count)
				throw new DeviceException (views.Count == 0 ? "no view " + name + " on screen" : "only " + views.Count + " views " + name + " on screen");
			return views [n];
		}

		static Dialog TopDialog => OpenDialogs.FirstOrDefault () ?? throw new DeviceException ("no dialog open");

		static Activity Top => TopActivity ?? throw new DeviceException ("no activity");

		static string Quote (string s) => "'" + (s ?? "").Replace ("\r", "").Replace ("\n", "\\n") + "'";

		static void Print (View v, string indent)
		{
			if (!v.Shown)
				return;
			var id = v.Id == -1 ? null : IdName (v.Id);
			var text = v.ScreenText ();
			if (id != null || !string.IsNullOrEmpty (text) || v is EditText)
				Out.WriteLine (indent + (id ?? "-") + " " + v.GetType ().Name + " " + Quote (text)
					+ (v is CompoundButton b && b.Checked ? " [checked]" : "") + (v.Enabled ? "" : " [disabled]"));
			if (v is AdapterView list) {
				for (int i = 0; i < list.Children.Count; i++) {
					Out.WriteLine (indent + "  row " + i);
					Print (list.Children [i], indent + "    ");
				}
			} else if (v is ViewGroup g)
				foreach (var c in g.Children.ToList ())
					Print (c, indent);
		}

		static void Screen ()
		{
			var top = TopActivity;
			if (top == null) {
				Out.WriteLine ("no activity");
				return;
			}
			Out.WriteLine ("activity " + top.GetType ().Name + " " + Quote (top.Title));
			Print (top.Content, "  ");
			foreach (var d in OpenDialogs.AsEnumerable ().Reverse ()) {
				Out.WriteLine ((d is ProgressDialog ? "progress " : "dialog ") + Quote (d.Title));
				if (d is AlertDialog a) {
					if (a.Message != null)
						Out.WriteLine ("  message " + Quote (a.Message));
					for (int i = 0; i < (a.Items?.Length ?? 0); i++)
						Out.WriteLine ("  item " + i + " " + Quote (a.Items [i]));
				}
				if (d.ContentView != null)
					Print (d.ContentView, "  ");
				if (d is AlertDialog ab)
					foreach (var b in ab.Buttons.OrderByDescending (b => b.Key))
						Out.WriteLine ("  button " + b.Key.ToString ().ToLowerInvariant () + " " + Quote (b.Value.text));
			}
			foreach (var t in Toasts)
				Out.WriteLine ("toast " + Quote (t));
			Toasts.Clear ();
			if (top.ActionBar.HomeAsUp)
				Out.WriteLine ("menu home");
			if (top.Menu is Menu m)
				foreach (var i in m.Items.Where (i => i.IsVisible))
					Out.WriteLine ("menu " + (IdName (i.ItemId) ?? "-") + " " + Quote (i.Title) + (i.IsEnabled ? "" : " [disabled]"));
		}

		static int Number (string [] w, int i, int dflt = -1)
		{
			if (w.Length <= i)
				return dflt >= 0 ? dflt : throw new DeviceException ("a number is missing");
			return int.TryParse (w [i], out var n) ? n : throw new DeviceException ("not a number: " + w [i]);
		}

		static string Word (string [] w, int i) => w.Length > i ? w [i] : throw new DeviceException ("a word is missing");

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterCommands ()
		{
			Commands ["screen"] = w => Screen ();
			Commands ["type"] = w => {
				if (View (Word (w, 0)) is not TextView t)
					throw new DeviceException (w [0] + " is no text view");
				t.Text = string.Join (" ", w.Skip (1));
			};
			Commands ["click"] = w => {
				var v = View (Word (w, 0), Number (w, 1, 0));
				if (!v.Enabled)
					throw new DeviceException (w [0] + " is disabled");
				v.PerformClick ();
			};
			Commands ["item"] = w => {
				if (View (Word (w, 0)) is not AdapterView list)
					throw new DeviceException (w [0] + " is no list");
				list.ClickRow (Number (w, 1));
			};
			Commands ["menu"] = w => {
				var top = Top;
				MenuItem item;
				if (Word (w, 0) == "home")
					item = new MenuItem { ItemId = Resource.Id.Home };
				else {
					item = (top.Menu as Menu)?.Items.FirstOrDefault (i => i.IsVisible && IdName (i.ItemId) == w [0]) ?? throw new DeviceException ("no menu item " + w [0]);
					if (!item.IsEnabled)
						throw new DeviceException ("menu item " + w [0] + " is disabled");
				}
				top.OnOptionsItemSelected (item);
			};
			Commands ["dialog"] = w => {
				if (TopDialog is not AlertDialog d)
					throw new DeviceException ("the dialog has no buttons");
				var which = Word (w, 0);
				if (int.TryParse (which, out var n))
					d.Choose (n);
				else if (Enum.TryParse<DialogButtonType> (which, true, out var b))
					d.Press (b);
				else
					throw new DeviceException ("no dialog button " + which);
			};
			Commands ["back"] = w => {
				var d = OpenDialogs.FirstOrDefault ();
				if (d == null)
					Top.OnBackPressed ();
				else if (d.Cancelable)
					d.Cancel ();
			};
			Commands ["network"] = w => NetworkConnected = Word (w, 0) == "on";
			Commands ["start"] = w => {
				var name = Word (w, 0);
				var type = AppAssembly.GetTypes ().FirstOrDefault (t => (t.Name == name || t.FullName == name) && typeof (Activity).IsAssignableFrom (t)) ?? throw new DeviceException ("no activity class " + name);
				var intent = new Intent (App, type);
				foreach (var kv in w.Skip (1)) {
					int i = kv.IndexOf ('=');
					intent.PutExtra (i < 0 ? kv : kv.Substring (0, i), i < 0 ? "" : kv.Substring (i + 1));
				}
				Start (intent, null, -1);
			};
		}
	}
}
