// Stand-in for Mono.Android's Android.App: application, activities on the device's back stack,
// services, fragments and the action bar.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Theme { get; set; }
		public string Name { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
		public bool Debuggable { get; set; }
		public string Name { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Name { get; set; }
	}

	public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

	public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3, StickyCompatibility = 0 }

	[Flags]
	public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

	public partial class Application
	{
		/// <summary>The application's context.</summary>
		public static Context Context => Device.App;

		public virtual void OnCreate () { }
	}

	public abstract partial class Service
	{
		protected Service () { }

		public virtual StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public abstract IBinder OnBind (Intent intent);
		public virtual void OnDestroy () { }
		public virtual void OnCreate () { }
	}

	public partial class Activity
	{
		public Activity () { Content = new FrameLayout (this); }

		public Intent Intent { get; set; }
		string title;
		public string Title {
			get => title ?? Android.Content.Res.Resources.Text (GetType ().GetCustomAttribute<ActivityAttribute> ()?.Label) ?? GetType ().Name;
			set => title = value;
		}
		internal readonly FrameLayout Content;
		internal IMenu Menu;
		internal bool Resumed;
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		ActionBar actionBar;
		FragmentManager fragments;

		public bool IsFinishing { get; private set; }
		bool destroyed;
		public ActionBar ActionBar => actionBar ??= new ActionBar ();
		public FragmentManager FragmentManager => fragments ??= new FragmentManager (this);
		public LayoutInflater LayoutInflater => new LayoutInflater (this);
		public MenuInflater MenuInflater => new MenuInflater (this);
		public Activity Parent { get; internal set; }
		public Application Application => Device.App;

		public virtual void SetContentView (int layoutResID)
		{
			Content.RemoveAllViews ();
			LayoutInflater.Inflate (layoutResID, Content, true);
		}

		public virtual void SetContentView (View view)
		{
			Content.RemoveAllViews ();
			Content.AddView (view);
		}

		public virtual View FindViewById (int id) => Content.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public void RunOnUiThread (Action action) => Device.RunOnUi (action);

		public virtual void StartActivityForResult (Intent intent, int requestCode) => Launch (intent, requestCode);

		/// <summary>Marks the activity finishing; it leaves the back stack once the current message is done.</summary>
		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Device.Post (() => Device.Remove (this));
		}

		internal void Destroy ()
		{
			IsFinishing = true;
			if (Resumed) {
				Resumed = false;
				OnPause ();
			}
			if (!destroyed) {
				destroyed = true;
				OnDestroy ();
			}
		}

		protected internal virtual void OnCreate (Bundle savedInstanceState) { }
		protected internal virtual void OnStart () { }
		protected internal virtual void OnResume () { }
		protected internal virtual void OnPause () { }
		protected internal virtual void OnDestroy () { }
		protected internal virtual void OnSaveInstanceState (Bundle outState) { }
		protected internal virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnBackPressed () => Finish ();
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
	}

	public class ActionBar : Java.Lang.Object
	{
		internal bool HomeAsUp;
		/// <summary>
		/// The icon is ignored in this stub, while Android's ActionBar.SetIcon shows the drawable
		/// as the bar's icon.
		/// </summary>
		public void SetIcon (int resId) { }
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
		public Bundle Arguments { get; set; }
		public string Tag { get; internal set; }
		public Android.Content.Res.Resources Resources => Activity.Resources;
		public void StartActivity (Intent intent) => Activity.StartActivity (intent);
		internal virtual void Attach () { }
		internal virtual void Detach () { }
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly Activity Owner;
		internal readonly System.Collections.Generic.List<Fragment> Fragments = new System.Collections.Generic.List<Fragment> ();

		internal FragmentManager (Activity owner) { Owner = owner; }

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);
		public Fragment FindFragmentByTag (string tag) => Fragments.LastOrDefault (f => f.Tag == tag);
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly System.Collections.Generic.List<Action> ops = new System.Collections.Generic.List<Action> ();

		internal FragmentTransaction (FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Add (Fragment fragment, string tag)
		{
			ops.Add (() => {
				fragment.Activity = manager.Owner;
				fragment.Tag = tag;
				manager.Fragments.Add (fragment);
				fragment.Attach ();
			});
			return this;
		}

		public FragmentTransaction Remove (Fragment fragment)
		{
			ops.Add (() => {
				if (manager.Fragments.Remove (fragment))
					fragment.Detach ();
			});
			return this;
		}

		/// <summary>
		/// The name is ignored and nothing is recorded in this stub, so Back never undoes the
		/// transaction, unlike Android, which keeps it on the fragment back stack for Back to
		/// reverse.
		/// </summary>
		public FragmentTransaction AddToBackStack (string name) => this;

		public int Commit ()
		{
			Device.Post (() => ops.ForEach (op => op ()));
			// The result here is always 0, where Android's Commit returns the back stack entry id
			// after AddToBackStack and a negative number otherwise.
			return 0;
		}
	}

	public class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);

		public int Show (FragmentTransaction transaction, string tag) => transaction.Add (this, tag).Commit ();

		internal override void Attach ()
		{
			Dialog = OnCreateDialog (null);
			Dialog.Dismissed += (s, e) => {
				if (Activity.FragmentManager.Fragments.Remove (this))
					OnDismiss (Dialog);
			};
			Dialog.Show ();
		}

		internal override void Detach () => Dialog?.Dismiss ();

		public void Dismiss () => Dialog?.Dismiss ();

		public virtual void OnDismiss (IDialogInterface dialog) { }
	}
}
