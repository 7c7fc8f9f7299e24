// Stand-in for Mono.Android's list widgets (Android.Widget): adapters, ListView with header views and
// an empty view, and ExpandableListView. A list's rows are built from its adapter after the current
// UI message (as Android lays out) and kept as the list's children.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IListAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem (int position);
		long GetItemId (int position);
		View GetView (int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		/// <summary>The lists showing this adapter's rows.</summary>
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public virtual void NotifyDataSetChanged () => Changed?.Invoke ();
		public virtual int ViewTypeCount => 1;
		public virtual int GetItemViewType (int position) => 0;
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }
		public override Java.Lang.Object GetItem (int position) => this [position] as Java.Lang.Object;
	}

	public abstract class AdapterView : ViewGroup
	{
		bool posted;
		View emptyView;

		protected AdapterView (Context context) : base (context) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public View EmptyView { get => emptyView; set { emptyView = value; ShowEmpty (); } }

		internal abstract int ItemCount { get; }
		internal abstract long ItemId (int position);
		internal abstract void Rebuild ();

		/// <summary>Rebuilds the rows after the current UI message, as Android's layout pass does.</summary>
		internal void RequestRebuild ()
		{
			if (posted)
				return;
			posted = true;
			Device.Post (() => { posted = false; Rebuild (); ShowEmpty (); });
		}

		/// <summary>A touch on row position (header rows count).</summary>
		internal virtual void ClickRow (int position)
		{
			if (position < 0 || position >= Children.Count)
				throw new DeviceException ("the list has no row " + position);
			ItemClick?.Invoke (this, new ItemClickEventArgs (this, Children [position], position, ItemId (position)));
		}

		void ShowEmpty ()
		{
			if (emptyView != null)
				emptyView.Visibility = ItemCount == 0 ? ViewStates.Visible : ViewStates.Gone;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	/// <summary>Header views first, then one row per adapter item.</summary>
	public class ListView : AdapterView
	{
		readonly List<View> headers = new List<View> ();
		IListAdapter adapter;

		public ListView (Context context) : base (context) { }
		/// <summary>
		/// The attributes are ignored in this stub, while Android applies the layout's attributes
		/// to the list.
		/// </summary>
		public ListView (Context context, IAttributeSet attrs) : this (context) { }

		public Android.Graphics.Drawables.Drawable Divider { get; set; }
		public int DividerHeight { get; set; } = 1;

		public IListAdapter Adapter {
			get => adapter;
			set {
				if (adapter is BaseAdapter old)
					old.Changed -= RequestRebuild;
				adapter = value;
				if (adapter is BaseAdapter now)
					now.Changed += RequestRebuild;
				RequestRebuild ();
			}
		}

		public void AddHeaderView (View v)
		{
			headers.Add (v);
			AddView (v, headers.Count - 1);
		}

		internal override int ItemCount => adapter?.Count ?? 0;
		internal override long ItemId (int position) => position < headers.Count ? -1 : adapter.GetItemId (position - headers.Count);

		internal override void Rebuild ()
		{
			foreach (var row in Children.Skip (headers.Count).ToList ())
				RemoveView (row);
			for (int i = 0; i < ItemCount; i++)
				AddView (adapter.GetView (i, null, this));
		}
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		int GetChildrenCount (int groupPosition);
		long GetGroupId (int groupPosition);
		long GetChildId (int groupPosition, int childPosition);
		View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		internal event Action Changed;

		public abstract int GroupCount { get; }
		public abstract int GetChildrenCount (int groupPosition);
		public abstract Java.Lang.Object GetGroup (int groupPosition);
		public abstract Java.Lang.Object GetChild (int groupPosition, int childPosition);
		public abstract long GetGroupId (int groupPosition);
		public abstract long GetChildId (int groupPosition, int childPosition);
		public abstract bool HasStableIds { get; }
		public abstract View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable (int groupPosition, int childPosition);
		public virtual void NotifyDataSetChanged () => Changed?.Invoke ();
	}

	/// <summary>Rows: each group, followed by its children while it is expanded; a touch on a group expands or collapses it.</summary>
	public class ExpandableListView : AdapterView
	{
		IExpandableListAdapter adapter;
		readonly HashSet<int> expanded = new HashSet<int> ();
		readonly List<(int group, int child)> rows = new List<(int, int)> ();

		public ExpandableListView (Context context) : base (context) { }

		public void SetAdapter (IExpandableListAdapter adapter)
		{
			if (this.adapter is BaseExpandableListAdapter old)
				old.Changed -= RequestRebuild;
			this.adapter = adapter;
			if (adapter is BaseExpandableListAdapter now)
				now.Changed += RequestRebuild;
			RequestRebuild ();
		}

		internal override int ItemCount => adapter?.GroupCount ?? 0;
		internal override long ItemId (int position) => rows [position].child < 0 ? adapter.GetGroupId (rows [position].group) : adapter.GetChildId (rows [position].group, rows [position].child);

		internal override void Rebuild ()
		{
			RemoveAllViews ();
			rows.Clear ();
			for (int g = 0; g < ItemCount; g++) {
				rows.Add ((g, -1));
				AddView (adapter.GetGroupView (g, expanded.Contains (g), null, this));
				int n = expanded.Contains (g) ? adapter.GetChildrenCount (g) : 0;
				for (int c = 0; c < n; c++) {
					rows.Add ((g, c));
					AddView (adapter.GetChildView (g, c, c == n - 1, null, this));
				}
			}
		}

		internal override void ClickRow (int position)
		{
			if (position < 0 || position >= rows.Count)
				throw new DeviceException ("the list has no row " + position);
			var g = rows [position].group;
			// A touch on a child row does nothing in this stub, while Android's ExpandableListView
			// reports it to its child click listener.
			if (rows [position].child >= 0)
				return;
			if (!expanded.Remove (g))
				expanded.Add (g);
			Rebuild ();
		}
	}
}
