// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
	/// <summary>Puts an element (an image, a control) inside text; the element becomes a child of the text control.</summary>
	[ContentProperty(Name = "Child")]
	public sealed class InlineUIContainer : Inline
	{
		private UIElement _child;

		public InlineUIContainer()
		{
		}

		public UIElement Child
		{
			get => _child;
			set
			{
				var host = TextLayout.Host(this);
				if (_child != null) host?.DetachChild(_child);
				_child = value;
				if (_child != null) host?.AttachChild(_child);
			}
		}

		internal override string OwnText => "\uFFFC";
	}
}
