// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;

namespace Windows.Graphics.Imaging
{
	/// <summary>What an image file's header says: format, pixel size and (JPEG) EXIF orientation.</summary>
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

		/// <summary>Reads the header from the stream's current position and puts the position back; null when the format is unknown.</summary>
		public static ImageHeader Read(Stream stream)
		{
			var start = stream.Position;
			try
			{
				var reader = new BinaryReader(stream);
				var head = reader.ReadBytes(26);
				if (head.Length >= 24 && head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
				{
					return new ImageHeader("image/png", BigEndian32(head, 16), BigEndian32(head, 20), 1);
				}
				if (head.Length >= 10 && head[0] == 'G' && head[1] == 'I' && head[2] == 'F')
				{
					return new ImageHeader("image/gif", (uint)(head[6] | head[7] << 8), (uint)(head[8] | head[9] << 8), 1);
				}
				if (head.Length >= 26 && head[0] == 'B' && head[1] == 'M')
				{
					return new ImageHeader("image/bmp", (uint)Math.Abs(BitConverter.ToInt32(head, 18)), (uint)Math.Abs(BitConverter.ToInt32(head, 22)), 1);
				}
				if (head.Length >= 4 && head[0] == 0xFF && head[1] == 0xD8)
				{
					stream.Position = start + 2;
					return ReadJpeg(stream);
				}
				return null;
			}
			catch (EndOfStreamException)
			{
				return null;
			}
			finally
			{
				stream.Position = start;
			}
		}

		private static ImageHeader ReadJpeg(Stream stream)
		{
			ushort orientation = 1;
			while (true)
			{
				var b = stream.ReadByte();
				if (b < 0) return null;
				if (b != 0xFF) continue;
				var marker = stream.ReadByte();
				while (marker == 0xFF) marker = stream.ReadByte();
				if (marker < 0 || marker == 0xD9 || marker == 0xDA) return null;
				if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) continue;
				var length = stream.ReadByte() << 8 | stream.ReadByte();
				if (length < 2) return null;
				var segment = new byte[length - 2];
				if (stream.Read(segment, 0, segment.Length) != segment.Length) return null;
				if (marker == 0xE1) orientation = ExifOrientationOf(segment) ?? orientation;
				var isFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
				if (isFrame && segment.Length >= 5)
				{
					var height = (uint)(segment[1] << 8 | segment[2]);
					var width = (uint)(segment[3] << 8 | segment[4]);
					return new ImageHeader("image/jpeg", width, height, orientation);
				}
			}
		}

		private static ushort? ExifOrientationOf(byte[] app1)
		{
			if (app1.Length < 14 || app1[0] != 'E' || app1[1] != 'x' || app1[2] != 'i' || app1[3] != 'f') return null;
			const int tiff = 6;
			var little = app1[tiff] == 'I';
			int U16(int at) => little ? app1[at] | app1[at + 1] << 8 : app1[at] << 8 | app1[at + 1];
			int U32(int at) => little
				? app1[at] | app1[at + 1] << 8 | app1[at + 2] << 16 | app1[at + 3] << 24
				: app1[at] << 24 | app1[at + 1] << 16 | app1[at + 2] << 8 | app1[at + 3];
			var ifd = tiff + U32(tiff + 4);
			if (ifd + 2 > app1.Length) return null;
			var count = U16(ifd);
			for (var i = 0; i < count; i++)
			{
				var entry = ifd + 2 + i * 12;
				if (entry + 12 > app1.Length) return null;
				if (U16(entry) == 0x0112) return (ushort)U16(entry + 8);
			}
			return null;
		}

		private static uint BigEndian32(byte[] bytes, int at)
			=> (uint)(bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]);
	}
}
