// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	public class Button : ButtonBase
	{
		public Button()
		{
		}

		public static DependencyProperty FlyoutProperty { get; } = DependencyProperty.Register("Flyout", typeof(FlyoutBase), typeof(Button), new PropertyMetadata(null));

		public FlyoutBase Flyout { get => (FlyoutBase)GetValue(FlyoutProperty); set => SetValue(FlyoutProperty, value); }

		internal override void OnClick()
		{
			base.OnClick();
			Flyout?.ShowAt(this);
		}
	}
}
