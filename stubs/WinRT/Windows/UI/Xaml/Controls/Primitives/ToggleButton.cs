// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	/// <summary>A button that switches IsChecked on each click and raises Checked/Unchecked.</summary>
	public class ToggleButton : ButtonBase
	{
		public ToggleButton()
		{
		}

		public static DependencyProperty IsCheckedProperty { get; } = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false, OnIsCheckedChanged));
		public static DependencyProperty IsThreeStateProperty { get; } = DependencyProperty.Register("IsThreeState", typeof(bool), typeof(ToggleButton), new PropertyMetadata(false));

		public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
		public bool IsThreeState { get => (bool)GetValue(IsThreeStateProperty); set => SetValue(IsThreeStateProperty, value); }

		public event RoutedEventHandler Checked;

		public event RoutedEventHandler Unchecked;

		public event RoutedEventHandler Indeterminate;

		protected virtual void OnToggle()
		{
			if (IsChecked == true) IsChecked = IsThreeState ? (bool?)null : false;
			else IsChecked = IsChecked.HasValue;
		}

		internal override void OnClick()
		{
			OnToggle();
			base.OnClick();
		}

		private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var button = (ToggleButton)d;
			var args = new RoutedEventArgs { OriginalSource = button };
			var value = (bool?)e.NewValue;
			if (value == true) button.Checked?.Invoke(button, args);
			else if (value == false) button.Unchecked?.Invoke(button, args);
			else button.Indeterminate?.Invoke(button, args);
		}
	}
}
