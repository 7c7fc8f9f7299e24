// Stand-in for the Android device itself: the looper (UI) thread, the app's start, the activity back
// stack, and the text commands that stand for the screen and the user's input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android
{
	/// <summary>A command the device could not carry out (no such view, no dialog ...).</summary>
	public class DeviceException : Exception
	{
		public DeviceException (string message) : base (message) { }
	}

	public static partial class Device
	{
		static readonly StringBuilder printed = new StringBuilder ();
		/// <summary>Where commands print to; Run returns what was printed.</summary>
		public static TextWriter Out = TextWriter.Synchronized (new StringWriter (printed));
		/// <summary>The app's assembly: the one holding the [Application] class and its resources.</summary>
		public static Assembly AppAssembly;
		/// <summary>Context.GetSystemService(name) builds the service with this.</summary>
		public static readonly Dictionary<string, Func<Context, object>> SystemServices = new Dictionary<string, Func<Context, object>> {
			[Context.ConnectivityService] = c => new Android.Net.ConnectivityManager ()
		};
		/// <summary>Activities outside the app, by Intent.Action: (caller, intent, requestCode).</summary>
		public static readonly Dictionary<string, Action<Activity, Intent, int>> ExternalActivities = new Dictionary<string, Action<Activity, Intent, int>> ();
		/// <summary>How long a command may keep the app busy before the device gives up waiting.</summary>
		internal static TimeSpan IdleTimeout = TimeSpan.FromSeconds (30);

		internal static readonly List<Activity> Stack = new List<Activity> ();
		internal static readonly List<Dialog> Dialogs = new List<Dialog> ();
		internal static readonly List<string> Toasts = new List<string> ();
		internal static Application App;
		public static Activity TopActivity { get { lock (Stack) return Stack.Count > 0 ? Stack [Stack.Count - 1] : null; } }

		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		static Thread ui;
		static int operations, busy, progress, calls;
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		static long lastWork;

		internal static bool OnUiThread => Thread.CurrentThread == ui;

		/// <summary>Queues an action on the UI thread (from any thread).</summary>
		public static void Post (Action action)
		{
			Start ();
			Interlocked.Increment (ref busy);
			lastWork = clock.ElapsedMilliseconds;
			queue.Add (action);
		}

		/// <summary>Runs the action now on the UI thread, or posts it from elsewhere.</summary>
		internal static void RunOnUi (Action action)
		{
			if (OnUiThread)
				action ();
			else
				Post (action);
		}

		internal static void ProgressShown (int delta) => Interlocked.Add (ref progress, delta);

		/// <summary>A call to the web service starts (1) or ends (-1): the app is busy while one is under way, whatever thread makes it.</summary>
		internal static void ServiceCall (int delta) { Interlocked.Add (ref calls, delta); lastWork = clock.ElapsedMilliseconds; }

		static void Start ()
		{
			lock (queue) {
				if (ui != null)
					return;
				ui = new Thread (Loop) { IsBackground = true, Name = "main" };
				ui.Start ();
			}
		}

		static void Loop ()
		{
			SynchronizationContext.SetSynchronizationContext (new LooperContext ());
			foreach (var action in queue.GetConsumingEnumerable ()) {
				try {
					action ();
				} catch (Exception e) {
					Crash (e);
				}
				lastWork = clock.ElapsedMilliseconds;
				Interlocked.Decrement (ref busy);
			}
		}

		/// <summary>An exception escaped a UI callback: print it and raise AndroidEnvironment.UnhandledExceptionRaiser.</summary>
		internal static void Crash (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Out.WriteLine ("exception " + e.GetType ().Name + ": " + e.Message);
			Console.Error.WriteLine (e);
			try {
				AndroidEnvironment.Raise (e);
			} catch (Exception e2) {
				Out.WriteLine ("exception " + e2.GetType ().Name + ": " + e2.Message);
			}
		}

		class LooperContext : SynchronizationContext
		{
			public override void Post (SendOrPostCallback d, object state) => Device.Post (() => d (state));
			public override void Send (SendOrPostCallback d, object state) => Invoke (() => d (state));
			public override void OperationStarted () => Interlocked.Increment (ref operations);
			public override void OperationCompleted () { Interlocked.Decrement (ref operations); lastWork = clock.ElapsedMilliseconds; }
			public override SynchronizationContext CreateCopy () => this;
		}

		/// <summary>Runs the action on the UI thread and waits for it; its exception is rethrown here.</summary>
		internal static void Invoke (Action action)
		{
			if (OnUiThread) {
				action ();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim ()) {
				Post (() => {
					try { action (); } catch (Exception e) { error = e; } finally { done.Set (); }
				});
				done.Wait ();
			}
			if (error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw (error);
		}

		/// <summary>Background work the app handed to the thread pool (its SQLite calls, say) that has not ended.</summary>
		static int PoolWork ()
		{
			ThreadPool.GetMaxThreads (out var max, out _);
			ThreadPool.GetAvailableThreads (out var available, out _);
			return max - available + (int) ThreadPool.PendingWorkItemCount;
		}

		/// <summary>Waits until the queue is empty, no async void method runs, no progress dialog shows, no web service call or other background work is under way and nothing happened for a short while.</summary>
		internal static bool WaitIdle ()
		{
			var end = clock.ElapsedMilliseconds + (long) IdleTimeout.TotalMilliseconds;
			while (clock.ElapsedMilliseconds < end) {
				if (busy == 0 && operations <= 0 && progress <= 0 && calls <= 0 && PoolWork () == 0 && clock.ElapsedMilliseconds - lastWork > 60)
					return true;
				Thread.Sleep (10);
			}
			Out.WriteLine ("device: the app is still busy");
			return false;
		}

		/// <summary>Starts the app: its [Application] class, then its MainLauncher activity.</summary>
		public static void Launch (Assembly app)
		{
			AppAssembly = app;
			// a phone always has a locale: this one's is US English
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo ("en-US");
			// the app's data folder (the Personal folder, $HOME/Documents on .NET), made at install as on Android
			Directory.CreateDirectory (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
			Invoke (() => {
				var appType = app.GetTypes ().FirstOrDefault (t => t.IsDefined (typeof (ApplicationAttribute), false) && typeof (Application).IsAssignableFrom (t));
				App = appType == null ? new Application () : (Application) Activator.CreateInstance (appType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
				App.OnCreate ();
				var main = app.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
				App.StartActivity (new Intent (App, main).AddFlags (ActivityFlags.NewTask));
			});
			WaitIdle ();
		}

		/// <summary>Runs the commands, one a line, each on the UI thread followed by a wait until idle. Returns what was printed.</summary>
		public static string Run (string commands)
		{
			foreach (var raw in commands.Split ('\n')) {
				var line = raw.Trim ();
				if (line.Length == 0 || line.StartsWith ("#"))
					continue;
				var words = line.Split (new [] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (!Commands.TryGetValue (words [0], out var handler)) {
					Out.WriteLine ("error: unknown command " + words [0]);
					continue;
				}
				Invoke (() => {
					try {
						handler (words.Skip (1).ToArray ());
					} catch (DeviceException e) {
						Out.WriteLine ("error: " + e.Message);
					} catch (Exception e) {
						Crash (e);
					}
				});
				WaitIdle ();
			}
			lock (Out) {
				var s = printed.ToString ();
				printed.Clear ();
				return s;
			}
		}

		/// <summary>Reads commands from input until it ends, writing what each prints to output.</summary>
		public static void Interact (TextReader input, TextWriter output)
		{
			output.Write (Run (""));
			output.Flush ();
			string line;
			while ((line = input.ReadLine ()) != null) {
				output.Write (Run (line));
				output.Flush ();
			}
		}
	}
}
