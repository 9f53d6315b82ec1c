using System;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	public class MeasureHelper
	{
		/// <summary>
		/// Get the total length of several elements with an axis (specifying an element length 
		/// projected on the horizontal axis and an interval with horizontal spaces)
		/// </summary>
		/// <param name="itemCount">The number of elements.</param>
		/// <param name="itemLength">The element length (projected on an horizontal axis).</param>
		/// <param name="interElementSpace">The length between elements.</param>
		public static double GetTotalLength(int itemCount, double itemLength, double interElementSpace)
		{
			if (itemCount <= 0)
			{
				return 0;
			}

			// Spaces fall only between items: 3 items of 100 with 10 spacing give 110*3-10 = 320.
			return (itemLength + interElementSpace) * itemCount - interElementSpace;
		}

		/// <summary>
		/// Gets the length (projected on an horizontal axis) of each item lets explicit.
		/// </summary>
		/// <param name="itemCount">The number of elements.</param>
		/// <param name="interElementSpace">The length (projected on an horizontal axis) of space between each element.</param>
		/// <param name="totalLength">The total length occuped by all elements and spaces between them.</param>
		public static double GetItemLength(int itemCount, double interElementSpace, double totalLength)
		{
			if (itemCount <= 0)
			{
				return double.PositiveInfinity;
			}

			// Inverse of GetTotalLength: 320 over 3 items with 10 spacing gives 330/3-10 = 100.
			return (totalLength + interElementSpace)/itemCount - interElementSpace;
		}

		/// <summary>
		/// From an axis, two length parameters give the possibility to know how many items we can add in this axis 
		/// (<paramref name="axisLength"/> means axis' length and <paramref name="itemLength"/> item's length + length (projected on an horizontal axis) of space between this item and next.
		/// </summary>
		public static int GetItemsPerLine(double axisLength, double itemLength, double interElementSpace)
		{
			// Each item takes its own length plus one space; the space after the last item is
			// counted so that full cycles fit.
			itemLength += interElementSpace; // handle the fact the we might close a cycle (add the item space somewhere)
			var exactItemsPerLine = (int)Math.Floor(axisLength / itemLength);

			// Example: axis 329, item 100, space 10 gives 110 per item and floor 2; 3*110 = 330
			// lies within 1 of 329, so 3 per line.
			if (Math.Abs(axisLength - ((exactItemsPerLine + 1) * itemLength)) < 1) // Should be axis / (item + margin), but we want to allow a 1px threshold to increase item/line
			{
				exactItemsPerLine++;
			}

			return exactItemsPerLine;
		}

		public static int GetItemIndex(double itemLength, double interElementSpace, double position)
		{
			// Positions below 1, including NaN, map to index 0.
			if (!(position >= 1))
			{
				return 0;
			}

			return (int)Math.Floor(position / (itemLength + interElementSpace));
		}

	}
}
