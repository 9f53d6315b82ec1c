// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Shows a content value inside an element: the value itself when it is a UIElement, else the template's content.</summary>
	internal sealed class ContentHost
	{
		private readonly UIElement _owner;

		public ContentHost(UIElement owner)
		{
			_owner = owner;
		}

		public UIElement Presented { get; private set; }

		public void Update(object content, DataTemplate template, DataTemplateSelector selector)
		{
			var element = content as UIElement;
			if (element == null && content != null)
			{
				var chosen = template ?? selector?.SelectTemplate(content, _owner);
				element = chosen?.LoadContent() as UIElement;
				if (element is FrameworkElement fe) fe.DataContext = content;
			}
			if (element == Presented) return;
			Clear();
			Presented = element;
			_owner.AttachChild(element);
		}

		public void Clear()
		{
			if (Presented == null) return;
			var old = Presented;
			Presented = null;
			_owner.DetachChild(old);
		}
	}
}
