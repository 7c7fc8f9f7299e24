/*
 * Builds full file paths by joining a file name to either the external storage root or the app's
 * personal folder.
 */
using System;
using System.IO;
using Environment = System.Environment;

namespace Evmetor.Android.Model
{
    static class FileAccessHelper
	{
		public static string GetDocumentsFolderFilePath (string fileName)
		{
			var folder = global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
			return Path.Combine(folder, fileName);
		}

		public static string GetLocalFilePath(string fileName) 
		{
			string path = System.Environment.GetFolderPath (Environment.SpecialFolder.Personal);
			return Path.Combine (path, fileName);
		}
	}
}
