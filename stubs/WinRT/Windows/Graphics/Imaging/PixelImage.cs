// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Graphics.Imaging
{
	/// <summary>Decoded pixels, 8-bit RGBA (straight alpha), row after row; scaled and rotated into new images.</summary>
	internal sealed class PixelImage
	{
		public PixelImage(int width, int height, byte[] rgba)
		{
			if (width <= 0 || height <= 0) throw new ArgumentOutOfRangeException(nameof(width));
			if (rgba.Length != width * height * 4) throw new ArgumentException("The pixel data does not match the size.", nameof(rgba));
			Width = width;
			Height = height;
			Rgba = rgba;
		}

		public int Width { get; }
		public int Height { get; }
		public byte[] Rgba { get; }

		/// <summary>This image at another size: each new pixel is the average of the source pixels it covers.</summary>
		public PixelImage Scale(int width, int height)
		{
			if (width == Width && height == Height) return this;
			var result = new byte[width * height * 4];
			var sums = new double[4];
			for (var y = 0; y < height; y++)
			{
				var y0 = y * Height / (double)height;
				var y1 = Math.Max((y + 1) * Height / (double)height, y0 + 1e-9);
				for (var x = 0; x < width; x++)
				{
					var x0 = x * Width / (double)width;
					var x1 = Math.Max((x + 1) * Width / (double)width, x0 + 1e-9);
					Array.Clear(sums, 0, 4);
					var total = 0.0;
					for (var sy = (int)y0; sy < Math.Min(Height, (int)Math.Ceiling(y1)); sy++)
					{
						var wy = Math.Min(y1, sy + 1) - Math.Max(y0, sy);
						if (wy <= 0) continue;
						for (var sx = (int)x0; sx < Math.Min(Width, (int)Math.Ceiling(x1)); sx++)
						{
							var wx = Math.Min(x1, sx + 1) - Math.Max(x0, sx);
							if (wx <= 0) continue;
							var weight = wx * wy;
							var at = (sy * Width + sx) * 4;
							for (var c = 0; c < 4; c++) sums[c] += Rgba[at + c] * weight;
							total += weight;
						}
					}
					var to = (y * width + x) * 4;
					for (var c = 0; c < 4; c++) result[to + c] = (byte)Math.Clamp(Math.Round(sums[c] / total), 0, 255);
				}
			}
			return new PixelImage(width, height, result);
		}

		/// <summary>This image turned clockwise.</summary>
		public PixelImage Rotate(BitmapRotation rotation)
		{
			if (rotation == BitmapRotation.None) return this;
			var turnsSides = rotation != BitmapRotation.Clockwise180Degrees;
			var width = turnsSides ? Height : Width;
			var height = turnsSides ? Width : Height;
			var result = new byte[Rgba.Length];
			for (var y = 0; y < Height; y++)
			{
				for (var x = 0; x < Width; x++)
				{
					int nx, ny;
					switch (rotation)
					{
						case BitmapRotation.Clockwise90Degrees: nx = Height - 1 - y; ny = x; break;
						case BitmapRotation.Clockwise180Degrees: nx = Width - 1 - x; ny = Height - 1 - y; break;
						default: nx = y; ny = Width - 1 - x; break;
					}
					Buffer.BlockCopy(Rgba, (y * Width + x) * 4, result, (ny * width + nx) * 4, 4);
				}
			}
			return new PixelImage(width, height, result);
		}

		/// <summary>The pixels as BGRA (the platform's Bgra8 format).</summary>
		public byte[] ToBgra()
		{
			var result = new byte[Rgba.Length];
			for (var i = 0; i < Rgba.Length; i += 4)
			{
				result[i] = Rgba[i + 2];
				result[i + 1] = Rgba[i + 1];
				result[i + 2] = Rgba[i];
				result[i + 3] = Rgba[i + 3];
			}
			return result;
		}
	}
}
