// Part of the stand-in for the Windows Runtime.
using System.IO;
using StbImageSharp;

namespace Windows.Graphics.Imaging
{
	/// <summary>What an image's header says: format, pixel size (read by StbImageSharp) and a JPEG's EXIF orientation.</summary>
	internal sealed class ImageHeader
	{
		private ImageHeader(string contentType, uint width, uint height, ushort exifOrientation)
		{
			ContentType = contentType;
			Width = width;
			Height = height;
			ExifOrientation = exifOrientation;
		}

		public string ContentType { get; }
		public uint Width { get; }
		public uint Height { get; }

		/// <summary>The EXIF orientation tag (1 = upright, 3 = 180°, 6 = 90° clockwise, 8 = 270° clockwise).</summary>
		public ushort ExifOrientation { get; }

		/// <summary>The header of a PNG, JPEG, GIF or BMP image; null for other data.</summary>
		public static ImageHeader Read(byte[] data)
		{
			var contentType = ContentTypeOf(data);
			if (contentType == null) return null;
			ImageInfo? info;
			using (var stream = new MemoryStream(data, writable: false)) info = ImageInfo.FromStream(stream);
			if (info == null) return null;
			var orientation = contentType == "image/jpeg" ? ExifOrientationOf(data) : (ushort)1;
			return new ImageHeader(contentType, (uint)info.Value.Width, (uint)info.Value.Height, orientation);
		}

		private static string ContentTypeOf(byte[] d)
		{
			if (d == null || d.Length < 4) return null;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return "image/png";
			if (d[0] == 0xFF && d[1] == 0xD8) return "image/jpeg";
			if (d[0] == 'G' && d[1] == 'I' && d[2] == 'F') return "image/gif";
			if (d[0] == 'B' && d[1] == 'M') return "image/bmp";
			return null;
		}

		/// <summary>The orientation tag (0x0112) of the first IFD in the JPEG's EXIF segment (APP1); 1 when there is none.</summary>
		private static ushort ExifOrientationOf(byte[] d)
		{
			// Walk the segments that come before the image data (start of scan, 0xDA).
			for (var at = 2; at + 4 <= d.Length && d[at] == 0xFF && d[at + 1] != 0xDA; at += 2 + (d[at + 2] << 8 | d[at + 3]))
			{
				var tiff = at + 10;
				if (d[at + 1] != 0xE1 || tiff + 8 > d.Length || d[at + 4] != 'E' || d[at + 5] != 'x' || d[at + 6] != 'i' || d[at + 7] != 'f') continue;
				var little = d[tiff] == 'I';
				int U16(int i) => little ? d[i] | d[i + 1] << 8 : d[i] << 8 | d[i + 1];
				var ifd = tiff + (little ? U16(tiff + 4) | U16(tiff + 6) << 16 : U16(tiff + 4) << 16 | U16(tiff + 6));
				if (ifd < tiff || ifd + 2 > d.Length) return 1;
				for (var entry = ifd + 2; entry < ifd + 2 + U16(ifd) * 12 && entry + 12 <= d.Length; entry += 12)
				{
					if (U16(entry) == 0x0112) return (ushort)U16(entry + 8);
				}
				return 1;
			}
			return 1;
		}
	}
}
