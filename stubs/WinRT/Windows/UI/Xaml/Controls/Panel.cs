// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>An element with a list of child elements.</summary>
	[ContentProperty(Name = "Children")]
	public class Panel : FrameworkElement
	{
		protected Panel()
		{
			Children = new UIElementCollection(this);
		}

		public static DependencyProperty BackgroundProperty { get; } = DependencyProperty.Register("Background", typeof(Brush), typeof(Panel), new PropertyMetadata(null));
		public static DependencyProperty ChildrenTransitionsProperty { get; } = DependencyProperty.Register("ChildrenTransitions", typeof(TransitionCollection), typeof(Panel), new PropertyMetadata(null));

		public UIElementCollection Children { get; }

		public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
		public TransitionCollection ChildrenTransitions { get => (TransitionCollection)GetValue(ChildrenTransitionsProperty); set => SetValue(ChildrenTransitionsProperty, value); }

		internal override IEnumerable<UIElement> GetChildElements() => Children;
	}
}
