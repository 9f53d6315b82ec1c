// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Baseline, extended sequential and progressive JPEG decoding (Huffman, 8-bit, gray or YCbCr with any sampling,
	/// restart intervals) into RGBA pixels. Lossless and arithmetic-coded JPEG are not decoded (NotSupportedException).
	/// </summary>
	internal sealed class JpegDecoder
	{
		private static readonly int[] ZigZag =
		{
			0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21,
			28, 35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61,
			54, 47, 55, 62, 63,
		};

		private readonly byte[] _data;
		private readonly int[][] _quant = new int[4][];
		private readonly Huffman[] _dc = new Huffman[4];
		private readonly Huffman[] _ac = new Huffman[4];
		private Component[] _components;
		private int _width;
		private int _height;
		private int _maxH = 1;
		private int _maxV = 1;
		private int _mcusX;
		private int _mcusY;
		private int _restartInterval;
		private bool _adobeTransformNone;
		private bool _progressive;
		private int _eobRun;

		// bit reader
		private int _at;
		private int _bits;
		private int _bitCount;

		private JpegDecoder(byte[] data)
		{
			_data = data;
		}

		public static bool IsJpeg(byte[] data) => data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8;

		public static PixelImage Decode(byte[] data) => new JpegDecoder(data).Run();

		private sealed class Component
		{
			public int Id;
			public int H;
			public int V;
			public int Tq;
			public int Td;
			public int Ta;
			public int Pred;
			public int BlocksX;
			public int BlocksY;
			public byte[] Plane;
			public int Stride;
			public int[] Coefficients;
		}

		private sealed class Huffman
		{
			public readonly int[] MaxCode = new int[18];
			public readonly int[] ValPtr = new int[17];
			public readonly int[] MinCode = new int[17];
			public byte[] Values;

			public Huffman(byte[] counts, byte[] values)
			{
				Values = values;
				int code = 0, k = 0;
				for (var length = 1; length <= 16; length++)
				{
					ValPtr[length] = k;
					MinCode[length] = code;
					code += counts[length - 1];
					k += counts[length - 1];
					MaxCode[length] = counts[length - 1] == 0 ? -1 : code - 1;
					code <<= 1;
				}
				MaxCode[17] = int.MaxValue;
			}
		}

		private PixelImage Run()
		{
			var at = 2;
			while (at < _data.Length)
			{
				if (_data[at] != 0xFF) { at++; continue; }
				var marker = _data[at + 1];
				at += 2;
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0xFF) { if (marker == 0xFF) at--; continue; }
				if (marker == 0xD9) break;
				var length = _data[at] << 8 | _data[at + 1];
				var body = at + 2;
				var end = at + length;
				switch (marker)
				{
					case 0xDB: ReadQuantization(body, end); break;
					case 0xC4: ReadHuffman(body, end); break;
					case 0xDD: _restartInterval = _data[body] << 8 | _data[body + 1]; break;
					case 0xC0:
					case 0xC1: ReadFrame(body); break;
					case 0xC2:
						_progressive = true;
						ReadFrame(body);
						break;
					case 0xC3:
					case 0xC5: case 0xC6: case 0xC7: case 0xC9: case 0xCA: case 0xCB: case 0xCD: case 0xCE: case 0xCF:
						throw new NotSupportedException("The stand-in decodes Huffman-coded baseline, sequential and progressive JPEG only, not lossless or arithmetic-coded JPEG.");
					case 0xEE:
						if (length >= 12 && _data[body] == 'A' && _data[body + 1] == 'd' && _data[body + 2] == 'o' && _data[body + 3] == 'b' && _data[body + 4] == 'e')
						{
							_adobeTransformNone = _data[body + 11] == 0;
						}
						break;
					case 0xDA:
						at = ReadScan(body, end);
						continue;
				}
				at = end;
			}
			if (_components == null) throw new InvalidDataException("The JPEG image has no frame.");
			if (_progressive) FinishProgressive();
			return ToImage();
		}

		private void ReadQuantization(int at, int end)
		{
			while (at < end)
			{
				var precision = _data[at] >> 4;
				var id = _data[at] & 15;
				at++;
				var table = new int[64];
				for (var i = 0; i < 64; i++)
				{
					table[ZigZag[i]] = precision == 0 ? _data[at + i] : _data[at + i * 2] << 8 | _data[at + i * 2 + 1];
				}
				at += precision == 0 ? 64 : 128;
				_quant[id] = table;
			}
		}

		private void ReadHuffman(int at, int end)
		{
			while (at < end)
			{
				var tableClass = _data[at] >> 4;
				var id = _data[at] & 15;
				var counts = new byte[16];
				Array.Copy(_data, at + 1, counts, 0, 16);
				var total = 0;
				foreach (var count in counts) total += count;
				var values = new byte[total];
				Array.Copy(_data, at + 17, values, 0, total);
				at += 17 + total;
				var table = new Huffman(counts, values);
				if (tableClass == 0) _dc[id] = table;
				else _ac[id] = table;
			}
		}

		private void ReadFrame(int at)
		{
			if (_data[at] != 8) throw new NotSupportedException("The stand-in decodes 8-bit JPEG only.");
			_height = _data[at + 1] << 8 | _data[at + 2];
			_width = _data[at + 3] << 8 | _data[at + 4];
			var count = _data[at + 5];
			if (_width == 0 || _height == 0) throw new NotSupportedException("JPEG images with a height given later (DNL) are not decoded.");
			_components = new Component[count];
			for (var i = 0; i < count; i++)
			{
				var c = at + 6 + i * 3;
				_components[i] = new Component { Id = _data[c], H = _data[c + 1] >> 4, V = _data[c + 1] & 15, Tq = _data[c + 2] };
				_maxH = Math.Max(_maxH, _components[i].H);
				_maxV = Math.Max(_maxV, _components[i].V);
			}
			_mcusX = (_width + 8 * _maxH - 1) / (8 * _maxH);
			_mcusY = (_height + 8 * _maxV - 1) / (8 * _maxV);
			foreach (var component in _components)
			{
				component.BlocksX = _mcusX * component.H;
				component.BlocksY = _mcusY * component.V;
				component.Stride = component.BlocksX * 8;
				component.Plane = new byte[component.Stride * component.BlocksY * 8];
				if (_progressive) component.Coefficients = new int[component.BlocksX * component.BlocksY * 64];
			}
		}

		private int ReadScan(int at, int end)
		{
			var count = _data[at];
			var scan = new Component[count];
			for (var i = 0; i < count; i++)
			{
				var id = _data[at + 1 + i * 2];
				var tables = _data[at + 2 + i * 2];
				scan[i] = Array.Find(_components, c => c.Id == id) ?? throw new InvalidDataException("The JPEG scan names an unknown component.");
				scan[i].Td = tables >> 4;
				scan[i].Ta = tables & 15;
				scan[i].Pred = 0;
			}
			var spectralStart = _data[at + 1 + count * 2];
			var spectralEnd = _data[at + 2 + count * 2];
			var approximationHigh = _data[at + 3 + count * 2] >> 4;
			var approximationLow = _data[at + 3 + count * 2] & 15;
			_at = end;
			_bits = 0;
			_bitCount = 0;
			_eobRun = 0;
			Action<Component, int[], byte[], int, int> decode;
			if (!_progressive) decode = DecodeBlock;
			else if (spectralStart == 0 && approximationHigh == 0) decode = (c, b, s, x, y) => DecodeDcFirst(c, x, y, approximationLow);
			else if (spectralStart == 0) decode = (c, b, s, x, y) => DecodeDcRefine(c, x, y, approximationLow);
			else if (approximationHigh == 0) decode = (c, b, s, x, y) => DecodeAcFirst(c, x, y, spectralStart, spectralEnd, approximationLow);
			else decode = (c, b, s, x, y) => DecodeAcRefine(c, x, y, spectralStart, spectralEnd, approximationLow);

			var block = new int[64];
			var samples = new byte[64];
			var restartsLeft = _restartInterval;
			if (count == 1)
			{
				// A scan of one component covers its blocks in raster order, without MCU padding beyond the image.
				var c = scan[0];
				var blocksX = (int)Math.Ceiling(Math.Ceiling(_width * c.H / (double)_maxH) / 8);
				var blocksY = (int)Math.Ceiling(Math.Ceiling(_height * c.V / (double)_maxV) / 8);
				for (var by = 0; by < blocksY; by++)
				{
					for (var bx = 0; bx < blocksX; bx++)
					{
						Restart(ref restartsLeft, scan);
						decode(c, block, samples, bx, by);
					}
				}
			}
			else
			{
				for (var my = 0; my < _mcusY; my++)
				{
					for (var mx = 0; mx < _mcusX; mx++)
					{
						Restart(ref restartsLeft, scan);
						foreach (var c in scan)
						{
							for (var v = 0; v < c.V; v++)
							{
								for (var h = 0; h < c.H; h++) decode(c, block, samples, mx * c.H + h, my * c.V + v);
							}
						}
					}
				}
			}
			// The scan ends at the next marker other than a restart marker.
			var next = _at;
			while (next + 1 < _data.Length && !(_data[next] == 0xFF && _data[next + 1] != 0 && (_data[next + 1] < 0xD0 || _data[next + 1] > 0xD7))) next++;
			return next;
		}

		private void Restart(ref int restartsLeft, Component[] scan)
		{
			if (_restartInterval == 0) return;
			if (restartsLeft == 0)
			{
				// Skip to the restart marker and start the entropy decoding afresh.
				_bits = 0;
				_bitCount = 0;
				while (_at + 1 < _data.Length && !(_data[_at] == 0xFF && _data[_at + 1] >= 0xD0 && _data[_at + 1] <= 0xD7)) _at++;
				_at += 2;
				foreach (var c in scan) c.Pred = 0;
				_eobRun = 0;
				restartsLeft = _restartInterval;
			}
			restartsLeft--;
		}

		private void DecodeBlock(Component c, int[] block, byte[] samples, int bx, int by)
		{
			Array.Clear(block, 0, 64);
			var dc = _dc[c.Td] ?? throw new InvalidDataException("Missing JPEG DC table.");
			var ac = _ac[c.Ta] ?? throw new InvalidDataException("Missing JPEG AC table.");
			var quant = _quant[c.Tq] ?? throw new InvalidDataException("Missing JPEG quantization table.");
			var t = DecodeSymbol(dc);
			var diff = t == 0 ? 0 : Extend(ReadBits(t), t);
			c.Pred += diff;
			block[0] = c.Pred * quant[0];
			for (var k = 1; k < 64;)
			{
				var rs = DecodeSymbol(ac);
				var r = rs >> 4;
				var s = rs & 15;
				if (s == 0)
				{
					if (r != 15) break;
					k += 16;
					continue;
				}
				k += r;
				if (k > 63) break;
				block[ZigZag[k]] = Extend(ReadBits(s), s) * quant[ZigZag[k]];
				k++;
			}
			InverseDct(block, samples);
			if (bx >= c.BlocksX || by >= c.BlocksY) return;
			for (var y = 0; y < 8; y++) Array.Copy(samples, y * 8, c.Plane, (by * 8 + y) * c.Stride + bx * 8, 8);
		}

		// ---- progressive scans: coefficients gathered over the scans, then transformed ----

		private int CoefficientIndex(Component c, int bx, int by) => (by * c.BlocksX + bx) * 64;

		private void DecodeDcFirst(Component c, int bx, int by, int low)
		{
			var dc = _dc[c.Td] ?? throw new InvalidDataException("Missing JPEG DC table.");
			var t = DecodeSymbol(dc);
			c.Pred += t == 0 ? 0 : Extend(ReadBits(t), t);
			if (bx < c.BlocksX && by < c.BlocksY) c.Coefficients[CoefficientIndex(c, bx, by)] = c.Pred * (1 << low);
		}

		private void DecodeDcRefine(Component c, int bx, int by, int low)
		{
			if (ReadBit() != 0 && bx < c.BlocksX && by < c.BlocksY) c.Coefficients[CoefficientIndex(c, bx, by)] |= 1 << low;
		}

		private void DecodeAcFirst(Component c, int bx, int by, int start, int end, int low)
		{
			if (_eobRun > 0)
			{
				_eobRun--;
				return;
			}
			var ac = _ac[c.Ta] ?? throw new InvalidDataException("Missing JPEG AC table.");
			var at = CoefficientIndex(c, bx, by);
			for (var k = start; k <= end;)
			{
				var rs = DecodeSymbol(ac);
				var r = rs >> 4;
				var s = rs & 15;
				if (s == 0)
				{
					if (r < 15)
					{
						_eobRun = (1 << r) - 1;
						if (r > 0) _eobRun += ReadBits(r);
						break;
					}
					k += 16;
					continue;
				}
				k += r;
				if (k > 63) break;
				c.Coefficients[at + ZigZag[k]] = Extend(ReadBits(s), s) * (1 << low);
				k++;
			}
		}

		private void DecodeAcRefine(Component c, int bx, int by, int start, int end, int low)
		{
			var plus = 1 << low;
			var minus = -1 << low;
			var at = CoefficientIndex(c, bx, by);
			var coefficients = c.Coefficients;
			var k = start;
			if (_eobRun == 0)
			{
				var ac = _ac[c.Ta] ?? throw new InvalidDataException("Missing JPEG AC table.");
				for (; k <= end; k++)
				{
					var rs = DecodeSymbol(ac);
					var r = rs >> 4;
					var s = rs & 15;
					var value = 0;
					if (s != 0)
					{
						value = ReadBit() != 0 ? plus : minus;
					}
					else if (r != 15)
					{
						_eobRun = 1 << r;
						if (r > 0) _eobRun += ReadBits(r);
						break;
					}
					while (k <= end)
					{
						var z = at + ZigZag[k];
						if (coefficients[z] != 0)
						{
							if (ReadBit() != 0 && (coefficients[z] & plus) == 0) coefficients[z] += coefficients[z] >= 0 ? plus : minus;
						}
						else
						{
							if (r == 0) break;
							r--;
						}
						k++;
					}
					if (value != 0 && k <= end) coefficients[at + ZigZag[k]] = value;
				}
			}
			if (_eobRun > 0)
			{
				for (; k <= end; k++)
				{
					var z = at + ZigZag[k];
					if (coefficients[z] != 0 && ReadBit() != 0 && (coefficients[z] & plus) == 0)
					{
						coefficients[z] += coefficients[z] >= 0 ? plus : minus;
					}
				}
				_eobRun--;
			}
		}

		private void FinishProgressive()
		{
			var block = new int[64];
			var samples = new byte[64];
			foreach (var c in _components)
			{
				var quant = _quant[c.Tq] ?? throw new InvalidDataException("Missing JPEG quantization table.");
				for (var by = 0; by < c.BlocksY; by++)
				{
					for (var bx = 0; bx < c.BlocksX; bx++)
					{
						var at = CoefficientIndex(c, bx, by);
						for (var i = 0; i < 64; i++) block[i] = c.Coefficients[at + i] * quant[i];
						InverseDct(block, samples);
						for (var y = 0; y < 8; y++) Array.Copy(samples, y * 8, c.Plane, (by * 8 + y) * c.Stride + bx * 8, 8);
					}
				}
			}
		}

		private int DecodeSymbol(Huffman table)
		{
			var code = 0;
			for (var length = 1; length <= 16; length++)
			{
				code = code << 1 | ReadBit();
				if (table.MaxCode[length] >= code && table.MaxCode[length] != -1)
				{
					return table.Values[table.ValPtr[length] + code - table.MinCode[length]];
				}
			}
			throw new InvalidDataException("Corrupt JPEG data: bad Huffman code.");
		}

		private int ReadBits(int count)
		{
			var value = 0;
			for (var i = 0; i < count; i++) value = value << 1 | ReadBit();
			return value;
		}

		private int ReadBit()
		{
			if (_bitCount == 0)
			{
				if (_at >= _data.Length)
				{
					_bits = 0;
				}
				else
				{
					_bits = _data[_at];
					if (_bits == 0xFF)
					{
						var next = _at + 1 < _data.Length ? _data[_at + 1] : 0;
						if (next == 0) _at += 2;
						else _bits = 0; // a marker: feed zeros without passing it
					}
					else
					{
						_at++;
					}
				}
				_bitCount = 8;
			}
			_bitCount--;
			return (_bits >> _bitCount) & 1;
		}

		private static int Extend(int value, int bits) => value < 1 << (bits - 1) ? value - (1 << bits) + 1 : value;

		private static readonly double[,] Cosines = BuildCosines();

		private static double[,] BuildCosines()
		{
			var table = new double[8, 8];
			for (var x = 0; x < 8; x++)
			{
				for (var u = 0; u < 8; u++)
				{
					table[x, u] = (u == 0 ? Math.Sqrt(0.5) : 1.0) * Math.Cos((2 * x + 1) * u * Math.PI / 16);
				}
			}
			return table;
		}

		private static void InverseDct(int[] block, byte[] samples)
		{
			var rows = new double[64];
			for (var y = 0; y < 8; y++)
			{
				for (var u = 0; u < 8; u++)
				{
					double sum = 0;
					for (var v = 0; v < 8; v++) sum += Cosines[y, v] * block[v * 8 + u];
					rows[y * 8 + u] = sum / 2;
				}
			}
			for (var y = 0; y < 8; y++)
			{
				for (var x = 0; x < 8; x++)
				{
					double sum = 0;
					for (var u = 0; u < 8; u++) sum += Cosines[x, u] * rows[y * 8 + u];
					samples[y * 8 + x] = (byte)Math.Clamp((int)Math.Round(sum / 2 + 128), 0, 255);
				}
			}
		}

		private PixelImage ToImage()
		{
			var rgba = new byte[_width * _height * 4];
			byte Sample(Component c, int x, int y)
				=> c.Plane[(y * c.V / _maxV) * c.Stride + (x * c.H / _maxH)];
			for (var y = 0; y < _height; y++)
			{
				for (var x = 0; x < _width; x++)
				{
					var to = (y * _width + x) * 4;
					if (_components.Length == 1)
					{
						rgba[to] = rgba[to + 1] = rgba[to + 2] = Sample(_components[0], x, y);
					}
					else if (_components.Length == 3)
					{
						double y0 = Sample(_components[0], x, y), cb = Sample(_components[1], x, y), cr = Sample(_components[2], x, y);
						if (_adobeTransformNone)
						{
							rgba[to] = (byte)y0;
							rgba[to + 1] = (byte)cb;
							rgba[to + 2] = (byte)cr;
						}
						else
						{
							rgba[to] = Clamp(y0 + 1.402 * (cr - 128));
							rgba[to + 1] = Clamp(y0 - 0.344136 * (cb - 128) - 0.714136 * (cr - 128));
							rgba[to + 2] = Clamp(y0 + 1.772 * (cb - 128));
						}
					}
					else
					{
						throw new NotSupportedException("The stand-in decodes gray and YCbCr JPEG only, not " + _components.Length + "-component JPEG.");
					}
					rgba[to + 3] = 255;
				}
			}
			return new PixelImage(_width, _height, rgba);
		}

		private static byte Clamp(double value) => (byte)Math.Clamp((int)Math.Round(value), 0, 255);
	}
}
