// Stand-in for Android's activity manager: the back stack of activities with their lifecycle, and
// the running services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android
{
	public static partial class Device
	{
		static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service> ();

		/// <summary>Makes an instance of an app class through its parameterless constructor, public or not.</summary>
		internal static object Create (Type type) => Activator.CreateInstance (type, true);

		/// <summary>Starts the intent's activity on top of the stack (ClearTop, NewTask|ClearTask honoured).</summary>
		internal static void Start (Intent intent, Activity caller, int requestCode)
		{
			var type = intent.Component;
			if (!typeof (Activity).IsAssignableFrom (type))
				throw new ActivityNotFoundException ("Unable to find explicit activity class " + type.FullName);
			if (intent.Flags.HasFlag (ActivityFlags.NewTask) && intent.Flags.HasFlag (ActivityFlags.ClearTask)) {
				foreach (var a in Stack.AsEnumerable ().Reverse ().ToList ())
					Remove (a, false);
			} else if (intent.Flags.HasFlag (ActivityFlags.ClearTop)) {
				int i = Stack.FindLastIndex (a => a.GetType () == type && !a.IsFinishing);
				if (i >= 0)
					foreach (var a in Stack.Skip (i).Reverse ().ToList ())
						Remove (a, false);
			}
			var top = TopActivity;
			if (top != null && top.Resumed) {
				top.Resumed = false;
				top.OnPause ();
			}
			var activity = (Activity) Create (type);
			activity.Intent = intent;
			activity.Caller = caller;
			activity.RequestCode = requestCode;
			lock (Stack)
				Stack.Add (activity);
			try {
				activity.OnCreate (null);
			} catch {
				// the screen failed to open
				lock (Stack)
					Stack.Remove (activity);
				throw;
			}
			if (!activity.IsFinishing && TopActivity == activity)
				Resume (activity);
		}

		static void Resume (Activity activity)
		{
			activity.OnStart ();
			activity.Resumed = true;
			activity.OnResume ();
			if (activity.Menu == null && !activity.IsFinishing) {
				activity.Menu = new Menu ();
				activity.OnCreateOptionsMenu (activity.Menu);
			}
		}

		/// <summary>Takes a finished activity off the stack, closes its dialogs, and resumes the one below when it was on top.</summary>
		internal static void Remove (Activity activity) => Remove (activity, true);

		static void Remove (Activity activity, bool resumeBelow)
		{
			bool wasTop = TopActivity == activity;
			lock (Stack)
				if (!Stack.Remove (activity))
					return;
			foreach (var d in Dialogs.Where (d => d.Owner == activity).ToList ())
				d.Dismiss ();
			activity.Destroy ();
			var top = TopActivity;
			if (!wasTop || !resumeBelow || top == null)
				return;
			if (activity.Caller == top && activity.RequestCode >= 0)
				top.OnActivityResult (activity.RequestCode, activity.ResultCode, activity.ResultData);
			if (!top.Resumed && !top.IsFinishing && TopActivity == top)
				Resume (top);
		}

		/// <summary>Makes the [Service] class (once) and calls OnStartCommand.</summary>
		internal static void StartService (Intent intent)
		{
			if (!services.TryGetValue (intent.Component, out var service)) {
				services [intent.Component] = service = (Service) Create (intent.Component);
				service.OnCreate ();
			}
			service.OnStartCommand (intent, 0, services.Count);
		}
	}
}
