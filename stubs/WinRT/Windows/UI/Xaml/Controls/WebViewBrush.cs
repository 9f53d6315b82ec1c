// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A brush that paints what a web view shows (nothing is drawn here: it keeps its source).</summary>
	public sealed class WebViewBrush : TileBrush
	{
		public WebViewBrush()
		{
		}

		public static DependencyProperty SourceNameProperty { get; } = DependencyProperty.Register("SourceName", typeof(string), typeof(WebViewBrush), new PropertyMetadata(string.Empty));

		public string SourceName { get => (string)GetValue(SourceNameProperty); set => SetValue(SourceNameProperty, value); }

		internal WebView Source { get; private set; }

		public void SetSource(WebView source) => Source = source;
	}
}
