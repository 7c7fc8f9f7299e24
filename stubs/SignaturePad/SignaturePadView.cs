// Stand-in for Xamarin.Controls.SignaturePad (namespace SignaturePad): a view that records strokes; on
// this device they come from the `sign N` command. GetImage draws them into a Bitmap with SkiaSharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using SkiaSharp;

namespace SignaturePad
{
	public class SignaturePadView : global::Android.Views.View
	{
		const float PadWidth = 600, PadHeight = 200;
		readonly List<PointF []> strokes = new List<PointF []> ();

		public SignaturePadView (Context context) : base (context) { }

		public global::Android.Graphics.Color BackgroundColor { get; set; } = global::Android.Graphics.Color.White;
		public global::Android.Graphics.Color StrokeColor { get; set; } = global::Android.Graphics.Color.Black;
		public float StrokeWidth { get; set; } = 2f;

		/// <summary>All points of all strokes, strokes separated by PointF.Empty.</summary>
		public PointF [] Points => strokes.SelectMany ((s, i) => i == 0 ? s : new [] { PointF.Empty }.Concat (s)).ToArray ();

		public bool IsBlank => strokes.Count == 0;

		public void Clear () => strokes.Clear ();

		internal override string ScreenText () => IsBlank ? "(blank)" : Points.Length + " points";

		/// <summary>A finger stroke of n points: a wave across the pad, a little lower for each new stroke.</summary>
		internal void Draw (int n)
		{
			var y0 = 60 + strokes.Count * 20 % 100;
			strokes.Add (Enumerable.Range (0, n).Select (i => new PointF (20 + (PadWidth - 40) * i / Math.Max (1, n - 1),
				y0 + 40 * (float) Math.Sin (i * 12.0 / Math.Max (1, n)))).ToArray ());
		}

		/// <summary>The strokes drawn in strokeColor on fillColor: cropped to the strokes or the whole pad.</summary>
		public global::Android.Graphics.Bitmap GetImage (global::Android.Graphics.Color strokeColor, global::Android.Graphics.Color fillColor, bool shouldCrop, bool keepAspectRatio)
		{
			var all = strokes.SelectMany (s => s).ToList ();
			var pad = StrokeWidth;
			var bounds = shouldCrop && all.Count > 0
				? SKRect.Create (all.Min (p => p.X) - pad, all.Min (p => p.Y) - pad, all.Max (p => p.X) - all.Min (p => p.X) + 2 * pad, all.Max (p => p.Y) - all.Min (p => p.Y) + 2 * pad)
				: SKRect.Create (0, 0, PadWidth, PadHeight);
			var bitmap = new SKBitmap (Math.Max (1, (int) Math.Ceiling (bounds.Width)), Math.Max (1, (int) Math.Ceiling (bounds.Height)));
			using (var canvas = new SKCanvas (bitmap))
			using (var paint = new SKPaint { Color = (uint) strokeColor.ToArgb (), StrokeWidth = StrokeWidth, Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round }) {
				canvas.Clear ((uint) fillColor.ToArgb ());
				canvas.Translate (-bounds.Left, -bounds.Top);
				foreach (var s in strokes) {
					using (var path = new SKPath ()) {
						path.MoveTo (s [0].X, s [0].Y);
						foreach (var p in s.Skip (1))
							path.LineTo (p.X, p.Y);
						canvas.DrawPath (path, paint);
					}
				}
			}
			return new global::Android.Graphics.Bitmap (bitmap);
		}

		static SignaturePadView OnScreen (global::Android.Views.View v) => !v.Shown ? null : v as SignaturePadView
			?? (v as global::Android.Views.ViewGroup)?.Children.Select (OnScreen).FirstOrDefault (p => p != null);

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterCommand ()
		{
			global::Android.Device.Commands ["sign"] = args => {
				if (args.Length < 1 || !int.TryParse (args [0], out var n) || n < 1)
					throw new global::Android.DeviceException ("usage: sign N");
				var top = global::Android.Device.TopActivity;
				var pad = top == null || global::Android.Device.OpenDialogs.Count > 0 ? null : OnScreen (top.Content);
				(pad ?? throw new global::Android.DeviceException ("no signature pad on screen")).Draw (n);
			};
		}
	}
}
