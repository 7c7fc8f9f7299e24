// Stand-in for Xamarin.Mobile's Xamarin.Media (MediaPicker): taking a photo goes to the device's camera
// (an ActionImageCapture intent), which saves its image under the options' Directory and Name.
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Provider;

namespace Xamarin.Media
{
	public class StoreCameraMediaOptions
	{
		public string Directory { get; set; }
		public string Name { get; set; }
	}

	public class MediaPicker
	{
		public MediaPicker (Context context) { }

		public bool IsCameraAvailable => global::Android.Device.CameraImage != null;

		/// <summary>An intent for the camera that saves the photo in the pictures folder under Directory/Name.</summary>
		public Intent GetTakePhotoUI (StoreCameraMediaOptions options)
		{
			var pictures = global::Android.OS.Environment.GetExternalStoragePublicDirectory (global::Android.OS.Environment.DirectoryPictures).AbsolutePath;
			var dir = Path.Combine (pictures, options.Directory ?? "");
			System.IO.Directory.CreateDirectory (dir);
			var path = Path.Combine (dir, options.Name ?? System.Guid.NewGuid () + ".jpg");
			var intent = new Intent (MediaStore.ActionImageCapture);
			intent.PutExtra (MediaStore.ExtraOutput, global::Android.Net.Uri.FromFile (new Java.IO.File (path)));
			return intent;
		}
	}

	public class MediaFile : IDisposable
	{
		public MediaFile (string path) { Path = path; }

		public string Path { get; }

		/// <summary>The photo's bytes; the file may be written again while a stream is open (Android locks no files).</summary>
		public Stream GetStream () => new FileStream (Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);

		/// <summary>It holds nothing open: each stream is the caller's to close.</summary>
		public void Dispose () { }
	}

	public static class MediaPickerExtensions
	{
		/// <summary>The photo the camera saved for a GetTakePhotoUI intent (the result's data URI).</summary>
		public static Task<MediaFile> GetMediaFileExtraAsync (this Intent data, Context context)
		{
			return Task.FromResult (new MediaFile (data.Data.Path));
		}
	}
}
