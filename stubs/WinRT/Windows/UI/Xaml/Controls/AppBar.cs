// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public class AppBar : ContentControl
	{
		public AppBar()
		{
		}

		public static DependencyProperty IsOpenProperty { get; } = DependencyProperty.Register("IsOpen", typeof(bool), typeof(AppBar), new PropertyMetadata(false, OnIsOpenChanged));

		public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

		public event EventHandler<object> Opened;

		public event EventHandler<object> Closed;

		private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var bar = (AppBar)d;
			if ((bool)e.NewValue) bar.Opened?.Invoke(bar, null);
			else bar.Closed?.Invoke(bar, null);
		}
	}
}
