// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public struct CornerRadius
	{
		public CornerRadius(double uniformRadius)
		{
			TopLeft = TopRight = BottomRight = BottomLeft = uniformRadius;
		}

		public CornerRadius(double topLeft, double topRight, double bottomRight, double bottomLeft)
		{
			TopLeft = topLeft;
			TopRight = topRight;
			BottomRight = bottomRight;
			BottomLeft = bottomLeft;
		}

		public double TopLeft { get; set; }

		public double TopRight { get; set; }

		public double BottomRight { get; set; }

		public double BottomLeft { get; set; }
	}
}
