// Stand-in for small parts of Mono.Android: Android.Util (Log, Base64, DisplayMetrics, AndroidRuntimeException), Android.Net's
// ConnectivityManager and NetworkInfo (the device's network state), the non-JNI part of
// Android.Runtime, and Android's own resource ids (global::Android.Resource).
using System;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace Android.Util
{
	/// <summary>Logcat: written to standard error.</summary>
	public static class Log
	{
		static int Write (string level, string tag, string msg) { Console.Error.WriteLine (level + "/" + tag + ": " + msg); return 0; }
		public static int Debug (string tag, string msg) => Write ("D", tag, msg);
	}

	public class AndroidRuntimeException : Exception
	{
		public AndroidRuntimeException (string message) : base (message) { }
	}

	[Flags]
	public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

	/// <summary>Android's Base64: Default breaks lines every 76 characters and ends with a line break.</summary>
	public static class Base64
	{
		public static string EncodeToString (byte [] input, Base64Flags flags)
		{
			var s = Convert.ToBase64String (input);
			if (flags.HasFlag (Base64Flags.UrlSafe))
				s = s.Replace ('+', '-').Replace ('/', '_');
			if (flags.HasFlag (Base64Flags.NoPadding))
				s = s.TrimEnd ('=');
			if (flags.HasFlag (Base64Flags.NoWrap))
				return s;
			var nl = flags.HasFlag (Base64Flags.Crlf) ? "\r\n" : "\n";
			return string.Concat (Enumerable.Range (0, (s.Length + 75) / 76).Select (i => s.Substring (i * 76, Math.Min (76, s.Length - i * 76)) + nl));
		}

		public static byte [] Decode (string str, Base64Flags flags)
		{
			var s = new string (str.Where (c => !char.IsWhiteSpace (c)).ToArray ()).Replace ('-', '+').Replace ('_', '/');
			return Convert.FromBase64String (s.PadRight ((s.Length + 3) / 4 * 4, '='));
		}
	}

	/// <summary>The device's screen: 1080 x 1920 pixels at density 3 (480 dpi).</summary>
	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels = 1080, HeightPixels = 1920, DensityDpi = 480;
		public float Density = 3f, ScaledDensity = 3f, Xdpi = 480f, Ydpi = 480f;
	}
}

namespace Android.Net
{
	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected => Device.NetworkConnected;
	}

	/// <summary>Answers with the device's network state (`network on|off`).</summary>
	public class ConnectivityManager : Java.Lang.Object
	{
		public NetworkInfo ActiveNetworkInfo => Device.NetworkConnected ? new NetworkInfo () : null;
	}
}

namespace Android.Runtime
{
	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception e) { Exception = e; }
		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	public static class AndroidEnvironment
	{
		/// <summary>Raised for an exception that escapes a UI callback.</summary>
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		internal static void Raise (Exception e) => UnhandledExceptionRaiser?.Invoke (null, new RaiseThrowableEventArgs (e));
	}

	public static class ResourceIdManager
	{
		static bool done;

		/// <summary>Calls the app's Resource.UpdateIdValues once, which hands the app's ids to the libraries' Resource classes.</summary>
		public static void UpdateIdValues ()
		{
			if (done)
				return;
			done = true;
			var assemblies = Device.AppAssembly != null ? new [] { Device.AppAssembly } : AppDomain.CurrentDomain.GetAssemblies ();
			var m = assemblies.Where (a => a != typeof (ResourceIdManager).Assembly && !a.IsDynamic)
				.SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException) { return new Type [0]; } })
				.Where (t => t.Name == "Resource" && t.DeclaringType == null)
				.Select (t => t.GetMethod ("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)).FirstOrDefault (x => x != null);
			m?.Invoke (null, null);
		}
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android
{
	/// <summary>Android's own resource ids (android.R).</summary>
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Content = 16908290, Empty = 16908292, List = 16908298, Tabcontent = 16908305, Tabhost = 16908306, Tabs = 16908307,
				Button1 = 16908313, Button2 = 16908314, Button3 = 16908315, Home = 16908332;

			/// <summary>The id "@android:id/NAME" names.</summary>
			internal static int Named (string name) => (int) (typeof (Id).GetFields ().FirstOrDefault (f => string.Equals (f.Name, name, StringComparison.OrdinalIgnoreCase))?.GetValue (null) ?? 0);
		}

		public sealed class Color
		{
			public const int Transparent = 17170445, White = 17170443, Black = 17170444;
		}

		public sealed class Drawable
		{
			public const int StarBigOn = 17301516, StarBigOff = 17301515;
		}
	}

}
