// Stand-in for Mono.Android's Android.Widget: text, buttons, switches, images, layouts, lists with
// adapters, expandable lists and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs) { }

		string text = "";
		public virtual string Text { get => text; set => text = value ?? ""; }
		public Android.Graphics.Typeface Typeface { get; set; }
		public Android.Graphics.PaintFlags PaintFlags { get; set; }

		/// <summary>
		/// The buffer type is ignored here, and SetTextColor below is empty, while Android draws
		/// the text in that colour.
		/// </summary>
		public void SetText (string text, BufferType type) => Text = text;
		public void SetTextColor (Android.Graphics.Color color) { }

		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

		internal override string ScreenText () => Text;
		internal override int MeasureHeight () => 48 * Math.Max (1, Text.Split ('\n').Length);

		internal override void Apply (XElement e)
		{
			base.Apply (e);
			Text = Attr (e, "text") ?? "";
		}
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		public Button (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	/// <summary>A button with a checked state; a click toggles it.</summary>
	public abstract class CompoundButton : Button
	{
		protected CompoundButton (Context context) : base (context) { }

		bool isChecked;
		public bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value));
			}
		}
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public override bool PerformClick ()
		{
			Checked = !Checked;
			return base.PerformClick ();
		}

		internal override void Apply (XElement e)
		{
			base.Apply (e);
			Checked = Attr (e, "checked") == "true";
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public class Switch : CompoundButton
	{
		public Switch (Context context) : base (context) { }
	}

	/// <summary>Shows TextOn or TextOff by its state.</summary>
	public class ToggleButton : CompoundButton
	{
		public ToggleButton (Context context) : base (context) { }
		internal string TextOn = "ON", TextOff = "OFF";
		internal override string ScreenText () => Checked ? TextOn : TextOff;

		internal override void Apply (XElement e)
		{
			base.Apply (e);
			TextOn = Attr (e, "textOn") ?? TextOn;
			TextOff = Attr (e, "textOff") ?? TextOff;
		}
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs) { }

		internal int ImageResource;
		internal Android.Graphics.Bitmap Bitmap;
		public void SetImageResource (int resId) { ImageResource = resId; Bitmap = null; }
		public void SetImageBitmap (Android.Graphics.Bitmap bm) { Bitmap = bm; ImageResource = 0; }
		internal override string ScreenText () => Bitmap != null ? "image " + Bitmap.Width + "x" + Bitmap.Height : null;
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public enum ToastLength { Short = 0, Long = 1 }

	/// <summary>A short message; the device remembers each one shown until the next `screen`.</summary>
	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast (string text) { this.text = text; }

		/// <summary>
		/// The duration is ignored and Show draws nothing; it only queues the text into
		/// Device.Toasts on the UI thread, unlike Android, which displays it for a short or long
		/// time.
		/// </summary>
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast (text);
		public static Toast MakeText (Context context, int resId, ToastLength duration) => new Toast (context.Resources.GetString (resId));

		public void Show () => Device.RunOnUi (() => Device.Toasts.Add (text));
	}
}
