// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A panel of rows and columns; a child's cell comes from the attached Row/Column properties.</summary>
	public class Grid : Panel
	{
		public Grid()
		{
		}

		public static DependencyProperty RowProperty { get; } = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), new PropertyMetadata(0, OnCellChanged));
		public static DependencyProperty ColumnProperty { get; } = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), new PropertyMetadata(0, OnCellChanged));
		public static DependencyProperty RowSpanProperty { get; } = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1, OnCellChanged));
		public static DependencyProperty ColumnSpanProperty { get; } = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1, OnCellChanged));

		public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();

		public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();
		public static void SetRow(FrameworkElement element, int value) => element.SetValue(RowProperty, value);
		public static void SetColumn(FrameworkElement element, int value) => element.SetValue(ColumnProperty, value);
		public static void SetRowSpan(FrameworkElement element, int value) => element.SetValue(RowSpanProperty, value);
		public static void SetColumnSpan(FrameworkElement element, int value) => element.SetValue(ColumnSpanProperty, value);

		protected override Size MeasureOverride(Size availableSize)
		{
			// Only each definition's Width or Height is read, so MinWidth, MaxWidth, MinHeight and
			// MaxHeight, which the Windows Runtime Grid applies, have no effect here.
			var columns = Split(ColumnDefinitions.Select(c => c.Width).ToList(), availableSize.Width);
			var rows = Split(RowDefinitions.Select(r => r.Height).ToList(), availableSize.Height);
			double width = 0, height = 0;
			foreach (var child in Children)
			{
				var cell = Cell(child, columns, rows);
				child.Measure(new Size(cell.Width, cell.Height));
				width = Math.Max(width, cell.X + child.DesiredSize.Width);
				height = Math.Max(height, cell.Y + child.DesiredSize.Height);
			}
			return new Size(width, height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var columns = Split(ColumnDefinitions.Select(c => c.Width).ToList(), finalSize.Width);
			var rows = Split(RowDefinitions.Select(r => r.Height).ToList(), finalSize.Height);
			for (var i = 0; i < ColumnDefinitions.Count; i++) ColumnDefinitions[i].ActualWidth = columns[i + 1] - columns[i];
			for (var i = 0; i < RowDefinitions.Count; i++) RowDefinitions[i].ActualHeight = rows[i + 1] - rows[i];
			foreach (var child in Children) child.Arrange(Cell(child, columns, rows));
			return finalSize;
		}

		private static Rect Cell(UIElement child, double[] columns, double[] rows)
		{
			int Clamp(int value, int count) => Math.Max(0, Math.Min(value, count - 1));
			var column = Clamp((int)child.GetValue(ColumnProperty), columns.Length - 1);
			var row = Clamp((int)child.GetValue(RowProperty), rows.Length - 1);
			var columnEnd = Math.Min(columns.Length - 1, column + Math.Max(1, (int)child.GetValue(ColumnSpanProperty)));
			var rowEnd = Math.Min(rows.Length - 1, row + Math.Max(1, (int)child.GetValue(RowSpanProperty)));
			return new Rect(columns[column], rows[row], Math.Max(0, columns[columnEnd] - columns[column]), Math.Max(0, rows[rowEnd] - rows[row]));
		}

		/// <summary>The start offsets of the tracks (plus the end): fixed sizes first, the rest shared by the stars; auto tracks take no room.</summary>
		private static double[] Split(IList<GridLength> lengths, double total)
		{
			if (lengths.Count == 0) return new[] { 0, double.IsInfinity(total) ? double.PositiveInfinity : total };
			var fixedSum = lengths.Where(l => l.IsAbsolute).Sum(l => l.Value);
			var stars = lengths.Where(l => l.IsStar).Sum(l => l.Value);
			// With infinite room, star tracks get zero size here; the Windows Runtime Grid instead
			// sizes them like Auto tracks, and sizes Auto tracks from the children's desired
			// sizes.
			var left = double.IsInfinity(total) ? 0 : Math.Max(0, total - fixedSum);
			var offsets = new double[lengths.Count + 1];
			for (var i = 0; i < lengths.Count; i++)
			{
				var l = lengths[i];
				var size = l.IsAbsolute ? l.Value : l.IsStar && stars > 0 ? left * l.Value / stars : 0;
				offsets[i + 1] = offsets[i] + size;
			}
			return offsets;
		}

		private static void OnCellChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is UIElement element) Window.ScheduleLayout(element);
		}
	}
}
