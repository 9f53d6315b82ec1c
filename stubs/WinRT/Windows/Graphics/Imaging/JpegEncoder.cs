// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;

namespace Windows.Graphics.Imaging
{
	/// <summary>Baseline JPEG encoding (YCbCr, no subsampling, the standard Huffman tables, quality 90).</summary>
	internal sealed class JpegEncoder
	{
		private static readonly int[] ZigZag =
		{
			0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21,
			28, 35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61,
			54, 47, 55, 62, 63,
		};

		private static readonly int[] LuminanceQuant =
		{
			16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
			18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99,
		};

		private static readonly int[] ChrominanceQuant =
		{
			17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
			99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99,
		};

		private static readonly byte[] DcLuminanceCounts = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
		private static readonly byte[] DcLuminanceValues = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
		private static readonly byte[] DcChrominanceCounts = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
		private static readonly byte[] DcChrominanceValues = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
		private static readonly byte[] AcLuminanceCounts = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
		private static readonly byte[] AcLuminanceValues =
		{
			0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07, 0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08,
			0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0, 0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
			0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59,
			0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
			0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6,
			0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
			0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa,
		};
		private static readonly byte[] AcChrominanceCounts = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
		private static readonly byte[] AcChrominanceValues =
		{
			0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71, 0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91,
			0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0, 0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
			0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58,
			0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
			0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4,
			0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
			0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa,
		};

		private readonly Stream _output;
		private int _bits;
		private int _bitCount;

		private JpegEncoder(Stream output)
		{
			_output = output;
		}

		public static byte[] Encode(PixelImage image, int quality = 90)
		{
			using (var output = new MemoryStream())
			{
				new JpegEncoder(output).Write(image, quality);
				return output.ToArray();
			}
		}

		private void Write(PixelImage image, int quality)
		{
			var scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
			var luminance = ScaleTable(LuminanceQuant, scale);
			var chrominance = ScaleTable(ChrominanceQuant, scale);
			var dcY = Codes(DcLuminanceCounts, DcLuminanceValues);
			var acY = Codes(AcLuminanceCounts, AcLuminanceValues);
			var dcC = Codes(DcChrominanceCounts, DcChrominanceValues);
			var acC = Codes(AcChrominanceCounts, AcChrominanceValues);

			WriteBytes(0xFF, 0xD8);
			// JFIF
			WriteSegment(0xE0, new byte[] { (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
			// quantization tables, in zigzag order
			var dqt = new byte[130];
			dqt[0] = 0;
			dqt[65] = 1;
			for (var i = 0; i < 64; i++)
			{
				dqt[1 + i] = (byte)luminance[ZigZag[i]];
				dqt[66 + i] = (byte)chrominance[ZigZag[i]];
			}
			WriteSegment(0xDB, dqt);
			// frame
			WriteSegment(0xC0, new byte[]
			{
				8, (byte)(image.Height >> 8), (byte)image.Height, (byte)(image.Width >> 8), (byte)image.Width, 3,
				1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1,
			});
			// Huffman tables
			WriteHuffmanSegment(0x00, DcLuminanceCounts, DcLuminanceValues);
			WriteHuffmanSegment(0x10, AcLuminanceCounts, AcLuminanceValues);
			WriteHuffmanSegment(0x01, DcChrominanceCounts, DcChrominanceValues);
			WriteHuffmanSegment(0x11, AcChrominanceCounts, AcChrominanceValues);
			// scan
			WriteSegment(0xDA, new byte[] { 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0 });

			var y = new double[64];
			var cb = new double[64];
			var cr = new double[64];
			int predY = 0, predCb = 0, predCr = 0;
			for (var by = 0; by < image.Height; by += 8)
			{
				for (var bx = 0; bx < image.Width; bx += 8)
				{
					for (var i = 0; i < 64; i++)
					{
						var px = Math.Min(bx + i % 8, image.Width - 1);
						var py = Math.Min(by + i / 8, image.Height - 1);
						var at = (py * image.Width + px) * 4;
						double r = image.Rgba[at], g = image.Rgba[at + 1], b = image.Rgba[at + 2];
						y[i] = 0.299 * r + 0.587 * g + 0.114 * b - 128;
						cb[i] = -0.168736 * r - 0.331264 * g + 0.5 * b;
						cr[i] = 0.5 * r - 0.418688 * g - 0.081312 * b;
					}
					predY = EncodeBlock(y, luminance, predY, dcY, acY);
					predCb = EncodeBlock(cb, chrominance, predCb, dcC, acC);
					predCr = EncodeBlock(cr, chrominance, predCr, dcC, acC);
				}
			}
			// pad the last byte with ones
			if (_bitCount > 0) WriteBits((1 << (8 - _bitCount)) - 1, 8 - _bitCount);
			WriteBytes(0xFF, 0xD9);
		}

		private int EncodeBlock(double[] samples, int[] quant, int pred, (int Code, int Length)[] dc, (int Code, int Length)[] ac)
		{
			// Separable forward DCT: along the rows, then down the columns.
			var rows = new double[64];
			for (var y = 0; y < 8; y++)
			{
				for (var u = 0; u < 8; u++)
				{
					double sum = 0;
					for (var x = 0; x < 8; x++) sum += Cosines[x, u] * samples[y * 8 + x];
					rows[y * 8 + u] = sum / 2;
				}
			}
			var coefficients = new int[64];
			for (var v = 0; v < 8; v++)
			{
				for (var u = 0; u < 8; u++)
				{
					double sum = 0;
					for (var y = 0; y < 8; y++) sum += Cosines[y, v] * rows[y * 8 + u];
					coefficients[v * 8 + u] = (int)Math.Round(sum / 2 / quant[v * 8 + u]);
				}
			}
			var diff = coefficients[0] - pred;
			var size = Magnitude(diff);
			WriteBits(dc[size].Code, dc[size].Length);
			if (size > 0) WriteBits(diff < 0 ? diff + (1 << size) - 1 : diff, size);
			var run = 0;
			for (var k = 1; k < 64; k++)
			{
				var value = coefficients[ZigZag[k]];
				if (value == 0)
				{
					run++;
					continue;
				}
				while (run > 15)
				{
					WriteBits(ac[0xF0].Code, ac[0xF0].Length);
					run -= 16;
				}
				size = Magnitude(value);
				var symbol = run << 4 | size;
				WriteBits(ac[symbol].Code, ac[symbol].Length);
				WriteBits(value < 0 ? value + (1 << size) - 1 : value, size);
				run = 0;
			}
			if (run > 0) WriteBits(ac[0].Code, ac[0].Length);
			return coefficients[0];
		}

		/// <summary>C(u)·cos((2x+1)uπ/16), with C(0) = 1/√2.</summary>
		private static readonly double[,] Cosines = BuildCosines();

		private static double[,] BuildCosines()
		{
			var table = new double[8, 8];
			for (var x = 0; x < 8; x++)
			{
				for (var u = 0; u < 8; u++) table[x, u] = (u == 0 ? Math.Sqrt(0.5) : 1.0) * Math.Cos((2 * x + 1) * u * Math.PI / 16);
			}
			return table;
		}

		private static int Magnitude(int value)
		{
			value = Math.Abs(value);
			var size = 0;
			while (value > 0)
			{
				size++;
				value >>= 1;
			}
			return size;
		}

		private static int[] ScaleTable(int[] table, int scale)
		{
			var result = new int[64];
			for (var i = 0; i < 64; i++) result[i] = Math.Clamp((table[i] * scale + 50) / 100, 1, 255);
			return result;
		}

		private static (int Code, int Length)[] Codes(byte[] counts, byte[] values)
		{
			var codes = new (int, int)[256];
			int code = 0, k = 0;
			for (var length = 1; length <= 16; length++)
			{
				for (var i = 0; i < counts[length - 1]; i++) codes[values[k++]] = (code++, length);
				code <<= 1;
			}
			return codes;
		}

		private void WriteHuffmanSegment(byte classAndId, byte[] counts, byte[] values)
		{
			var body = new byte[1 + 16 + values.Length];
			body[0] = classAndId;
			Array.Copy(counts, 0, body, 1, 16);
			Array.Copy(values, 0, body, 17, values.Length);
			WriteSegment(0xC4, body);
		}

		private void WriteSegment(byte marker, byte[] body)
		{
			WriteBytes(0xFF, marker, (byte)((body.Length + 2) >> 8), (byte)(body.Length + 2));
			_output.Write(body, 0, body.Length);
		}

		private void WriteBytes(params byte[] bytes) => _output.Write(bytes, 0, bytes.Length);

		private void WriteBits(int value, int count)
		{
			for (var i = count - 1; i >= 0; i--)
			{
				_bits = _bits << 1 | ((value >> i) & 1);
				_bitCount++;
				if (_bitCount == 8)
				{
					_output.WriteByte((byte)_bits);
					if (_bits == 0xFF) _output.WriteByte(0);
					_bits = 0;
					_bitCount = 0;
				}
			}
		}
	}
}
