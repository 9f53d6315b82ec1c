// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
	public class ContentPresenter : FrameworkElement
	{
		private readonly ContentHost _host;

		public ContentPresenter()
		{
			_host = new ContentHost(this);
		}

		public static DependencyProperty ContentProperty { get; } = DependencyProperty.Register("Content", typeof(object), typeof(ContentPresenter), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ContentTemplateProperty { get; } = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentPresenter), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ContentTemplateSelectorProperty { get; } = DependencyProperty.Register("ContentTemplateSelector", typeof(DataTemplateSelector), typeof(ContentPresenter), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(ContentPresenter), new PropertyMetadata(new Thickness()));

		public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
		public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
		public DataTemplateSelector ContentTemplateSelector { get => (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty); set => SetValue(ContentTemplateSelectorProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if (_host.Presented != null) yield return _host.Presented;
		}

		private static void OnPresentationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var presenter = (ContentPresenter)d;
			// In this stub, content that is not a UIElement and has no template shows nothing; the
			// Windows Runtime shows its ToString text instead.
			presenter._host.Update(presenter.Content, presenter.ContentTemplate, presenter.ContentTemplateSelector);
		}
	}
}
