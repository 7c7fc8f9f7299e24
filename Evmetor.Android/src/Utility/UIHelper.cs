/*
 * Wraps work in a spinner ProgressDialog and then runs a follow-up action, shows alert dialogs,
 * and binds strings to Android list rows. The progress helpers differ in where the work runs: a
 * new thread, the calling thread, an awaited task, or a task-factory task. Each of them dismisses
 * the spinner before it runs the follow-up. The alert helpers build the dialog on the calling
 * thread and post Show to the UI thread. The adapters fill rows inflated from layout ids, taking
 * the text from a string list, a tuple list, or a dictionary that maps group titles to child
 * strings.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Java.Lang;
using System.Linq;
using Android.Util;
using System.Threading;
using System.Threading.Tasks;

namespace Evmetor.Android.Utility
{
    class UIHelper
    {
        /// <summary>
        /// Shows a spinner, runs longTask on a new background thread, then dismisses the spinner
        /// and runs UITask on the UI thread, also after longTask threw, so UITask sees the results
        /// that longTask left unset. Call it from the UI thread, because the dialog is built and
        /// shown on the calling thread.
        /// </summary>
        public static void ShowProgressBar(Activity context, string title, string message, Action longTask, Action UITask)
        {
            ProgressDialog progressDialog = new ProgressDialog(context);
            progressDialog.SetTitle(title);
            progressDialog.SetMessage(message);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(context.Resources.GetDrawable(Resource.Drawable.ic_launcher));

            // The dialog is shown before the worker thread starts, so the spinner is up while
            // longTask runs.
            progressDialog.Show();

            // A dedicated thread, not the thread pool, runs longTask; longTask is off the UI
            // thread and must not touch views.
            new System.Threading.Thread(new ThreadStart(delegate
            {
                try
                {
                    //RUN LONG BLOCKING OPERATION/TASK
                    longTask();
                }
                catch (System.Exception e)
                {
                    // The failure is only written as a debug log line under the TMSLogger tag; the
                    // caller gets no exception.
                    Log.Debug("TMSLogger", e.ToString());
                }

                //EVENT TO OCCUR AFTER OPERATION
                context.RunOnUiThread(() =>
                    {
                        // Dismissing first means a dialog opened by UITask is not covered by the
                        // spinner.
                        progressDialog.Dismiss();
                        UITask();
                    });
            })).Start();
        }

        /// <summary>
        /// Shows a spinner, runs longTask, dismisses the spinner and runs UITask, all in sequence
        /// on the calling thread with no thread switch. If longTask throws, the dialog stays open,
        /// UITask is skipped and the exception reaches the caller.
        /// </summary>
        public static void ShowProgressBarSync(Activity context, string title, string message, Action longTask, Action UITask)
        {
            ProgressDialog progressDialog = new ProgressDialog(context);
            progressDialog.SetTitle(title);
            progressDialog.SetMessage(message);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(context.Resources.GetDrawable(Resource.Drawable.ic_launcher));

            progressDialog.Show();
            //RUN LONG BLOCKING OPERATION/TASK
            longTask();

            //CLOSE PROGRESS BAR DIALOG
            progressDialog.Dismiss();

            //EVENT TO OCCUR AFTER OPERATION
            UITask();
        }

        /// <summary>
        /// longTask is awaited on the calling context, and the dismiss and UITask are then posted
        /// to the UI thread. If longTask throws, the spinner is dismissed and the exception
        /// propagates from the await; UITask does not run.
        /// </summary>
        public static async Task ShowProgressBarAsync(Activity context, string title, string message, Func<Task> longTask, Action UITask)
        {
            ProgressDialog progressDialog = new ProgressDialog(context);
            progressDialog.SetTitle(title);
            progressDialog.SetMessage(message);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(context.Resources.GetDrawable(Resource.Drawable.ic_launcher));

            progressDialog.Show();

            try
            {
                // The code after this await resumes on the context captured at the call.
                await longTask();
            }
            catch
            {
                // Dismissing here keeps a failed longTask from leaving the spinner on screen
                // before the exception is rethrown.
                progressDialog.Dismiss();
                throw;
            }

            // Posting to the UI thread runs the dismiss and UITask there even if the await resumed
            // elsewhere; the returned task completes once they are posted, before UITask has run.
            context.RunOnUiThread(() =>
                {
                    //CLOSE PROGRESS BAR DIALOG
                    progressDialog.Dismiss();

                    //EVENT TO OCCUR AFTER OPERATION
                    UITask();
                });
        }

        /// <summary>
        /// Runs longTask through the task factory and hands its result to UITask on the UI thread;
        /// a longTask that threw hands on the default value (false for a bool). The method returns
        /// at once, without waiting for the work.
        /// </summary>
        public static void Promise<T>(Activity context, string title, string message, Func<T> longTask, Action<T> UITask)
        {
            ProgressDialog progressDialog = new ProgressDialog(context);
            progressDialog.SetTitle(title);
            progressDialog.SetMessage(message);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(context.Resources.GetDrawable(Resource.Drawable.ic_launcher));

            progressDialog.Show();

            // StartNew uses the current task scheduler, which is the thread pool when this is not
            // called from inside another task.
            Task<T> exec = Task.Factory.StartNew(longTask);

            // The continuation runs whether exec succeeded or faulted; the fault is checked
            // through IsFaulted below and is not rethrown.
            exec.ContinueWith((task) =>
                {
                    context.RunOnUiThread(() =>
                        {
                            progressDialog.Dismiss();
                            // task.Result does not block here, because the continuation only runs
                            // after exec has finished; it is read only when exec did not fault.
                            UITask(task.IsFaulted ? default(T) : task.Result);
                        });
                });
        }

        /// <summary>
        /// Like ShowProgressBarAsync, but UITask receives the value returned by longTask.
        /// </summary>
        public static async Task PromiseAsync<T>(Activity context, string title, string message, Func<Task<T>> longTask, Action<T> UITask)
        {
            ProgressDialog progressDialog = new ProgressDialog(context);
            progressDialog.SetTitle(title);
            progressDialog.SetMessage(message);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetIcon(context.Resources.GetDrawable(Resource.Drawable.ic_launcher));

            progressDialog.Show();

            // If longTask throws, the exception propagates from here, the spinner stays open and
            // UITask does not run.
            T data = await longTask();

            // Posting means the returned task can complete before UITask has run.
            context.RunOnUiThread(() =>
                {
                    progressDialog.Dismiss();
                    UITask(data);
                });
        }
        /// <summary>
        /// Builds a one-button alert. A null message leaves the dialog with only a title. With no
        /// handleOK, the button just closes the dialog.
        /// </summary>
        public static void ShowAlertDialog(Activity context, string title, string message, string posButtonTxt, Action handleOK = null, bool center = false)
        {
          
			var alert = new AlertDialog.Builder (context);
			alert.SetTitle(title);
			if(message != null) { alert.SetMessage (message); }
			// Clicking the button closes the dialog, and handleOK, when given, runs in the click
			// handler.
			alert.SetPositiveButton (posButtonTxt, (senderAlert, args) => {
				if(handleOK != null)
				{
					handleOK();
				}
			});

            //run the alert in UI thread to display in the screen
            context.RunOnUiThread(() => {
                // Builder.Show creates the dialog and shows it in one call; posting it lets this
                // method be called from a background thread.
                alert.Show();

            });
        }

        /// <summary>
        /// Two-button variant; each handler is optional, and either button closes the dialog.
        /// </summary>
        public static void ShowAlertDialog(Activity context, string title, string message, string posButtonTxt, string negButtonText, Action handleOK = null, Action handleCancel = null)
        {
          
			var alert = new AlertDialog.Builder (context);
			alert.SetTitle(title);
			if(message != null) { alert.SetMessage (message); }
			alert.SetPositiveButton (posButtonTxt, (senderAlert, args) => {
				if(handleOK != null)
				{
					handleOK();
				}
			});
			alert.SetNegativeButton(negButtonText, (senderAlert, args) => {
				if(handleCancel != null)
				{
					handleCancel();
				}
			});
			
			//run the alert in UI thread to display in the screen
			context.RunOnUiThread(() => {
				alert.Show();
				
			});
        }   

        /// <summary>
        /// Shows the options as a tappable list with no buttons. The index of the tapped option is
        /// in args.Which; for example, tapping the second entry gives 1.
        /// </summary>
        public static void ShowAlertDialog(Activity context, string title, string[] options, Action<object, DialogClickEventArgs> action)
        {
			var alert = new AlertDialog.Builder (context);
			alert.SetTitle(title);
			alert.SetItems(options, (sender, args) =>
			                    {
				                    if (action != null)
				                    {
					                    action(sender, args);
				                    }
			                    });
			context.RunOnUiThread(() => {
				alert.Show();
			});

		}

        #region OneLineListAdapter
        /// <summary>
        /// Binds strings like OneLineListAdapter but inflates a different layout for odd rows,
        /// giving alternating row styles.
        /// </summary>
        public class OneLineAlternateListAdapter : OneLineListAdapter
        {
            /// <summary>
            /// Layout resource id used for rows at odd positions.
            /// </summary>
            protected int altLayout;

            public OneLineAlternateListAdapter(Activity context, int layout, int altLayout, List<string> data) : base(context, layout, data)
            {
                this.altLayout = altLayout;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view = convertView;

                // The layout is chosen only when a row is first inflated; the two view types below
                // make the list hand back a recycled row only at a position of the same parity.
                if (view == null)
                {
                    // Positions 0, 2, 4 get layout and positions 1, 3, 5 get altLayout.
                    if (position % 2 == 0)
                    {
                        view = context.LayoutInflater.Inflate(layout, null);
                    }
                    else
                    {
                        view = context.LayoutInflater.Inflate(altLayout, null);
                    }
                }

                // Both layouts must contain a TextView with id titleOne, or this returns null and
                // the next line throws.
                var textViewTitle = view.FindViewById<TextView>(Resource.Id.titleOne);
                textViewTitle.Text = data[position];

                return view;
            }

            public override int ViewTypeCount => 2;

            /// <summary>
            /// Gives 0 for even and 1 for odd positions; every value must lie in 0 to ViewTypeCount
            /// - 1.
            /// </summary>
            public override int GetItemViewType(int position) => position % 2;
        }

        /// <summary>
        /// Shows each string of a list in the titleOne TextView of a row inflated from one layout.
        /// </summary>
        public class OneLineListAdapter : BaseAdapter<string>
        {
            protected Activity context;
            protected int layout;
            /// <summary>
            /// The list is held by reference, so Count and the indexer read it live; rows change on
            /// screen after NotifyDataSetChanged.
            /// </summary>
            protected List<string> data;

            public OneLineListAdapter(Activity context, int layout, List<string> data)
            {
                this.context = context;
                this.layout = layout;
                this.data = data;
            }

            public override string this[int position]
            {
                get
                {
                    return data[position];
                }
            }

            public override int Count
            {
                get
                {
                    return data.Count;
                }
            }

            /// <summary>
            /// The id is the position, so ids are not stable when the list changes.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view = convertView;

                // A recycled row is reused, and only its text is overwritten.
                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(layout, null);
                }

                var textViewTitle = view.FindViewById<TextView>(Resource.Id.titleOne);
                textViewTitle.Text = data[position];

                return view;
            }
        }
        #endregion

        #region SimpleListAdapter
        /// <summary>
        /// Shows a title and subtitle per row from a list of string pairs, with Item1 as the title
        /// and Item2 as the subtitle.
        /// </summary>
        public class SimpleListAdapter : BaseAdapter<string>
        {
            private Activity context;
            private int layout;
            private List<Tuple<string, string>> data;

            public SimpleListAdapter(Activity context, int layout, List<Tuple<string, string>> data)
            {
                this.context = context;
                this.layout = layout;
                this.data = data;
            }

            /// <summary>
            /// The indexer exposes only the title, Item1.
            /// </summary>
            public override string this[int position]
            {
                get
                {
                    return data[position].Item1;
                }
            }

            public override int Count
            {
                get
                {
                    return data.Count;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view = convertView;

                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(layout, null);
                }

                var textViewTitle = view.FindViewById<TextView>(Resource.Id.titleOne);
                // The layout must contain both titleOne and subtitle TextViews.
                var textViewSub = view.FindViewById<TextView>(Resource.Id.subtitle);
                textViewTitle.Text = data[position].Item1;
                textViewSub.Text = data[position].Item2;

                return view;
            }
        }
        #endregion

        #region KeyValue Expandable List Adapter

        /// <summary>
        /// Expandable list whose child strings are "key;value" pairs shown in two text views. A
        /// child equal to VIEW_DETAIL_BUTTON is shown as a button row instead.
        /// </summary>
        public class KeyValueExpandableListAdapter: ExpandableListAdapter
        {
            /// <summary>
            /// A child string equal to this text is drawn as a button; == compares string values,
            /// not references.
            /// </summary>
            public static string VIEW_DETAIL_BUTTON = "View Detail Button";

            /// <summary>
            /// A button click calls this with the group position, so it has to be set before any
            /// detail row is clicked.
            /// </summary>
            private Action<int> clickedCallback;

            public Action<int> ClickedCallBack {

                set{clickedCallback = value;}
            }

            /// <summary>
            /// The optional handler becomes the base GroupViewCallBack, which is called for each
            /// group title that is drawn.
            /// </summary>
            public KeyValueExpandableListAdapter (Activity activity, int parentLayout, int childLayout, Dictionary<string, List<string>> dict, Action<TextView,string> groupViewHandler = null): base(activity,parentLayout,childLayout,dict)
			{
				this.GroupViewCallBack = groupViewHandler;				
			}

            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
            {
                var childText = dict[list[groupPosition]][childPosition];
                if (childText == VIEW_DETAIL_BUTTON)
                {
                    // A new row is inflated on each call without reusing convertView, so each
                    // button gets exactly one Click handler.
                    convertView = activity.LayoutInflater.Inflate(Resource.Layout.expanded_menu_item_bottom, null);
                    var button = convertView.FindViewById<Button>(Resource.Id.viewDetailButton);
                    button.Click += (sender, e) => {
                        // The lambda captures this call's groupPosition, so each button reports
                        // its own group.
                        clickedCallback(groupPosition);
                    };
                }
                else
                {
                    convertView = activity.LayoutInflater.Inflate(childLayout, null);
                    int rowBackgroundId = 0;
                    // Child rows alternate backgrounds: positions 0, 2 get layout_bg and positions
                    // 1, 3 get layout_bg_listview.
                    if (childPosition % 2 == 0)
                    {
                        rowBackgroundId = Resource.Drawable.layout_bg;
                    }
                    else {
                        rowBackgroundId = Resource.Drawable.layout_bg_listview;
                    }

                    var layout = convertView.FindViewById<LinearLayout>(Resource.Id.expandableItem);
                    layout.SetBackgroundResource(rowBackgroundId);
                    // Padding is in pixels, 8 on each side.
                    layout.SetPadding(8, 8, 8, 8);

                    // For example, "Make;Honda" gives ["Make", "Honda"]. A text with no ';' gives
                    // one element, and reading index 1 throws IndexOutOfRangeException. Parts
                    // after a second ';' are not shown.
                    var keyValueStrings = childText.Split(';');

                    var textViewKeyOne = convertView.FindViewById<TextView>(Resource.Id.textViewOne);
                    textViewKeyOne.Text = keyValueStrings[0];
                    var textViewValueOne = convertView.FindViewById<TextView>(Resource.Id.textViewValueOne);
                    textViewValueOne.Text = keyValueStrings[1];
                }
                return convertView;
            }
        }

        #endregion
        #region Expandable List Adapter
        /// <summary>
        /// Expandable list whose groups are the keys of a dictionary and whose children are the
        /// string lists stored under each key. Group positions follow the order of the list of
        /// keys.
        /// </summary>
        public class ExpandableListAdapter: BaseExpandableListAdapter
		{
            public ExpandableListAdapter (Activity activity, int parentLayout, int childLayout, Dictionary<string, List<string>> dict)
			{
				this.activity = activity;
				this.dict = dict;
				// The keys are copied into a list so that a position maps to a key; the list must
				// be rebuilt whenever dict is replaced, as SetData does.
				list = dict.Keys.ToList ();
				this.parentLayout = parentLayout;
				this.childLayout = childLayout;
			}

			public Action<TextView, string> GroupViewCallBack { get; set; }

			/// <summary>
			/// Replaces the dictionary and its key list together, then redraws the list.
			/// </summary>
			public void SetData(Dictionary<string, List<string>> data)
			{
				dict = data;
				list = data.Keys.ToList ();
				NotifyDataSetChanged ();

				Log.Debug ("TMSLogger", "SetData() " + string.Join (",", data.Keys.ToArray ()));
			}

			/// <summary>
			/// The child string is converted implicitly to a Java.Lang.Object.
			/// </summary>
			public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
			{
				return dict [list [groupPosition]] [childPosition];
			}

			/// <summary>
			/// Child ids are positions within the group, which matches HasStableIds returning
			/// false.
			/// </summary>
			public override long GetChildId(int groupPosition, int childPosition)
			{
				return childPosition;
			}

			public override int GetChildrenCount(int groupPosition)
			{
				return dict [list [groupPosition]].Count;
			}

			public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
			{
				var childText = dict [list [groupPosition]] [childPosition];
				// A recycled child row is reused, and only its text is overwritten.
				if (convertView == null) 
				{
					convertView = activity.LayoutInflater.Inflate(childLayout, null);
				}
				// The child layout must contain a TextView with id expandableListItem.
				var txtView = convertView.FindViewById<TextView>(Resource.Id.expandableListItem);
				txtView.Text = childText;

				return convertView;
			}

			public override Java.Lang.Object GetGroup(int groupPosition)
			{
				return list [groupPosition];
			}

			public override long GetGroupId(int groupPosition)
			{
				return groupPosition;
			}

			public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
			{
				var listTitle = list [groupPosition];

				// Group rows are inflated fresh on every call, so GroupViewCallBack gets a new
				// TextView each time.
				convertView = activity.LayoutInflater.Inflate(parentLayout, null);
				var txtView = convertView.FindViewById<TextView> (Resource.Id.titleOne);
				txtView.Text = listTitle;

				// The callback gets the title view and its text and can restyle the view after the
				// text is set.
				if ( GroupViewCallBack != null )
					GroupViewCallBack (txtView, listTitle);

				return convertView;
			}

			public override bool IsChildSelectable(int groupPosition, int childPosition)
			{
				return true;
			}

			public override int GroupCount
			{
				// Equal to list.Count, because list is built from the keys of the same dictionary.
				get { return dict.Count; }
			}

			public override bool HasStableIds
			{
				get { return false; }
			}

			/// <summary>
			/// Maps each group title to its child strings; this is replaced only through the
			/// constructor or SetData.
			/// </summary>
			protected Dictionary<string, List<string>> dict;
			/// <summary>
			/// The keys of dict in position order; this must stay in step with dict.
			/// </summary>
			protected List<string> list;
			protected Activity activity;

			/// <summary>
			/// The layout id for group rows, which must contain a titleOne TextView.
			/// </summary>
			protected int parentLayout;
			protected int childLayout;
		}
			
        #endregion
    }
}
