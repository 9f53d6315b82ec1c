// Part of the stand-in for the Windows Runtime.
using System;
using StbImageSharp;

namespace Windows.Graphics.Imaging
{
	/// <summary>Shrinks encoded images into thumbnails, keeping their format.</summary>
	internal static class Thumbnails
	{
		/// <summary>
		/// The image scaled down so that its longest side is <paramref name="longestSide"/>, in its own format; null when
		/// it is already that small, or is not a PNG, JPEG or BMP image that can be decoded.
		/// </summary>
		public static byte[] Shrink(byte[] encoded, uint longestSide, out string contentType)
		{
			contentType = null;
			var header = ImageHeader.Read(encoded);
			if (longestSide == 0 || header == null || header.ContentType == "image/gif" || Math.Max(header.Width, header.Height) <= longestSide) return null;
			var factor = longestSide / (double)Math.Max(header.Width, header.Height);
			var transform = new BitmapTransform
			{
				ScaledWidth = (uint)Math.Max(1, Math.Round(header.Width * factor)),
				ScaledHeight = (uint)Math.Max(1, Math.Round(header.Height * factor)),
			};
			try
			{
				var thumbnail = BitmapEncoder.Encode(transform.Apply(ImageResult.FromMemory(encoded, ColorComponents.RedGreenBlueAlpha)), header.ContentType);
				contentType = header.ContentType;
				return thumbnail;
			}
			catch (InvalidOperationException)
			{
				// StbImageSharp could not decode the data: the file is given as it is.
				return null;
			}
		}
	}
}
