// Java side of com/evsanix/barcodepicker/ScanAreaSettings (the picker library's scan areas; no managed peer):
// fields searchArea, squareCodeLocationArea, wideCodeLocationArea (RectF, relative 0..1 to the camera
// preview) and squareCodeLocationConstraint, wideCodeLocationConstraint (0 none, 1 hint, 2 restrict);
// the constructor, clone (areas copied) and the portrait and landscape defaults.
using System.Runtime.CompilerServices;
using Android.Graphics;

namespace Android.Runtime
{
	static partial class JavaSide
	{
		const string ScanArea = "com/evsanix/barcodepicker/ScanAreaSettings", ScanAreaSig = "()Lcom/evsanix/barcodepicker/ScanAreaSettings;";

		[ModuleInitializer]
		internal static void DefineScanAreaSettings ()
		{
			var c = Define (ScanArea);
			c.Methods ["<init>()V"] = (self, a) => ScanAreas (self, new RectF (0, 0, 1, 1), new RectF (0, 0, 1, 1), 0, new RectF (0, 0, 1, 1), 0);
			c.Methods ["clone" + ScanAreaSig] = (self, a) => {
				var copy = new JObject (ScanArea);
				foreach (var f in self.Fields)
					copy.Fields [f.Key] = f.Value is JObject o && o.Peer is RectF r ? JNIEnv.Of (new RectF (r.Left, r.Top, r.Right, r.Bottom)) : f.Value;
				return copy;
			};
			// Portrait (about 9:16): a square area is 0.6 of the width and 0.34 of the height.
			c.Methods ["createDefaultPortraitSettings" + ScanAreaSig] = (self, a) => ScanAreas (new JObject (ScanArea),
				new RectF (0, 0, 1, 1), new RectF (0.2f, 0.33f, 0.8f, 0.67f), 1, new RectF (0, 0.4f, 1, 0.6f), 1);
			c.Methods ["createDefaultLandscapeSettings" + ScanAreaSig] = (self, a) => ScanAreas (new JObject (ScanArea),
				new RectF (0, 0, 1, 1), new RectF (0.33f, 0.2f, 0.67f, 0.8f), 1, new RectF (0.1f, 0.3f, 0.9f, 0.7f), 1);
		}

		static JObject ScanAreas (JObject o, RectF search, RectF square, int squareConstraint, RectF wide, int wideConstraint)
		{
			o.Fields ["searchArea"] = JNIEnv.Of (search);
			o.Fields ["squareCodeLocationArea"] = JNIEnv.Of (square);
			o.Fields ["squareCodeLocationConstraint"] = squareConstraint;
			o.Fields ["wideCodeLocationArea"] = JNIEnv.Of (wide);
			o.Fields ["wideCodeLocationConstraint"] = wideConstraint;
			return o;
		}
	}
}
