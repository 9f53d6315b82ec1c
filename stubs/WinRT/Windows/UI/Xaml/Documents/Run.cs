// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
	[ContentProperty(Name = "Text")]
	public sealed class Run : Inline
	{
		public Run()
		{
		}

		public static DependencyProperty TextProperty { get; } = DependencyProperty.Register("Text", typeof(string), typeof(Run), new PropertyMetadata(string.Empty));

		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value ?? string.Empty); }

		internal override string OwnText => Text ?? string.Empty;
	}
}
