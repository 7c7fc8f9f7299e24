// Stand-in for the StickyHeader library (namespace StickyHeader): a header that sticks above a list.
// Apply adds one spacer header view to the list, the header's room, so the list's rows start at 1.
using System;
using Android.Views;
using Android.Widget;
using StickyHeader.Animator;

namespace StickyHeader
{
	public class StickyHeaderBuilder
	{
		readonly ListView list;
		View header;
		int minHeight;
		Func<AnimatorBuilder> animator;

		StickyHeaderBuilder (ListView list) { this.list = list; }

		public static StickyHeaderBuilder StickTo (ListView list) => new StickyHeaderBuilder (list);

		/// <summary>The header is the view with that id in the layout.</summary>
		public StickyHeaderBuilder SetHeader (int id, ViewGroup layout)
		{
			header = layout.FindViewById (id);
			return this;
		}

		public StickyHeaderBuilder SetMinHeight (int minHeight)
		{
			this.minHeight = minHeight;
			return this;
		}

		public StickyHeaderBuilder SetAnimator (Func<AnimatorBuilder> animator)
		{
			this.animator = animator;
			return this;
		}

		/// <summary>Adds the header's room as the list's first row; the animator is built for the list's scrolling.</summary>
		public void Apply ()
		{
			header?.Measure (0, 0);
			var spacer = new View (list.Context);
			spacer.SetMinimumHeight (Math.Max (minHeight, header?.MeasuredHeight ?? 0));
			list.AddHeaderView (spacer);
			animator?.Invoke ();
		}
	}
}

namespace StickyHeader.Animator
{
	/// <summary>How the header moves as the list scrolls (the device's lists don't scroll).</summary>
	public class AnimatorBuilder
	{
		public static AnimatorBuilder Create () => new AnimatorBuilder ();

		public AnimatorBuilder ApplyVerticalParallax (View view, float factor) => this;
	}
}
