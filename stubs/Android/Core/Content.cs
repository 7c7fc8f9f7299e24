// Stand-in for Mono.Android's Android.Content (contexts, intents, preferences, resources and assets),
// Android.OS.Bundle and the Android.Content.PM enums the app's attributes use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Util;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000, ClearTask = 0x8000 }

	public abstract partial class Context
	{
		public const string ConnectivityService = "connectivity";
		public const string LocationService = "location";
		public const string InputMethodService = "input_method";

		public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
		public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;
		public virtual Context ApplicationContext => Device.App;
		public virtual string PackageName => Device.AppAssembly?.GetName ().Name;

		public string GetString (int resId) => Resources.GetString (resId);

		public virtual object GetSystemService (string name) => Device.SystemServices.TryGetValue (name, out var f) ? f (this) : null;

		public virtual void StartActivity (Intent intent) => Launch (intent, -1);
		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		/// <summary>Starts the intent's activity (posted, as Android does); an intent naming no class goes to the device's external activities.
		/// Outside an activity (the application, a service) the intent must ask for a new task.</summary>
		internal void Launch (Intent intent, int requestCode)
		{
			var caller = this as Activity;
			if (caller == null && !intent.Flags.HasFlag (ActivityFlags.NewTask))
				throw new AndroidRuntimeException ("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
			if (intent.Component == null) {
				if (intent.Action == null || !Device.ExternalActivities.TryGetValue (intent.Action, out var external))
					throw new ActivityNotFoundException ("No Activity found to handle " + intent.Action);
				Device.Post (() => external (caller, intent, requestCode));
				return;
			}
			Device.Post (() => Device.Start (intent, requestCode >= 0 ? caller : null, requestCode));
		}

		public virtual void StartService (Intent intent) => Device.Post (() => Device.StartService (intent));
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException (string message) : base (message) { }
	}

	public partial class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent () { }
		public Intent (string action) { Action = action; }
		public Intent (string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		/// <summary>
		/// The context is ignored in this stub, while Android takes the component's package from
		/// it.
		/// </summary>
		public Intent (Context packageContext, Type type) { Component = type; }

		/// <summary>The class the intent names (null for an action intent).</summary>
		public Type Component { get; set; }
		public string Action { get; set; }
		public ActivityFlags Flags { get; set; }
		public Android.Net.Uri Data { get; private set; }
		public string Type { get; private set; }
		public Android.OS.Bundle Extras { get; private set; }

		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetDataAndType (Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		/// <summary>
		/// The earlier type is kept in this stub, unlike Android's SetData, which clears any type
		/// set before.
		/// </summary>
		public Intent SetData (Android.Net.Uri data) { Data = data; return this; }

		Android.OS.Bundle E => Extras ??= new Android.OS.Bundle ();
		public Intent PutExtra (string name, string value) { E.Put (name, value); return this; }
		public Intent PutExtra (string name, bool value) { E.Put (name, value); return this; }
		public Intent PutExtra (string name, Java.Lang.Object value) { E.Put (name, value); return this; }

		public string GetStringExtra (string name) => Extras?.GetString (name);
	}

	public interface IDialogInterface
	{
		void Cancel ();
		void Dismiss ();
	}

	public interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit ();
		string GetString (string key, string defValue);
		int GetInt (string key, int defValue);
		bool GetBoolean (string key, bool defValue);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		void Apply ();
	}

	/// <summary>Shared preferences kept in an XML file in the app's data folder (shared_prefs/NAME.xml).</summary>
	class Preferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, Preferences> open = new Dictionary<string, Preferences> ();
		readonly string path;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		internal static Preferences Open (string name)
		{
			lock (open) {
				var path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify), "shared_prefs", name + ".xml");
				if (!open.TryGetValue (path, out var p))
					open [path] = p = new Preferences (path);
				return p;
			}
		}

		Preferences (string path)
		{
			this.path = path;
			if (!File.Exists (path))
				return;
			foreach (var e in XElement.Load (path).Elements ()) {
				var v = (string) e.Attribute ("value") ?? e.Value;
				values [(string) e.Attribute ("name")] = e.Name.LocalName switch {
					"int" => int.Parse (v), "boolean" => bool.Parse (v), _ => v
				};
			}
		}

		object Get (string key) { lock (values) return values.TryGetValue (key, out var v) ? v : null; }
		/// <summary>
		/// On a stored value of another type these getters return the default in this stub, while
		/// Android's typed getters throw a ClassCastException.
		/// </summary>
		public string GetString (string key, string defValue) => Get (key) as string ?? defValue;
		public int GetInt (string key, int defValue) => Get (key) is int i ? i : defValue;
		public bool GetBoolean (string key, bool defValue) => Get (key) is bool b ? b : defValue;
		public ISharedPreferencesEditor Edit () => new Editor (this);

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly Preferences p;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();

			public Editor (Preferences p) { this.p = p; }
			ISharedPreferencesEditor Put (string key, object value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutString (string key, string value) => Put (key, value);
			public ISharedPreferencesEditor PutInt (string key, int value) => Put (key, value);
			public ISharedPreferencesEditor PutBoolean (string key, bool value) => Put (key, value);

			/// <summary>Stores the changes and writes the file.</summary>
			public void Apply ()
			{
				// The file is written before Apply returns in this stub, whereas Android's Apply
				// commits to memory at once and writes to disk in the background.
				lock (p.values) {
					foreach (var c in changes)
						if (c.Value == null)
							p.values.Remove (c.Key);
						else
							p.values [c.Key] = c.Value;
					Directory.CreateDirectory (Path.GetDirectoryName (p.path));
					new XElement ("map", p.values.Select (v => new XElement (v.Value switch {
						int => "int", bool => "boolean", _ => "string"
					}, new XAttribute ("name", v.Key), new XAttribute ("value", v.Value is bool b ? (b ? "true" : "false") : v.Value)))).Save (p.path);
				}
			}
		}
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static Android.Content.ISharedPreferences GetDefaultSharedPreferences (Android.Content.Context context)
			=> Android.Content.Preferences.Open ((context.PackageName ?? "app") + "_preferences");
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }

	[Flags]
	public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, Keyboard = 0x10, ScreenSize = 0x400 }
}

namespace Android.OS
{
	public interface IBinder { }

	/// <summary>A map of named values, as intents and fragments carry.</summary>
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public Bundle () { }

		internal void Put (string key, object value) => values [key] = value;
		public object Get (string key) => values.TryGetValue (key, out var v) ? v : null;

		public void PutString (string key, string value) => Put (key, value);
		public void PutInt (string key, int value) => Put (key, value);
		public string GetString (string key) => Get (key) as string;
		public int GetInt (string key) => Get (key) is int i ? i : 0;
		public bool GetBoolean (string key) => Get (key) is bool b && b;
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object { }

	/// <summary>The app's resources, read from its assembly (Resources/values/strings.xml, Resources/drawable ...).</summary>
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources System = new Resources ();
		Dictionary<string, string> strings;

		public class NotFoundException : Exception
		{
			public NotFoundException (string message) : base (message) { }
		}

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();

		/// <summary>The name of the app's resource field with that value in Resource.KIND (layout, id, string, drawable, menu ...).</summary>
		internal static string Name (string kind, int id)
		{
			var t = AppResourceClass (kind);
			var f = t?.GetFields (BindingFlags.Public | BindingFlags.Static).FirstOrDefault (x => x.FieldType == typeof (int) && (int) x.GetValue (null) == id);
			return f?.Name ?? throw new NotFoundException ("Resource ID #0x" + id.ToString ("x"));
		}

		/// <summary>The value of the app's field Resource.KIND.name, or 0.</summary>
		internal static int Id (string kind, string name)
		{
			var f = AppResourceClass (kind)?.GetField (name, BindingFlags.Public | BindingFlags.Static);
			return f == null ? 0 : (int) f.GetValue (null);
		}

		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> ();
		static Type AppResourceClass (string kind)
		{
			lock (classes) {
				if (!classes.TryGetValue (kind, out var t)) {
					var kindName = char.ToUpperInvariant (kind [0]) + kind.Substring (1);
					t = Device.AppAssembly?.GetTypes ().FirstOrDefault (x => x.Name == kindName && x.DeclaringType?.Name == "Resource");
					if (t != null)
						classes [kind] = t;
				}
				return t;
			}
		}

		/// <summary>Opens the app's embedded file (e.g. "Resources/layout/LoginPage.xml"); null when there is none.</summary>
		internal static Stream Open (string logicalName) => Device.AppAssembly?.GetManifestResourceStream (logicalName);

		/// <summary>Opens Resources/FOLDER/NAME.* of the resource id of that kind.</summary>
		internal static Stream OpenResource (string kind, int id, out string name)
		{
			var file = Name (kind, id);
			var prefix = "Resources/" + kind + "/" + file + ".";
			name = Device.AppAssembly.GetManifestResourceNames ().FirstOrDefault (n => n.StartsWith (prefix, StringComparison.Ordinal) || n == "Resources/" + kind + "/" + file);
			return name == null ? throw new NotFoundException ("Resource " + kind + "/" + file + " not found") : Open (name);
		}

		public string GetString (int id)
		{
			var name = Name ("string", id);
			return Strings.TryGetValue (name, out var s) ? s : throw new NotFoundException ("String resource " + name + " not found");
		}

		Dictionary<string, string> Strings {
			get {
				if (strings == null) {
					var d = new Dictionary<string, string> ();
					foreach (var n in Device.AppAssembly.GetManifestResourceNames ().Where (n => n.StartsWith ("Resources/values", StringComparison.Ordinal) && n.EndsWith (".xml")))
						using (var s = Open (n))
							foreach (var e in XElement.Load (s).Elements ("string"))
								d [(string) e.Attribute ("name")] = e.Value.Replace ("\\n", "\n").Replace ("\\'", "'").Replace ("\\\"", "\"");
					strings = d;
				}
				return strings;
			}
		}

		/// <summary>Text as a layout or attribute gives it: plain, or "@string/NAME".</summary>
		internal static string Text (string value)
		{
			if (value != null && value.StartsWith ("@string/", StringComparison.Ordinal)) {
				var name = value.Substring (8);
				return System.Strings.TryGetValue (name, out var s) ? s : throw new NotFoundException ("String resource " + name + " not found");
			}
			return value;
		}

		public Android.Graphics.Drawables.Drawable GetDrawable (int id)
		{
			// Only checks that the resource file exists and returns a blank Drawable, unlike
			// Android, which returns a drawable that draws the image.
			OpenResource ("drawable", id, out _).Dispose ();
			return new Android.Graphics.Drawables.Drawable ();
		}
	}

	/// <summary>The app's Assets folder, embedded in its assembly as "Assets/...".</summary>
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager ();

		public Stream Open (string fileName) => Resources.Open ("Assets/" + fileName.TrimStart ('/')) ?? throw new FileNotFoundException ("Asset not found: " + fileName);
	}
}
