// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class PasswordBox : Control
	{
		public PasswordBox()
		{
		}

		public static DependencyProperty PasswordProperty { get; } = DependencyProperty.Register("Password", typeof(string), typeof(PasswordBox), new PropertyMetadata(string.Empty, OnPasswordChanged));
		public static DependencyProperty PlaceholderTextProperty { get; } = DependencyProperty.Register("PlaceholderText", typeof(string), typeof(PasswordBox), new PropertyMetadata(string.Empty));
		public static DependencyProperty IsPasswordRevealButtonEnabledProperty { get; } = DependencyProperty.Register("IsPasswordRevealButtonEnabled", typeof(bool), typeof(PasswordBox), new PropertyMetadata(false));
		public static DependencyProperty MaxLengthProperty { get; } = DependencyProperty.Register("MaxLength", typeof(int), typeof(PasswordBox), new PropertyMetadata(0));

		public string Password { get => (string)GetValue(PasswordProperty); set => SetValue(PasswordProperty, value ?? string.Empty); }
		public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
		public bool IsPasswordRevealButtonEnabled { get => (bool)GetValue(IsPasswordRevealButtonEnabledProperty); set => SetValue(IsPasswordRevealButtonEnabledProperty, value); }
		public int MaxLength { get => (int)GetValue(MaxLengthProperty); set => SetValue(MaxLengthProperty, value); }

		public event RoutedEventHandler PasswordChanged;

		private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var box = (PasswordBox)d;
			box.PasswordChanged?.Invoke(box, new RoutedEventArgs { OriginalSource = box });
		}
	}
}
