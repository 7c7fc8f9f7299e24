// Stand-in for Mono.Android (no Android runs here): the base types every part of the device stand-in
// extends. Each class is partial so that each part of the device adds its own members in its own file.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}

namespace Java.Lang
{
	/// <summary>The root of every Java-side type. Handle and the JNI side live in stubs/Java.</summary>
	public partial class Object : IDisposable
	{
		public Object () { }

		public Object (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}
	}
}

namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object
	{
		protected Context () { }
		protected Context (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public partial class ContextWrapper : Context
	{
		public ContextWrapper () { }
		protected ContextWrapper (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public partial class Intent : Java.Lang.Object { }
}

namespace Android.App
{
	public partial class Application : global::Android.Content.ContextWrapper
	{
		public Application () { }
		protected Application (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public partial class Activity : global::Android.Content.ContextWrapper { }

	public abstract partial class Service : global::Android.Content.ContextWrapper { }
}

namespace Android.Views
{
	public partial class View : Java.Lang.Object
	{
		/// <summary>What `screen` prints as this view's text.</summary>
		internal virtual string ScreenText () => null;
	}

	public partial class ViewGroup : View { }
}

namespace Android.Graphics
{
	/// <summary>A bitmap held as a SkiaSharp bitmap (Native).</summary>
	public sealed partial class Bitmap : Java.Lang.Object
	{
		internal SkiaSharp.SKBitmap Native;

		internal Bitmap (SkiaSharp.SKBitmap native) { Native = native; }
	}
}

namespace Android
{
	/// <summary>
	/// The device: its state, the app's start and the text commands that stand for the screen and input.
	/// Parts of the stand-in add commands to Commands from a module initializer.
	/// </summary>
	public static partial class Device
	{
		/// <summary>Command name -> handler taking the words after the name.</summary>
		public static readonly Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>> ();

		/// <summary>The image file the camera sees (`camera FILE`); null: the device has no camera.</summary>
		public static string CameraImage;

		/// <summary>Network connected (`network on|off`).</summary>
		public static bool NetworkConnected = true;
	}
}
