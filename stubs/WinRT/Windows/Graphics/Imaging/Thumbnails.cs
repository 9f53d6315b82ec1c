// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;

namespace Windows.Graphics.Imaging
{
	/// <summary>Shrinks encoded images into thumbnails, keeping their format.</summary>
	internal static class Thumbnails
	{
		/// <summary>
		/// The image scaled down so that its longest side is <paramref name="longestSide"/>, in its own format; null when
		/// it is already that small, or is not a PNG or JPEG image the stand-in can decode.
		/// </summary>
		public static byte[] Shrink(byte[] encoded, uint longestSide, out string contentType)
		{
			contentType = null;
			if (longestSide == 0) return null;
			ImageHeader header;
			using (var stream = new MemoryStream(encoded, writable: false)) header = ImageHeader.Read(stream);
			if (header == null || Math.Max(header.Width, header.Height) <= longestSide) return null;
			try
			{
				var factor = longestSide / (double)Math.Max(header.Width, header.Height);
				var width = Math.Max(1, (int)Math.Round(header.Width * factor));
				var height = Math.Max(1, (int)Math.Round(header.Height * factor));
				switch (header.ContentType)
				{
					case "image/png":
						contentType = header.ContentType;
						return PngCodec.Encode(PngCodec.Decode(encoded).Scale(width, height));
					case "image/jpeg":
						contentType = header.ContentType;
						return JpegEncoder.Encode(JpegDecoder.Decode(encoded).Scale(width, height));
					default:
						return null;
				}
			}
			catch (Exception e) when (e is NotSupportedException || e is InvalidDataException)
			{
				contentType = null;
				return null;
			}
		}
	}
}
