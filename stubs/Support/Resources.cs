// Stand-in for the Resource classes of the app's Android libraries (MWBarcodeScanner, ZXing.Net.Mobile,
// StickyListHeaders): the app's Resource.UpdateIdValues writes its resource ids into them.
namespace MWBarcodeScanner
{
	public partial class Resource
	{
		public class Drawable { public static int flashbuttonoff, flashbuttonon, overlay, zoom; }
		public class Id { public static int RelativeLayout1, flashButton, overlayImage, preview_view, zoomButton; }
		public class Layout { public static int scanner; }
		public class String { public static int library_name; }
	}
}

namespace ZXing.Mobile
{
	public partial class Resource
	{
		public class Id { public static int contentFrame; }
		public class Layout { public static int zxingscanneractivitylayout, zxingscannerfragmentlayout; }
	}
}

namespace com.refractored.components.stickylistheaders
{
	public partial class Resource
	{
		public class String { public static int ApplicationName, Hello; }
	}
}
