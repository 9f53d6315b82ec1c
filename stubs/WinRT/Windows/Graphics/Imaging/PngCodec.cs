// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// PNG decoding (gray, RGB, palette, with alpha, bit depths 1–16, interlaced or not) and encoding (8-bit RGBA),
	/// over the zlib streams of System.IO.Compression.
	/// </summary>
	internal static class PngCodec
	{
		private static readonly byte[] Signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

		public static bool IsPng(byte[] data)
		{
			if (data.Length < Signature.Length) return false;
			for (var i = 0; i < Signature.Length; i++) if (data[i] != Signature[i]) return false;
			return true;
		}

		public static PixelImage Decode(byte[] data)
		{
			if (!IsPng(data)) throw new NotSupportedException("Not a PNG image.");
			int width = 0, height = 0, depth = 0, colorType = 0, interlace = 0;
			byte[] palette = null, transparency = null;
			var compressed = new MemoryStream();
			var at = 8;
			while (at + 8 <= data.Length)
			{
				var length = (int)BigEndian(data, at);
				var type = Encoding.ASCII.GetString(data, at + 4, 4);
				var body = at + 8;
				if (body + length > data.Length) throw new InvalidDataException("The PNG image is cut short.");
				switch (type)
				{
					case "IHDR":
						width = (int)BigEndian(data, body);
						height = (int)BigEndian(data, body + 4);
						depth = data[body + 8];
						colorType = data[body + 9];
						interlace = data[body + 12];
						break;
					case "PLTE":
						palette = new byte[length];
						Array.Copy(data, body, palette, 0, length);
						break;
					case "tRNS":
						transparency = new byte[length];
						Array.Copy(data, body, transparency, 0, length);
						break;
					case "IDAT":
						compressed.Write(data, body, length);
						break;
				}
				if (type == "IEND") break;
				at = body + length + 4;
			}
			if (width <= 0 || height <= 0) throw new InvalidDataException("The PNG image has no header.");

			byte[] raw;
			compressed.Position = 0;
			using (var inflater = new ZLibStream(compressed, CompressionMode.Decompress))
			using (var output = new MemoryStream())
			{
				inflater.CopyTo(output);
				raw = output.ToArray();
			}

			var channels = colorType switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => throw new InvalidDataException("Unknown PNG color type " + colorType) };
			var bitsPerPixel = channels * depth;
			var rgba = new byte[width * height * 4];
			var offset = 0;
			if (interlace == 0)
			{
				Unfilter(raw, ref offset, width, height, bitsPerPixel, (x, y, row, rowStart) => Put(rgba, width, x, y, row, rowStart, x, colorType, depth, palette, transparency));
			}
			else
			{
				int[] startX = { 0, 4, 0, 2, 0, 1, 0 }, startY = { 0, 0, 4, 0, 2, 0, 1 }, stepX = { 8, 8, 4, 4, 2, 2, 1 }, stepY = { 8, 8, 8, 4, 4, 2, 2 };
				for (var pass = 0; pass < 7; pass++)
				{
					var passWidth = (width - startX[pass] + stepX[pass] - 1) / stepX[pass];
					var passHeight = (height - startY[pass] + stepY[pass] - 1) / stepY[pass];
					if (passWidth <= 0 || passHeight <= 0) continue;
					var p = pass;
					Unfilter(raw, ref offset, passWidth, passHeight, bitsPerPixel, (x, y, row, rowStart)
						=> Put(rgba, width, startX[p] + x * stepX[p], startY[p] + y * stepY[p], row, rowStart, x, colorType, depth, palette, transparency));
				}
			}
			return new PixelImage(width, height, rgba);
		}

		public static byte[] Encode(PixelImage image)
		{
			var stride = image.Width * 4;
			var raw = new byte[(stride + 1) * image.Height];
			for (var y = 0; y < image.Height; y++)
			{
				raw[y * (stride + 1)] = 0;
				Array.Copy(image.Rgba, y * stride, raw, y * (stride + 1) + 1, stride);
			}
			byte[] compressed;
			using (var output = new MemoryStream())
			{
				using (var deflater = new ZLibStream(output, CompressionLevel.Optimal, leaveOpen: true))
				{
					deflater.Write(raw, 0, raw.Length);
				}
				compressed = output.ToArray();
			}
			using (var png = new MemoryStream())
			{
				png.Write(Signature, 0, Signature.Length);
				var header = new byte[13];
				WriteBigEndian(header, 0, (uint)image.Width);
				WriteBigEndian(header, 4, (uint)image.Height);
				header[8] = 8;
				header[9] = 6;
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", compressed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		private delegate void RowVisitor(int x, int y, byte[] row, int rowStart);

		/// <summary>Undoes the row filters of one (sub-)image and hands each pixel to <paramref name="visit"/>.</summary>
		private static void Unfilter(byte[] raw, ref int offset, int width, int height, int bitsPerPixel, RowVisitor visit)
		{
			var stride = (width * bitsPerPixel + 7) / 8;
			var bpp = Math.Max(1, bitsPerPixel / 8);
			var previous = new byte[stride];
			var current = new byte[stride];
			for (var y = 0; y < height; y++)
			{
				if (offset + 1 + stride > raw.Length) throw new InvalidDataException("The PNG image data is cut short.");
				var filter = raw[offset];
				Array.Copy(raw, offset + 1, current, 0, stride);
				offset += 1 + stride;
				for (var i = 0; i < stride; i++)
				{
					int left = i >= bpp ? current[i - bpp] : 0, up = previous[i], upLeft = i >= bpp ? previous[i - bpp] : 0;
					switch (filter)
					{
						case 1: current[i] = (byte)(current[i] + left); break;
						case 2: current[i] = (byte)(current[i] + up); break;
						case 3: current[i] = (byte)(current[i] + (left + up) / 2); break;
						case 4: current[i] = (byte)(current[i] + Paeth(left, up, upLeft)); break;
					}
				}
				for (var x = 0; x < width; x++) visit(x, y, current, 0);
				var swap = previous;
				previous = current;
				current = swap;
			}
		}

		private static void Put(byte[] rgba, int width, int px, int py, byte[] row, int rowStart, int x, int colorType, int depth, byte[] palette, byte[] transparency)
		{
			int Sample(int index)
			{
				if (depth == 8) return row[rowStart + index];
				if (depth == 16) return row[rowStart + index * 2];
				var bit = index * depth;
				var value = (row[rowStart + bit / 8] >> (8 - depth - bit % 8)) & ((1 << depth) - 1);
				return colorType == 3 ? value : value * 255 / ((1 << depth) - 1);
			}
			int Raw16(int index) => depth == 16 ? row[rowStart + index * 2] << 8 | row[rowStart + index * 2 + 1] : -1;
			var to = (py * width + px) * 4;
			byte r, g, b, a = 255;
			switch (colorType)
			{
				case 0:
					r = g = b = (byte)Sample(x);
					if (transparency != null && transparency.Length >= 2 && (transparency[0] << 8 | transparency[1]) == (depth == 16 ? Raw16(x) : RawSample(row, rowStart, x, depth))) a = 0;
					break;
				case 2:
					r = (byte)Sample(x * 3);
					g = (byte)Sample(x * 3 + 1);
					b = (byte)Sample(x * 3 + 2);
					if (transparency != null && transparency.Length >= 6
						&& (transparency[0] << 8 | transparency[1]) == (depth == 16 ? Raw16(x * 3) : r)
						&& (transparency[2] << 8 | transparency[3]) == (depth == 16 ? Raw16(x * 3 + 1) : g)
						&& (transparency[4] << 8 | transparency[5]) == (depth == 16 ? Raw16(x * 3 + 2) : b)) a = 0;
					break;
				case 3:
					var index = Sample(x);
					if (palette == null || index * 3 + 2 >= palette.Length) throw new InvalidDataException("The PNG palette index is out of range.");
					r = palette[index * 3];
					g = palette[index * 3 + 1];
					b = palette[index * 3 + 2];
					if (transparency != null && index < transparency.Length) a = transparency[index];
					break;
				case 4:
					r = g = b = (byte)Sample(x * 2);
					a = (byte)Sample(x * 2 + 1);
					break;
				default:
					r = (byte)Sample(x * 4);
					g = (byte)Sample(x * 4 + 1);
					b = (byte)Sample(x * 4 + 2);
					a = (byte)Sample(x * 4 + 3);
					break;
			}
			rgba[to] = r;
			rgba[to + 1] = g;
			rgba[to + 2] = b;
			rgba[to + 3] = a;
		}

		private static int RawSample(byte[] row, int rowStart, int index, int depth)
		{
			if (depth == 8) return row[rowStart + index];
			var bit = index * depth;
			return (row[rowStart + bit / 8] >> (8 - depth - bit % 8)) & ((1 << depth) - 1);
		}

		private static int Paeth(int a, int b, int c)
		{
			var p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		private static uint BigEndian(byte[] data, int at)
			=> (uint)(data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]);

		private static void WriteBigEndian(byte[] data, int at, uint value)
		{
			data[at] = (byte)(value >> 24);
			data[at + 1] = (byte)(value >> 16);
			data[at + 2] = (byte)(value >> 8);
			data[at + 3] = (byte)value;
		}

		private static void WriteChunk(Stream stream, string type, byte[] body)
		{
			var head = new byte[8];
			WriteBigEndian(head, 0, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			stream.Write(head, 0, 8);
			stream.Write(body, 0, body.Length);
			var crc = Crc32(head, 4, 4, 0xFFFFFFFF);
			crc = Crc32(body, 0, body.Length, crc) ^ 0xFFFFFFFF;
			var tail = new byte[4];
			WriteBigEndian(tail, 0, crc);
			stream.Write(tail, 0, 4);
		}

		private static readonly uint[] CrcTable = BuildCrcTable();

		private static uint[] BuildCrcTable()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				var c = n;
				for (var k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		private static uint Crc32(byte[] data, int start, int length, uint crc)
		{
			for (var i = start; i < start + length; i++) crc = CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
