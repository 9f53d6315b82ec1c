// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A box for one text: setting Text raises TextChanged.</summary>
	public class TextBox : Control
	{
		public TextBox()
		{
		}

		public static DependencyProperty TextProperty { get; } = DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata(string.Empty, OnTextChanged));
		public static DependencyProperty AcceptsReturnProperty { get; } = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(TextBox), new PropertyMetadata(false));
		public static DependencyProperty InputScopeProperty { get; } = DependencyProperty.Register("InputScope", typeof(InputScope), typeof(TextBox), new PropertyMetadata(null));
		public static DependencyProperty PlaceholderTextProperty { get; } = DependencyProperty.Register("PlaceholderText", typeof(string), typeof(TextBox), new PropertyMetadata(string.Empty));
		public static DependencyProperty IsReadOnlyProperty { get; } = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextBox), new PropertyMetadata(false));
		public static DependencyProperty MaxLengthProperty { get; } = DependencyProperty.Register("MaxLength", typeof(int), typeof(TextBox), new PropertyMetadata(0));
		public static DependencyProperty TextWrappingProperty { get; } = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(TextBox), new PropertyMetadata(TextWrapping.NoWrap));
		public static DependencyProperty TextAlignmentProperty { get; } = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(TextBox), new PropertyMetadata(TextAlignment.Left));
		public static DependencyProperty IsSpellCheckEnabledProperty { get; } = DependencyProperty.Register("IsSpellCheckEnabled", typeof(bool), typeof(TextBox), new PropertyMetadata(false));
		public static DependencyProperty IsTextPredictionEnabledProperty { get; } = DependencyProperty.Register("IsTextPredictionEnabled", typeof(bool), typeof(TextBox), new PropertyMetadata(true));
		public static DependencyProperty HeaderProperty { get; } = DependencyProperty.Register("Header", typeof(object), typeof(TextBox), new PropertyMetadata(null));

		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value ?? string.Empty); }
		public bool AcceptsReturn { get => (bool)GetValue(AcceptsReturnProperty); set => SetValue(AcceptsReturnProperty, value); }
		public InputScope InputScope { get => (InputScope)GetValue(InputScopeProperty); set => SetValue(InputScopeProperty, value); }
		public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
		public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
		public int MaxLength { get => (int)GetValue(MaxLengthProperty); set => SetValue(MaxLengthProperty, value); }
		public TextWrapping TextWrapping { get => (TextWrapping)GetValue(TextWrappingProperty); set => SetValue(TextWrappingProperty, value); }
		public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
		public bool IsSpellCheckEnabled { get => (bool)GetValue(IsSpellCheckEnabledProperty); set => SetValue(IsSpellCheckEnabledProperty, value); }
		public bool IsTextPredictionEnabled { get => (bool)GetValue(IsTextPredictionEnabledProperty); set => SetValue(IsTextPredictionEnabledProperty, value); }
		public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

		public int SelectionStart { get; set; }

		public int SelectionLength { get; set; }

		public event TextChangedEventHandler TextChanged;

		public event RoutedEventHandler SelectionChanged;

		public void Select(int start, int length)
		{
			SelectionStart = Math.Max(0, Math.Min(start, Text.Length));
			SelectionLength = Math.Max(0, Math.Min(length, Text.Length - SelectionStart));
			SelectionChanged?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
		}

		private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var box = (TextBox)d;
			var text = (string)e.NewValue ?? string.Empty;
			if (box.SelectionStart > text.Length) box.SelectionStart = text.Length;
			// TextChanged is raised here synchronously, inside the property change. The Windows
			// Runtime TextBox raises TextChanged asynchronously, after the text has changed.
			box.TextChanged?.Invoke(box, new TextChangedEventArgs { OriginalSource = box });
		}
	}
}
