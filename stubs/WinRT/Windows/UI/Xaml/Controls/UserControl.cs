// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
	[ContentProperty(Name = "Content")]
	public class UserControl : Control
	{
		public UserControl()
		{
		}

		public static DependencyProperty ContentProperty { get; } = DependencyProperty.Register("Content", typeof(UIElement), typeof(UserControl), new PropertyMetadata(null, OnContentChanged));

		public UIElement Content { get => (UIElement)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if (Content != null) yield return Content;
		}

		private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (UserControl)d;
			control.DetachChild(e.OldValue as UIElement);
			control.AttachChild(e.NewValue as UIElement);
		}
	}
}
