/*
 * Two static helpers ask Android's ConnectivityManager for the active network. Both run the same
 * check and return true only when such a network exists and reports itself connected.
 */
using System;
using System.Net.NetworkInformation;
using Android.Util;
using Android.Content;
using Android.Net;

namespace Evmetor.Android
{
	public class NetworkDetector
	{
		public static Boolean ConnectionFound (Context context)
		{
				var connectivityManager = (ConnectivityManager) context.GetSystemService(Context.ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
				// ActiveNetworkInfo is null when no network is active, and the && stops before
				// IsConnected is read.
				return (activeConnection != null) && activeConnection.IsConnected;
			}


		public static bool isInternetAvailable(Context context) {
             ConnectivityManager connectivityManager =
                     (ConnectivityManager) context
                             .GetSystemService(Context.ConnectivityService);
             NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;

             return networkInfo != null && networkInfo.IsConnected;
		}
    }
}
