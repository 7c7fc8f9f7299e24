// Stands in for the DriverPortal web service's report server: the manifest, bill of lading and
// ePOD documents, written as small PDFs (Helvetica text lines, signature images as Flate RGB).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace Evmetor.Android.androidServer
{
	/// <summary>
	/// PdfWriter collects Helvetica text lines and RGB images, Flate-compressed by ZLibStream, into
	/// per-page content streams. It starts a new 595 x 842 page whenever fewer than 40 points would
	/// remain. ToBytes then emits catalog, page tree, font, image and page objects with a
	/// cross-reference table. PortalDocuments reads a PortalState and writes a shared header, then
	/// one of three bodies: the manifest's vehicle lines and total, the bill of lading's vehicles
	/// grouped by origin and destination, or the ePOD's vehicles, damage claims and signatures.
	/// Signature images are loaded by name through PortalStore.ReadDocument.
	/// </summary>
	internal class PdfWriter
	{
		readonly List<StringBuilder> pages = new List<StringBuilder>();
		readonly List<List<int>> pageImages = new List<List<int>>();
		readonly List<(int W, int H, byte[] Data)> images = new List<(int, int, byte[])>();
		int y;

		public PdfWriter() { NewPage(); }

		void NewPage()
		{
			pages.Add(new StringBuilder());
			pageImages.Add(new List<int>());
			y = 800;
		}

		void Need(int h) { if (y - h < 40) NewPage(); }

		public void Line(string text, int size = 10)
		{
			text = text ?? "";
			int max = 950 / size;
			do
			{
				var part = text.Length > max ? text.Substring(0, max) : text;
				text = text.Substring(part.Length);
				Need(size + 4);
				y -= size + 4;
				pages[^1].Append($"BT /F1 {size} Tf 50 {y} Td (").Append(Escape(part)).Append(") Tj ET\n");
			} while (text.Length > 0);
		}

		static string Escape(string s)
		{
			var b = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\' || c == '(' || c == ')') b.Append('\\');
				b.Append(c < 32 || c > 255 ? '?' : c);
			}
			return b.ToString();
		}

		// Draws an encoded image (JPEG, PNG ...) over white, at most 240 x 90 points.
		public void Image(byte[] encoded)
		{
			using (var src = encoded == null ? null : SKBitmap.Decode(encoded))
			{
				if (src == null)
				{
					Line("(image could not be read)");
					return;
				}
				int w = Math.Min(src.Width, 480), h = Math.Max(1, src.Height * w / src.Width);
				using (var bmp = new SKBitmap(new SKImageInfo(w, h, SKColorType.Rgba8888, SKAlphaType.Premul)))
				{
					using (var canvas = new SKCanvas(bmp))
					using (var image = SKImage.FromBitmap(src))
					{
						canvas.Clear(SKColors.White);
						canvas.DrawImage(image, new SKRect(0, 0, w, h), new SKSamplingOptions(SKFilterMode.Linear));
					}
					var px = bmp.Bytes;
					var rgb = new byte[w * h * 3];
					for (int i = 0, j = 0; i < rgb.Length; i += 3, j += 4)
					{
						rgb[i] = px[j]; rgb[i + 1] = px[j + 1]; rgb[i + 2] = px[j + 2];
					}
					var z = new MemoryStream();
					using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
						zs.Write(rgb, 0, rgb.Length);
					images.Add((w, h, z.ToArray()));
				}
				float scale = Math.Min(240f / w, 90f / h);
				int dw = Math.Max(1, (int)(w * scale)), dh = Math.Max(1, (int)(h * scale));
				Need(dh + 6);
				y -= dh + 6;
				pageImages[^1].Add(images.Count - 1);
				pages[^1].Append($"q {dw} 0 0 {dh} 50 {y} cm /Im{images.Count - 1} Do Q\n");
			}
		}

		public byte[] ToBytes()
		{
			var objs = new List<byte[]>();
			Func<string, byte[]> enc = s => Encoding.Latin1.GetBytes(s);
			Func<string, byte[], byte[]> stream = (dict, data) =>
				enc($"<< {dict} /Length {data.Length} >>\nstream\n").Concat(data).Concat(enc("\nendstream")).ToArray();
			int firstImage = 4, firstPage = firstImage + images.Count;
			objs.Add(enc("<< /Type /Catalog /Pages 2 0 R >>"));
			objs.Add(enc($"<< /Type /Pages /Count {pages.Count} /Kids [{string.Join(" ", pages.Select((p, i) => $"{firstPage + 2 * i} 0 R"))}] >>"));
			objs.Add(enc("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
			foreach (var im in images)
				objs.Add(stream($"/Type /XObject /Subtype /Image /Width {im.W} /Height {im.H} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode", im.Data));
			for (int i = 0; i < pages.Count; i++)
			{
				var xobj = string.Join(" ", pageImages[i].Select(k => $"/Im{k} {firstImage + k} 0 R"));
				objs.Add(enc($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> /XObject << {xobj} >> >> /Contents {firstPage + 2 * i + 1} 0 R >>"));
				objs.Add(stream("", enc(pages[i].ToString())));
			}
			var ms = new MemoryStream();
			var offsets = new List<long>();
			ms.Write(enc("%PDF-1.4\n"));
			for (int i = 0; i < objs.Count; i++)
			{
				offsets.Add(ms.Position);
				ms.Write(enc($"{i + 1} 0 obj\n"));
				ms.Write(objs[i]);
				ms.Write(enc("\nendobj\n"));
			}
			long xref = ms.Position;
			var sb = new StringBuilder($"xref\n0 {objs.Count + 1}\n0000000000 65535 f \n");
			foreach (var o in offsets)
				sb.Append(o.ToString("D10")).Append(" 00000 n \n");
			sb.Append($"trailer\n<< /Size {objs.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
			ms.Write(enc(sb.ToString()));
			return ms.ToArray();
		}
	}

	// Builds the documents from the stored records.
	internal static class PortalDocuments
	{
		const string StiSignee = "STIB8E8STI";

		static string Place(PortalState s, string code)
		{
			var l = s.Location(code);
			return $"{l.Name} ({l.Type} {l.Code})";
		}

		static string VehicleLine(VehicleRec v) => $"{v.Vin}  {v.Year} {v.Make} {v.Model}  {v.Weight} lb";

		static string Describe(List<ClaimSelections> list, string code) => list.FirstOrDefault(c => c.code == code)?.definition ?? code;

		static void Header(PdfWriter pdf, PortalState s, LoadRec load, string title)
		{
			var d = s.Driver(load.DriverId);
			pdf.Line(title, 16);
			pdf.Line($"Load {load.Number} (id {load.Id})   Printed {DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)}");
			pdf.Line($"Driver: {d.FirstName} {d.LastName} (id {d.Id})   Truck: {load.TruckId}");
			pdf.Line("");
		}

		public static byte[] Manifest(PortalState s, LoadRec load)
		{
			var pdf = new PdfWriter();
			Header(pdf, s, load, "Driver Manifest");
			foreach (var v in s.VehiclesOf(load.Id))
				pdf.Line($"{VehicleLine(v)}   {s.Location(v.OriginCode).Name} -> {s.Location(v.DestinationCode).Name}   status {v.Status}");
			pdf.Line("");
			pdf.Line("Total: " + load.ManifestTotal.ToString("0.00", CultureInfo.InvariantCulture), 12);
			if (load.ManifestSigned)
			{
				pdf.Line("Signed by the driver on " + load.ManifestSignatureDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				var sig = PortalStore.ReadDocument(load.ManifestSignature);
				if (sig != null)
					pdf.Image(sig);
			}
			else
				pdf.Line(load.RequiresESignature ? "Not signed yet" : "No signature required");
			return pdf.ToBytes();
		}

		public static byte[] BillOfLading(PortalState s, LoadRec load)
		{
			var pdf = new PdfWriter();
			Header(pdf, s, load, "Bill of Lading");
			foreach (var g in s.VehiclesOf(load.Id).GroupBy(v => (v.OriginCode, v.DestinationCode)))
			{
				pdf.Line("Shipper: " + Place(s, g.Key.OriginCode), 12);
				pdf.Line("Consignee: " + Place(s, g.Key.DestinationCode), 12);
				foreach (var b in s.BolInstructions.Where(b => b.LoadId == load.Id && b.OriginCode == g.Key.OriginCode && b.DestinationCode == g.Key.DestinationCode))
				{
					pdf.Line("Shipping instruction: " + b.ShippingInstruction);
					pdf.Line("Delivery instruction: " + b.DeliveryInstruction);
				}
				foreach (var v in g)
					pdf.Line("  " + VehicleLine(v));
				pdf.Line("");
			}
			return pdf.ToBytes();
		}

		public static byte[] Epod(PortalState s, EpodRec e)
		{
			var load = s.Loads.First(l => l.Id == e.LoadId);
			var pdf = new PdfWriter();
			bool pickup = e.WorkFlow == "Pickup";
			Header(pdf, s, load, "Electronic Proof of Delivery - " + (pickup ? "Pick-up" : "Drop-off"));
			pdf.Line($"Document {e.Id}, made {e.Created.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)}");
			pdf.Line("From: " + Place(s, e.OriginCode));
			if (!pickup)
				pdf.Line("To: " + Place(s, e.DestinationCode));
			pdf.Line("");
			foreach (var v in s.Vehicles.Where(v => e.VehicleIds.Contains(v.Id)))
			{
				pdf.Line(VehicleLine(v) + (pickup ? "   to " + s.Location(v.DestinationCode).Name : ""));
				foreach (var c in s.Claims.Where(c => c.VehicleId == v.Id.ToString()))
					pdf.Line($"    Damage: {Describe(s.DamageAreas, c.DamageArea)}, {Describe(s.DamageTypes, c.DamageType)}, {Describe(s.DamageSeverities, c.DamageSeverity)} ({Describe(s.InspectionLocationTypes, c.InspectionLocation)})");
			}
			pdf.Line("");
			Signature(pdf, pickup ? "Shipper" : "Consignee", e.OtherSignee, e.OtherSignature, e.OtherRemark);
			Signature(pdf, "Driver", e.DriverSignee, e.DriverSignature, e.DriverRemark);
			return pdf.ToBytes();
		}

		static void Signature(PdfWriter pdf, string role, string signee, string image, string remark)
		{
			if (signee == StiSignee)
				pdf.Line(role + ": STI, signature waived", 12);
			else
				pdf.Line($"{role}: {(string.IsNullOrEmpty(signee) ? "not signed" : signee)}", 12);
			if (!string.IsNullOrEmpty(remark))
				pdf.Line("Remark: " + remark);
			var img = PortalStore.ReadDocument(image);
			if (img != null)
				pdf.Image(img);
		}
	}
}
