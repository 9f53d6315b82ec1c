// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public class SelectorItem : ContentControl
	{
		internal SelectorItem()
		{
		}

		public static DependencyProperty IsSelectedProperty { get; } = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectorItem), new PropertyMetadata(false));

		public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
	}
}
