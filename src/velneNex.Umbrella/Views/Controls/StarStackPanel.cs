/*
 * Lays children out in one line along Orientation, measuring in two passes: fixed and auto
 * children first, then star children split whatever length remains. The lengths found are stored
 * in _lengths by child index, and ArrangeOverride places each child at a running offset using
 * those lengths without measuring again. Changing a child's Size, the Orientation or
 * InterElementSpacing invalidates measure through OnLayoutPropertyChanged. Arrange therefore
 * depends on a measure having run over the same children.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// A stack panel whose children take the length given by their attached <c>Size</c> along
	/// the orientation: a fixed length, their own length (auto, the default), or a share of the
	/// length left (stars, like the rows of a grid).
	/// </summary>
	public class StarStackPanel : Panel
	{
		/// <summary>
		/// The attached Size defaults to GridLength.Auto. Setting it on a child reaches the parent
		/// panel through OnLayoutPropertyChanged.
		/// </summary>
		public static readonly DependencyProperty SizeProperty =
			DependencyProperty.RegisterAttached("Size", typeof(GridLength), typeof(StarStackPanel), new PropertyMetadata(GridLength.Auto, OnLayoutPropertyChanged));

		public static GridLength GetSize(DependencyObject element) => (GridLength)element.GetValue(SizeProperty);

		public static void SetSize(DependencyObject element, GridLength value) => element.SetValue(SizeProperty, value);

		public static readonly DependencyProperty OrientationProperty =
			DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StarStackPanel), new PropertyMetadata(Orientation.Vertical, OnLayoutPropertyChanged));

		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		public static readonly DependencyProperty InterElementSpacingProperty =
			DependencyProperty.Register("InterElementSpacing", typeof(double), typeof(StarStackPanel), new PropertyMetadata(0d, OnLayoutPropertyChanged));

		public double InterElementSpacing
		{
			get { return (double)GetValue(InterElementSpacingProperty); }
			set { SetValue(InterElementSpacingProperty, value); }
		}

		/// <summary>
		/// Holds each child's length along the orientation, by index. MeasureOverride writes it and
		/// ArrangeOverride reads it. It starts empty, so an arrange before any measure gives every
		/// child length zero.
		/// </summary>
		private double[] _lengths = new double[0];

		protected override Size MeasureOverride(Size availableSize)
		{
			var vertical = Orientation == Orientation.Vertical;
			var children = Children.ToArray();
			var available = vertical ? availableSize.Height : availableSize.Width;
			var across = vertical ? availableSize.Width : availableSize.Height;

			_lengths = new double[children.Length];
			// Spacing counts only between children: three children with spacing 4 start with used
			// at 8. With no children, Math.Max keeps this at 0 instead of going negative.
			var used = InterElementSpacing * Math.Max(0, children.Length - 1);
			var stars = 0d;
			var maxAcross = 0d;

			// Fixed and auto lengths first; stars share what is left.
			for (var i = 0; i < children.Length; i++)
			{
				var size = GetSize(children[i]);
				if (size.IsStar)
				{
					stars += size.Value;
					continue;
				}

				// An auto child is measured with infinite length so it reports its natural length.
				// A fixed child is limited to its value and takes that value whatever length it
				// asks for.
				var length = size.IsAbsolute ? size.Value : double.PositiveInfinity;
				children[i].Measure(vertical ? new Size(across, length) : new Size(length, across));
				_lengths[i] = size.IsAbsolute ? size.Value : Along(children[i].DesiredSize, vertical);
				used += _lengths[i];
				maxAcross = Math.Max(maxAcross, Across(children[i].DesiredSize, vertical));
			}

			// If the available length is infinite, stars have nothing to share and get 0.
			// Otherwise they share the remainder, which is never below zero.
			var left = double.IsInfinity(available) ? 0 : Math.Max(0, available - used);
			for (var i = 0; i < children.Length; i++)
			{
				var size = GetSize(children[i]);
				if (!size.IsStar)
				{
					continue;
				}

				// Example: 300 available, one fixed child of 100 and no spacing leaves 200.
				// Children of 1* and 2* then get 66.7 and 133.3. If every star value is 0, each
				// star child gets 0 rather than a division by zero.
				_lengths[i] = stars > 0 ? left * size.Value / stars : 0;
				children[i].Measure(vertical ? new Size(across, _lengths[i]) : new Size(_lengths[i], across));
				used += _lengths[i];
				maxAcross = Math.Max(maxAcross, Across(children[i].DesiredSize, vertical));
			}

			// The width of the widest child sets the size across the orientation. Along it, the
			// size is the sum of the lengths and the spacing, which fills the available length
			// whenever there is a star child.
			return vertical ? new Size(maxAcross, used) : new Size(used, maxAcross);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var vertical = Orientation == Orientation.Vertical;
			var children = Children.ToArray();
			var offset = 0d;

			for (var i = 0; i < children.Length; i++)
			{
				// Covers children added after the last measure, which have no stored length yet.
				var length = i < _lengths.Length ? _lengths[i] : 0;
				// Each child gets the full cross size of finalSize and its measured length along
				// the orientation. A finalSize different from the measured one does not
				// redistribute the stars.
				children[i].Arrange(vertical
					? new Rect(0, offset, finalSize.Width, length)
					: new Rect(offset, 0, length, finalSize.Height));
				offset += length + InterElementSpacing;
			}

			return finalSize;
		}

		private static double Along(Size size, bool vertical) => vertical ? size.Height : size.Width;

		private static double Across(Size size, bool vertical) => vertical ? size.Width : size.Height;

		private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// For Orientation and InterElementSpacing, d is the panel itself. For the attached
			// Size, d is a child and the panel is found as its Parent. A child whose Parent is not
			// a StarStackPanel triggers nothing.
			var panel = d as StarStackPanel ?? (d as FrameworkElement)?.Parent as StarStackPanel;
			panel?.InvalidateMeasure();
		}
	}
}
