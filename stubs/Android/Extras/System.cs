// Stand-in for the device's system parts in Mono.Android and the support library: the package manager
// (camera feature), runtime permissions (Android.Manifest, Content.PM.Permission, Support.V4's
// ContextCompat/ActivityCompat), Build, external storage (Android.OS.Environment, Java.IO.File,
// Android.Net.Uri), the camera app (MediaStore.ActionImageCapture), the input method manager, and the
// device commands `camera FILE|none` and `permission allow|deny`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Content.PM
{
	public enum Permission { Granted = 0, Denied = -1 }

	public class PackageManager : Java.Lang.Object
	{
		// An instance member: the app names it through Context's PackageManager property where the type is not imported.
		public string FeatureCamera => "android.hardware.camera";
		internal static readonly PackageManager Instance = new PackageManager ();

		PackageManager () { }

		/// <summary>The camera is there while the device has an image to see (`camera FILE`).</summary>
		public bool HasSystemFeature (string name) => name == FeatureCamera && Device.CameraImage != null;
	}
}

namespace Android.Content
{
	public abstract partial class Context
	{
		public virtual PackageManager PackageManager => PackageManager.Instance;
	}
}

namespace Android.App
{
	public partial class Activity
	{
		/// <summary>The answer to ActivityCompat.RequestPermissions.</summary>
		public virtual void OnRequestPermissionsResult (int requestCode, string [] permissions, Permission [] grantResults) { }
	}
}

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string Camera = "android.permission.CAMERA";
		}
	}

	public static partial class Device
	{
		/// <summary>Runtime permissions the user granted or denied.</summary>
		internal static readonly HashSet<string> Granted = new HashSet<string> (), Denied = new HashSet<string> ();
		/// <summary>The permission request waiting for `permission allow|deny`.</summary>
		internal static (Activity Activity, string [] Permissions, int RequestCode)? PermissionRequest;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterExtras ()
		{
			SystemServices ["input_method"] = c => new Android.Views.InputMethods.InputMethodManager ();
			ExternalActivities [Android.Provider.MediaStore.ActionImageCapture] = TakePicture;
			Commands ["camera"] = args => {
				if (args.Length != 1)
					throw new DeviceException ("usage: camera FILE|none");
				if (args [0] == "none")
					CameraImage = null;
				else if (File.Exists (args [0]))
					CameraImage = Path.GetFullPath (args [0]);
				else
					throw new DeviceException ("no such file: " + args [0]);
			};
			Commands ["permission"] = args => {
				if (args.Length != 1 || args [0] != "allow" && args [0] != "deny")
					throw new DeviceException ("usage: permission allow|deny");
				var request = PermissionRequest ?? throw new DeviceException ("no permission request is open");
				PermissionRequest = null;
				bool allow = args [0] == "allow";
				foreach (var p in request.Permissions) {
					(allow ? Granted : Denied).Add (p);
					(allow ? Denied : Granted).Remove (p);
				}
				request.Activity.OnRequestPermissionsResult (request.RequestCode, request.Permissions,
					request.Permissions.Select (p => allow ? Permission.Granted : Permission.Denied).ToArray ());
			};
		}

		/// <summary>The camera app: writes what the camera sees into the intent's ExtraOutput file and answers Ok; without a camera, Canceled.</summary>
		static void TakePicture (Activity caller, Intent intent, int requestCode)
		{
			var output = intent.Extras?.Get (Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
			if (CameraImage == null || output == null) {
				caller?.OnActivityResult (requestCode, Result.Canceled, null);
				return;
			}
			File.Copy (CameraImage, output.Path, true);
			caller?.OnActivityResult (requestCode, Result.Ok, new Intent ().SetData (output));
		}
	}
}

namespace Android.OS
{
	public enum BuildVersionCodes { M = 23 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>The device runs Android 6 (runtime permissions).</summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
		}
	}

	/// <summary>External storage: a folder under the app's data folder (the Personal folder).</summary>
	public static class Environment
	{
		public const string DirectoryPictures = "Pictures";

		public static Java.IO.File ExternalStorageDirectory {
			get {
				var path = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "sdcard");
				Directory.CreateDirectory (path);
				return new Java.IO.File (path);
			}
		}

		public static Java.IO.File GetExternalStoragePublicDirectory (string type)
		{
			var path = Path.Combine (ExternalStorageDirectory.AbsolutePath, type);
			Directory.CreateDirectory (path);
			return new Java.IO.File (path);
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri (string scheme, string path, string text) { Scheme = scheme; Path = path; this.text = text; }

		public string Scheme { get; }
		public string Path { get; }
		public override string ToString () => text;

		public static Uri FromFile (Java.IO.File file) => new Uri ("file", file.AbsolutePath, "file://" + file.AbsolutePath);
	}
}

namespace Android.Provider
{
	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";
	}
}

namespace Android.Views.InputMethods
{
	public enum ShowFlags { Implicit = 1, Forced = 2 }

	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>Shows the soft keyboard for the view (there is no screen to draw it on).</summary>
		public bool ShowSoftInput (Android.Views.View view, ShowFlags flags) => view != null;
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Permission CheckSelfPermission (global::Android.Content.Context context, string permission) =>
			global::Android.Device.Granted.Contains (permission) ? Permission.Granted : Permission.Denied;
	}
}

namespace Android.Support.V4.App
{
	public static class ActivityCompat
	{
		/// <summary>True once the user has denied the permission.</summary>
		public static bool ShouldShowRequestPermissionRationale (Activity activity, string permission) =>
			global::Android.Device.Denied.Contains (permission);

		/// <summary>Permissions already granted are answered at once; otherwise the device shows the request until `permission allow|deny`.</summary>
		public static void RequestPermissions (Activity activity, string [] permissions, int requestCode)
		{
			if (permissions.All (global::Android.Device.Granted.Contains)) {
				global::Android.Device.Post (() => activity.OnRequestPermissionsResult (requestCode, permissions, permissions.Select (p => Permission.Granted).ToArray ()));
				return;
			}
			global::Android.Device.PermissionRequest = (activity, permissions, requestCode);
			global::Android.Device.Out.WriteLine ("permission request: " + string.Join (", ", permissions) + " (permission allow|deny)");
		}
	}
}

namespace Java.IO
{
	public class IOException : Exception
	{
		public IOException (string message) : base (message) { }
	}

	public class File : Java.Lang.Object
	{
		static readonly Random random = new Random ();

		public File (string pathname) { AbsolutePath = System.IO.Path.GetFullPath (pathname); }

		public string AbsolutePath { get; }

		/// <summary>A new empty file named PREFIX + a random number + SUFFIX in the directory.</summary>
		public static File CreateTempFile (string prefix, string suffix, File directory)
		{
			if (prefix.Length < 3)
				throw new ArgumentException ("Prefix string too short");
			string path;
			lock (random)
				do path = System.IO.Path.Combine (directory.AbsolutePath, prefix + (uint) random.Next () + (suffix ?? ".tmp"));
				while (System.IO.File.Exists (path));
			try {
				using (new FileStream (path, FileMode.CreateNew)) { }
			} catch (System.IO.IOException e) {
				throw new IOException (e.Message);
			} catch (UnauthorizedAccessException e) {
				throw new IOException (e.Message);
			}
			return new File (path);
		}
	}
}

