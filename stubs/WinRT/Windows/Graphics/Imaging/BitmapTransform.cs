// Part of the stand-in for the Windows Runtime.
using System;
using StbImageSharp;

namespace Windows.Graphics.Imaging
{
	/// <summary>Scale and rotation to apply to an image (zero scaled sides mean "keep the size").</summary>
	public sealed class BitmapTransform
	{
		public uint ScaledWidth { get; set; }
		public uint ScaledHeight { get; set; }
		public BitmapRotation Rotation { get; set; }

		internal bool IsIdentityFor(uint width, uint height)
			=> Rotation == BitmapRotation.None
				&& (ScaledWidth == 0 || ScaledWidth == width)
				&& (ScaledHeight == 0 || ScaledHeight == height);

		/// <summary>RGBA pixels scaled (a zero side keeps its size), then turned clockwise, as the platform applies a transform.</summary>
		internal ImageResult Apply(ImageResult image)
		{
			var width = ScaledWidth == 0 ? image.Width : (int)ScaledWidth;
			var height = ScaledHeight == 0 ? image.Height : (int)ScaledHeight;
			return Rotate(Scale(image, width, height), Rotation);
		}

		/// <summary>Each new pixel is the average of the source pixels it covers (the nearest one when enlarging).</summary>
		private static ImageResult Scale(ImageResult image, int width, int height)
		{
			if (width == image.Width && height == image.Height) return image;
			var result = new byte[width * height * 4];
			for (var y = 0; y < height; y++)
			{
				int y0 = (int)((long)y * image.Height / height), y1 = Math.Max(y0 + 1, (int)((long)(y + 1) * image.Height / height));
				for (var x = 0; x < width; x++)
				{
					int x0 = (int)((long)x * image.Width / width), x1 = Math.Max(x0 + 1, (int)((long)(x + 1) * image.Width / width));
					var count = (x1 - x0) * (y1 - y0);
					for (var c = 0; c < 4; c++)
					{
						long sum = 0;
						for (var sy = y0; sy < y1; sy++)
						{
							for (var sx = x0; sx < x1; sx++) sum += image.Data[(sy * image.Width + sx) * 4 + c];
						}
						result[(y * width + x) * 4 + c] = (byte)((sum + count / 2) / count);
					}
				}
			}
			return Rgba(width, height, result);
		}

		private static ImageResult Rotate(ImageResult image, BitmapRotation rotation)
		{
			if (rotation == BitmapRotation.None) return image;
			int w = image.Width, h = image.Height;
			var turnsSides = rotation != BitmapRotation.Clockwise180Degrees;
			var width = turnsSides ? h : w;
			var result = new byte[image.Data.Length];
			for (var y = 0; y < h; y++)
			{
				for (var x = 0; x < w; x++)
				{
					var (nx, ny) = rotation == BitmapRotation.Clockwise90Degrees ? (h - 1 - y, x)
						: rotation == BitmapRotation.Clockwise180Degrees ? (w - 1 - x, h - 1 - y)
						: (y, w - 1 - x);
					Buffer.BlockCopy(image.Data, (y * w + x) * 4, result, (ny * width + nx) * 4, 4);
				}
			}
			return Rgba(width, turnsSides ? w : h, result);
		}

		private static ImageResult Rgba(int width, int height, byte[] data)
			=> new ImageResult { Width = width, Height = height, Comp = ColorComponents.RedGreenBlueAlpha, SourceComp = ColorComponents.RedGreenBlueAlpha, Data = data };
	}
}
