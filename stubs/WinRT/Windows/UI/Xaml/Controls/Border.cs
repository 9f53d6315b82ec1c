// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Draws a border and background around one child.</summary>
	[ContentProperty(Name = "Child")]
	public sealed class Border : FrameworkElement
	{
		public Border()
		{
		}

		public static DependencyProperty ChildProperty { get; } = DependencyProperty.Register("Child", typeof(UIElement), typeof(Border), new PropertyMetadata(null, OnChildChanged));
		public static DependencyProperty BackgroundProperty { get; } = DependencyProperty.Register("Background", typeof(Brush), typeof(Border), new PropertyMetadata(null));
		public static DependencyProperty BorderBrushProperty { get; } = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(Border), new PropertyMetadata(null));
		public static DependencyProperty BorderThicknessProperty { get; } = DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(Border), new PropertyMetadata(new Thickness()));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(Border), new PropertyMetadata(new Thickness()));
		public static DependencyProperty CornerRadiusProperty { get; } = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Border), new PropertyMetadata(new CornerRadius()));

		public UIElement Child { get => (UIElement)GetValue(ChildProperty); set => SetValue(ChildProperty, value); }
		public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
		public Brush BorderBrush { get => (Brush)GetValue(BorderBrushProperty); set => SetValue(BorderBrushProperty, value); }
		public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
		public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if (Child != null) yield return Child;
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			var extraWidth = BorderThickness.Left + BorderThickness.Right + Padding.Left + Padding.Right;
			var extraHeight = BorderThickness.Top + BorderThickness.Bottom + Padding.Top + Padding.Bottom;
			var child = Child;
			if (child == null) return new Size(extraWidth, extraHeight);
			child.Measure(new Size(Math.Max(0, availableSize.Width - extraWidth), Math.Max(0, availableSize.Height - extraHeight)));
			return new Size(child.DesiredSize.Width + extraWidth, child.DesiredSize.Height + extraHeight);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var left = BorderThickness.Left + Padding.Left;
			var top = BorderThickness.Top + Padding.Top;
			var width = Math.Max(0, finalSize.Width - left - BorderThickness.Right - Padding.Right);
			var height = Math.Max(0, finalSize.Height - top - BorderThickness.Bottom - Padding.Bottom);
			Child?.Arrange(new Rect(left, top, width, height));
			return finalSize;
		}

		private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var border = (Border)d;
			border.DetachChild(e.OldValue as UIElement);
			border.AttachChild(e.NewValue as UIElement);
		}
	}
}
