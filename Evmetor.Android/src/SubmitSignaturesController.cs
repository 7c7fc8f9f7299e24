/*
 * Displays the SubmitSignatures layout and holds no logic or state of its own.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Evmetor.Android
{
	[Activity (Label = "Submit Signatures", MainLauncher = false)]
	public class SubmitSignaturesController : Activity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.SubmitSignatures);

		}
	}
}
