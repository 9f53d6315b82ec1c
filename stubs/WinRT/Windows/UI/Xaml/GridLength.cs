// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public struct GridLength
	{
		public GridLength(double pixels)
			: this(pixels, GridUnitType.Pixel)
		{
		}

		public GridLength(double value, GridUnitType type)
		{
			Value = value;
			GridUnitType = type;
		}

		public static GridLength Auto => new GridLength(1, GridUnitType.Auto);

		public double Value { get; }

		public GridUnitType GridUnitType { get; }

		public bool IsAbsolute => GridUnitType == GridUnitType.Pixel;

		public bool IsStar => GridUnitType == GridUnitType.Star;
	}
}
