// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
	[ContentProperty(Name = "Content")]
	public sealed class Flyout : FlyoutBase
	{
		public Flyout()
		{
		}

		public static DependencyProperty ContentProperty { get; } = DependencyProperty.Register("Content", typeof(UIElement), typeof(Flyout), new PropertyMetadata(null));
		public static DependencyProperty FlyoutPresenterStyleProperty { get; } = DependencyProperty.Register("FlyoutPresenterStyle", typeof(Style), typeof(Flyout), new PropertyMetadata(null));

		public UIElement Content { get => (UIElement)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
		public Style FlyoutPresenterStyle { get => (Style)GetValue(FlyoutPresenterStyleProperty); set => SetValue(FlyoutPresenterStyleProperty, value); }

		/// <summary>
		/// This stub presents the content in a plain ContentControl; the Windows Runtime Flyout
		/// uses a FlyoutPresenter.
		/// </summary>
		protected override Control CreatePresenter() => new ContentControl { Content = Content, Style = FlyoutPresenterStyle };
	}
}
