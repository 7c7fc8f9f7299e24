// Stand-in for the AndroidSwipeLayout library: a row layout whose drag views
// lie under its surface until the row is swiped open (the device's `swipe ID [N]` command).
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidSwipeLayout
{
	public class SwipeLayout : FrameLayout
	{
		public enum Status { Middle, Open, Close }
		public enum ShowMode { LayDown, PullOut }
		public enum DragEdge { Left, Right, Top, Bottom }

		readonly Dictionary<DragEdge, View> drags = new Dictionary<DragEdge, View> ();

		public SwipeLayout (Context context) : base (context) { }

		public Status OpenStatus { get; private set; } = Status.Close;

		internal override string ScreenText () => OpenStatus == Status.Open ? "open" : null;

		/// <summary>How the drag views appear while swiping (the device opens rows at once).</summary>
		public void SetShowMode (ShowMode mode) { }

		/// <summary>The view under the surface on that edge: hidden while the row is closed.</summary>
		public void AddDrag (DragEdge edge, View child)
		{
			drags [edge] = child;
			child.Visibility = OpenStatus == Status.Open ? ViewStates.Visible : ViewStates.Invisible;
		}

		/// <summary>Swipes the row open, showing its drag views.</summary>
		public void Open ()
		{
			OpenStatus = Status.Open;
			foreach (var v in drags.Values)
				v.Visibility = ViewStates.Visible;
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterCommand ()
		{
			global::Android.Device.Commands ["swipe"] = args => {
				var n = args.Length > 1 && int.TryParse (args [1], out var i) ? i : 0;
				if (args.Length < 1)
					throw new global::Android.DeviceException ("usage: swipe ID [N]");
				var rows = global::Android.Device.FindViews (args [0]).OfType<SwipeLayout> ().ToList ();
				if (n < 0 || n >= rows.Count)
					throw new global::Android.DeviceException ("no swipe row " + args [0] + " " + n);
				rows [n].Open ();
			};
		}
	}
}

namespace AndroidSwipeLayout.Adapters
{
	/// <summary>An adapter whose rows are made by GenerateView once and filled by FillValues.</summary>
	public abstract class BaseSwipeAdapter : BaseAdapter
	{
		public abstract int GetSwipeLayoutResourceId (int position);
		public abstract View GenerateView (int position, ViewGroup parent);
		public abstract void FillValues (int position, View convertView);

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var v = convertView ?? GenerateView (position, parent);
			FillValues (position, v);
			return v;
		}
	}
}
