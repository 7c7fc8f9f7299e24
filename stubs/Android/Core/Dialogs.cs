// Stand-in for Mono.Android's dialogs (Android.App): Dialog, AlertDialog and its Builder, ProgressDialog.
// A shown dialog is on the device's screen over its activity until it is dismissed.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.App
{
	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		public Dialog (Context context) { Context = context; }

		public Context Context { get; }
		internal string Title;
		internal View ContentView;
		internal bool Cancelable = true;
		public bool IsShowing { get; private set; }
		bool hidden;

		internal event EventHandler Dismissed;

		/// <summary>The activity whose window the dialog covers (a tab's activity: its tab activity).</summary>
		internal Activity Owner {
			get {
				var a = Context as Activity;
				while (a?.Parent != null)
					a = a.Parent;
				return a ?? Device.TopActivity;
			}
		}

		public virtual void SetTitle (string title) => Title = title;

		public virtual void Show ()
		{
			Device.RunOnUi (() => {
				if (IsShowing && !hidden)
					return;
				if (!IsShowing)
					Device.Dialogs.Add (this);
				IsShowing = true;
				hidden = false;
				Shown (1);
			});
		}

		/// <summary>Takes the dialog off the screen without dismissing it.</summary>
		public void Hide ()
		{
			Device.RunOnUi (() => {
				if (!IsShowing || hidden)
					return;
				hidden = true;
				Device.Dialogs.Remove (this);
				Shown (-1);
			});
		}

		public virtual void Dismiss ()
		{
			Device.RunOnUi (() => {
				if (!IsShowing)
					return;
				if (!hidden)
					Shown (-1);
				IsShowing = hidden = false;
				Device.Dialogs.Remove (this);
				Dismissed?.Invoke (this, EventArgs.Empty);
			});
		}

		public virtual void Cancel ()
		{
			Dismiss ();
		}

		internal virtual void Shown (int delta) { }
	}

	public class AlertDialog : Dialog
	{
		internal string Message;
		internal string [] Items;
		internal EventHandler<DialogClickEventArgs> ItemClick;
		internal readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)> ();

		protected AlertDialog (Context context) : base (context) { }

		public void SetMessage (string message) => Message = message;
		public void SetView (View view) => ContentView = view;

		/// <summary>Presses a button (positive, negative, neutral): its handler runs, then the dialog closes.</summary>
		internal void Press (DialogButtonType which)
		{
			if (!Buttons.TryGetValue (which, out var b))
				throw new DeviceException ("the dialog has no " + which.ToString ().ToLowerInvariant () + " button");
			b.handler?.Invoke (this, new DialogClickEventArgs ((int) which));
			Dismiss ();
		}

		internal void Choose (int item)
		{
			if (Items == null || item < 0 || item >= Items.Length)
				throw new DeviceException ("the dialog has no item " + item);
			ItemClick?.Invoke (this, new DialogClickEventArgs (item));
			Dismiss ();
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			string title, message;
			string [] items;
			EventHandler<DialogClickEventArgs> itemClick;
			View view;
			readonly Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)> buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)> ();

			public Builder (Context context) { this.context = context; }

			public Builder SetTitle (string title) { this.title = title; return this; }
			public Builder SetMessage (string message) { this.message = message; return this; }
			/// <summary>
			/// Both SetIcon overloads ignore the icon in this stub, while Android's builder shows
			/// it beside the title.
			/// </summary>
			public Builder SetIcon (int iconId) => this;
			public Builder SetIcon (Android.Graphics.Drawables.Drawable icon) => this;
			public Builder SetView (View view) { this.view = view; return this; }
			public Builder SetItems (string [] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemClick = handler; return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { buttons [DialogButtonType.Positive] = (text, handler); return this; }
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { buttons [DialogButtonType.Negative] = (text, handler); return this; }

			public AlertDialog Create ()
			{
				var d = new AlertDialog (context) { Title = title, Message = message, Items = items, ItemClick = itemClick, ContentView = view };
				foreach (var b in buttons)
					d.Buttons [b.Key] = b.Value;
				return d;
			}

			public AlertDialog Show ()
			{
				var d = Create ();
				d.Show ();
				return d;
			}
		}
	}

	/// <summary>A spinner with a message; while one shows, the device counts the app as busy.</summary>
	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog (Context context) : base (context) { }

		/// <summary>
		/// The style and icon are ignored in this stub, while Android draws a horizontal bar or a
		/// spinner and shows the icon.
		/// </summary>
		public void SetProgressStyle (ProgressDialogStyle style) { }
		public void SetIcon (Android.Graphics.Drawables.Drawable icon) { }
		public void SetIcon (int resId) { }

		public static ProgressDialog Show (Context context, string title, string message)
		{
			var d = new ProgressDialog (context) { Title = title, Message = message };
			d.Show ();
			return d;
		}

		internal override void Shown (int delta) => Device.ProgressShown (delta);
	}
}
