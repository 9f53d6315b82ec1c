// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	public class HyperlinkButton : ButtonBase
	{
		public HyperlinkButton()
		{
		}

		public static DependencyProperty NavigateUriProperty { get; } = DependencyProperty.Register("NavigateUri", typeof(Uri), typeof(HyperlinkButton), new PropertyMetadata(null));

		/// <summary>
		/// Nothing here opens NavigateUri on click, unlike the Windows Runtime control.
		/// </summary>
		public Uri NavigateUri { get => (Uri)GetValue(NavigateUriProperty); set => SetValue(NavigateUriProperty, value); }
	}
}
