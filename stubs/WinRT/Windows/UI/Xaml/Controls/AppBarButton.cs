// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class AppBarButton : Button
	{
		public AppBarButton()
		{
		}

		public static DependencyProperty LabelProperty { get; } = DependencyProperty.Register("Label", typeof(string), typeof(AppBarButton), new PropertyMetadata(string.Empty));

		public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
	}
}
