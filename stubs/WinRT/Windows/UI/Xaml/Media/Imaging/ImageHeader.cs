// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Imaging
{
	/// <summary>Reads the pixel size from the header of PNG, JPEG, GIF and BMP data.</summary>
	internal static class ImageHeader
	{
		public static bool TryReadSize(byte[] b, out int width, out int height)
		{
			width = height = 0;
			if (b == null || b.Length < 10) return false;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return true;
			}
			if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
			{
				width = b[6] | (b[7] << 8);
				height = b[8] | (b[9] << 8);
				return true;
			}
			if (b.Length >= 26 && b[0] == 'B' && b[1] == 'M')
			{
				width = BitConverter.ToInt32(b, 18);
				height = Math.Abs(BitConverter.ToInt32(b, 22));
				return true;
			}
			if (b[0] == 0xFF && b[1] == 0xD8)
			{
				var i = 2;
				while (i + 9 < b.Length)
				{
					if (b[i] != 0xFF)
					{
						i++;
						continue;
					}
					var marker = b[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (b[i + 5] << 8) | b[i + 6];
						width = (b[i + 7] << 8) | b[i + 8];
						return true;
					}
					if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
					{
						i += 2;
						continue;
					}
					i += 2 + ((b[i + 2] << 8) | b[i + 3]);
				}
			}
			return false;
		}
	}
}
