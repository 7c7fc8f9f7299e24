/*
 * Writes byte content to a timestamp-prefixed file in the root of external storage, and opens a
 * file path in whichever installed app handles PDFs.
 */
using Android.App;
using Android.Content;
using Android.Net;
using System;
using System.IO;
using Java.IO;
using Android.Util;

namespace Evmetor.Android.Utility
{
    class FileHandler
    {
        /// <summary>
        /// Computed once when the class is first used, so every file created in the same process
        /// run shares this prefix; at 14:05:09 with an English culture, "report.pdf" becomes
        /// "14-05-09 PM_report.pdf".
        /// </summary>
        static String now = String.Format("{0:HH-mm-ss tt}", DateTime.Now);

        public static string createFileFromByteArray(string filename, byte[] bytes)
        {
            var path = global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            string filePath = Path.Combine(path, string.Format("{0}_{1}", now, filename));
            System.IO.File.WriteAllBytes(filePath, bytes);

            return filePath;
        }

        public static void loadPdfFile(Activity context, string filePath)
        {
            Java.IO.File file = new Java.IO.File(filePath);
            global::Android.Net.Uri uri = global::Android.Net.Uri.FromFile(new Java.IO.File(filePath));
            Intent intent = new Intent(Intent.ActionView, uri);
            // This replaces the URI given to the constructor, adding the application/pdf type that
            // the system uses to pick a viewer.
            intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), "application/pdf");
            context.StartActivity(intent);
        }
    }
}
