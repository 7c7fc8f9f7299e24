// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android), drawn with SkiaSharp:
// colours, bitmaps (create, scale through a Matrix, compress to JPEG/PNG), BitmapFactory, typefaces from
// the app's assets, and the small value types the barcode picker binding passes (Point, RectF).
using System;
using System.Collections.Generic;
using System.IO;
using Android.Runtime;
using SkiaSharp;

namespace Android.Graphics
{
	/// <summary>An ARGB colour.</summary>
	public struct Color
	{
		readonly uint argb;

		public Color (int argb) { this.argb = (uint) argb; }
		public Color (int r, int g, int b, int a = 255) { argb = (uint) (a << 24 | r << 16 | g << 8 | b); }

		public int ToArgb () => (int) argb;
		public static implicit operator int (Color c) => (int) c.argb;
		public override string ToString () => "#" + argb.ToString ("x8");

		public static Color Black => new Color (0, 0, 0);
		public static Color White => new Color (255, 255, 255);
		public static Color DarkGray => new Color (0x44, 0x44, 0x44);
		public static Color DeepPink => new Color (0xff, 0x14, 0x93);
		public static Color Transparent => new Color (0);

		static readonly Dictionary<string, Color> names = new Dictionary<string, Color> (StringComparer.OrdinalIgnoreCase) {
			["black"] = Black, ["white"] = White, ["darkgray"] = DarkGray, ["transparent"] = Transparent,
		};

		/// <summary>#RRGGBB, #AARRGGBB or a colour name.</summary>
		public static Color ParseColor (string colorString)
		{
			if (colorString != null && colorString.StartsWith ("#") && (colorString.Length == 7 || colorString.Length == 9)) {
				uint v = Convert.ToUInt32 (colorString.Substring (1), 16);
				return new Color ((int) (colorString.Length == 7 ? v | 0xff000000 : v));
			}
			// Only these four colour names are known here; Android also accepts names such as red,
			// blue and gray, which throw ArgumentException in this stub.
			if (colorString != null && names.TryGetValue (colorString, out var c))
				return c;
			throw new ArgumentException ("Unknown color");
		}
	}

	[Flags]
	public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16 }

	public sealed partial class Bitmap
	{
		public enum CompressFormat { Jpeg = 0, Png = 1 }

		public sealed class Config
		{
			public static readonly Config Argb8888 = new Config ();
			Config () { }
		}

		public int Width => Native.Width;
		public int Height => Native.Height;

		public static Bitmap CreateBitmap (int width, int height, Config config) =>
			new Bitmap (new SKBitmap (new SKImageInfo (width, height, SKColorType.Rgba8888, SKAlphaType.Premul)));

		/// <summary>The source's rectangle (x, y, width, height) transformed by the matrix.</summary>
		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			var matrix = m?.Native ?? SKMatrix.Identity;
			var bounds = matrix.MapRect (new SKRect (0, 0, width, height));
			var result = new SKBitmap (new SKImageInfo (Math.Max (1, (int) Math.Round (bounds.Width)), Math.Max (1, (int) Math.Round (bounds.Height)), SKColorType.Rgba8888, SKAlphaType.Premul));
			using (var canvas = new SKCanvas (result))
			using (var image = SKImage.FromBitmap (source.Native)) {
				canvas.Translate (-bounds.Left, -bounds.Top);
				canvas.Concat (matrix);
				var sampling = filter ? new SKSamplingOptions (SKFilterMode.Linear) : new SKSamplingOptions (SKFilterMode.Nearest);
				canvas.DrawImage (image, new SKRect (x, y, x + width, y + height), new SKRect (0, 0, width, height), sampling);
			}
			return new Bitmap (result);
		}

		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			using (var image = SKImage.FromBitmap (Native))
			using (var data = image.Encode (format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality)) {
				if (data == null)
					return false;
				data.SaveTo (stream);
				return true;
			}
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds;
			public int InSampleSize;
			public bool InPurgeable;
			public int OutWidth;
			public int OutHeight;
		}

		public static Bitmap DecodeFile (string pathName, Options opts) =>
			File.Exists (pathName) ? Decode (File.ReadAllBytes (pathName), opts) : Decode (null, opts);

		public static Bitmap DecodeByteArray (byte[] data, int offset, int length)
		{
			var bytes = new byte [length];
			Array.Copy (data, offset, bytes, 0, length);
			return Decode (bytes, null);
		}

		/// <summary>Null (with OutWidth/OutHeight -1) for data that is no image; bounds only with InJustDecodeBounds; InSampleSize shrinks by that factor.</summary>
		static Bitmap Decode (byte[] bytes, Options opts)
		{
			SKBitmap bitmap = null;
			var info = bytes == null ? default : SKBitmap.DecodeBounds (bytes);
			if (opts != null) {
				opts.OutWidth = info.Width > 0 ? info.Width : -1;
				opts.OutHeight = info.Height > 0 ? info.Height : -1;
				if (opts.InJustDecodeBounds)
					return null;
			}
			if (info.Width > 0)
				bitmap = SKBitmap.Decode (bytes);
			if (bitmap == null)
				return null;
			int sample = opts == null ? 1 : opts.InSampleSize;
			// Any factor above 1 divides the size as given, so 3 turns 900 px into 300; Android's
			// decoder rounds the factor down to a power of two, where 3 acts as 2 and gives 450.
			if (sample > 1) {
				var scaled = bitmap.Resize (new SKImageInfo (Math.Max (1, bitmap.Width / sample), Math.Max (1, bitmap.Height / sample)), new SKSamplingOptions (SKFilterMode.Linear));
				bitmap.Dispose ();
				bitmap = scaled;
			}
			return new Bitmap (bitmap);
		}
	}

	public class Matrix : Java.Lang.Object
	{
		internal SKMatrix Native = SKMatrix.Identity;

		public bool PostScale (float sx, float sy)
		{
			Native = Native.PostConcat (SKMatrix.CreateScale (sx, sy));
			return true;
		}
	}

	/// <summary>A font, named by a font file in the app's assets (text is not drawn, so the file is not read).</summary>
	public class Typeface : Java.Lang.Object
	{
		internal string Asset;

		/// <summary>Throws when the asset is missing.</summary>
		public static Typeface CreateFromAsset (Android.Content.Res.AssetManager mgr, string path)
		{
			mgr.Open (path).Dispose ();
			return new Typeface { Asset = path };
		}
	}

	public class Point : Java.Lang.Object
	{
		public int X, Y;

		public Point () { }
		public Point (int x, int y) { X = x; Y = y; }
		protected Point (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public RectF () { }
		public RectF (float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		protected RectF (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.Graphics.Drawables
{
	/// <summary>Something drawable; Resources.GetDrawable makes one from a file in Resources/drawable.</summary>
	public class Drawable : Java.Lang.Object { }
}
