// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Text;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A box for rich text: its Document holds the text; changes raise TextChanged.</summary>
	public class RichEditBox : Control
	{
		public RichEditBox()
		{
			Document = new TextDocument(() => TextChanged?.Invoke(this, new RoutedEventArgs { OriginalSource = this }));
		}

		public static DependencyProperty AcceptsReturnProperty { get; } = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(RichEditBox), new PropertyMetadata(true));
		public static DependencyProperty IsReadOnlyProperty { get; } = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RichEditBox), new PropertyMetadata(false));
		public static DependencyProperty PlaceholderTextProperty { get; } = DependencyProperty.Register("PlaceholderText", typeof(string), typeof(RichEditBox), new PropertyMetadata(string.Empty));
		public static DependencyProperty InputScopeProperty { get; } = DependencyProperty.Register("InputScope", typeof(InputScope), typeof(RichEditBox), new PropertyMetadata(null));
		public static DependencyProperty TextWrappingProperty { get; } = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(RichEditBox), new PropertyMetadata(TextWrapping.Wrap));

		public bool AcceptsReturn { get => (bool)GetValue(AcceptsReturnProperty); set => SetValue(AcceptsReturnProperty, value); }
		public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
		public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
		public InputScope InputScope { get => (InputScope)GetValue(InputScopeProperty); set => SetValue(InputScopeProperty, value); }
		public TextWrapping TextWrapping { get => (TextWrapping)GetValue(TextWrappingProperty); set => SetValue(TextWrappingProperty, value); }

		public ITextDocument Document { get; }

		public event RoutedEventHandler TextChanged;

		/// <summary>
		/// This stub never raises SelectionChanged, while the platform raises it when the selection
		/// in the box changes.
		/// </summary>
		public event RoutedEventHandler SelectionChanged;
	}
}
