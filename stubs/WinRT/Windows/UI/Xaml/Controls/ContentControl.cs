// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// A control with one piece of content: a UIElement is shown as it is, any other value through
	/// ContentTemplate (or ContentTemplateSelector) with the value as the built element's DataContext.
	/// </summary>
	[ContentProperty(Name = "Content")]
	public class ContentControl : Control
	{
		private readonly ContentHost _host;

		public ContentControl()
		{
			_host = new ContentHost(this);
		}

		public static DependencyProperty ContentProperty { get; } = DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata(null, OnContentPropertyChanged));
		public static DependencyProperty ContentTemplateProperty { get; } = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentControl), new PropertyMetadata(null, OnContentTemplatePropertyChanged));
		public static DependencyProperty ContentTemplateSelectorProperty { get; } = DependencyProperty.Register("ContentTemplateSelector", typeof(DataTemplateSelector), typeof(ContentControl), new PropertyMetadata(null, OnContentTemplateSelectorPropertyChanged));
		public static DependencyProperty ContentTransitionsProperty { get; } = DependencyProperty.Register("ContentTransitions", typeof(TransitionCollection), typeof(ContentControl), new PropertyMetadata(null));

		public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
		public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
		public DataTemplateSelector ContentTemplateSelector { get => (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty); set => SetValue(ContentTemplateSelectorProperty, value); }
		public TransitionCollection ContentTransitions { get => (TransitionCollection)GetValue(ContentTransitionsProperty); set => SetValue(ContentTransitionsProperty, value); }

		protected virtual void OnContentChanged(object oldContent, object newContent)
		{
		}

		protected virtual void OnContentTemplateChanged(DataTemplate oldContentTemplate, DataTemplate newContentTemplate)
		{
		}

		protected virtual void OnContentTemplateSelectorChanged(DataTemplateSelector oldContentTemplateSelector, DataTemplateSelector newContentTemplateSelector)
		{
		}

		internal override IEnumerable<UIElement> GetChildElements()
		{
			// Without a template root, this stub presents the content directly; the Windows
			// Runtime shows a content control's content only through a ContentPresenter in its
			// template.
			if (TemplateRoot != null) yield return TemplateRoot;
			else if (_host.Presented != null) yield return _host.Presented;
		}

		internal override void OnTemplateApplied()
		{
			if (TemplateRoot != null) _host.Clear();
		}

		private static void OnContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (ContentControl)d;
			if (control.TemplateRoot == null) control._host.Update(control.Content, control.ContentTemplate, control.ContentTemplateSelector);
			control.OnContentChanged(e.OldValue, e.NewValue);
		}

		private static void OnContentTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (ContentControl)d;
			if (control.TemplateRoot == null) control._host.Update(control.Content, control.ContentTemplate, control.ContentTemplateSelector);
			control.OnContentTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
		}

		private static void OnContentTemplateSelectorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (ContentControl)d;
			if (control.TemplateRoot == null) control._host.Update(control.Content, control.ContentTemplate, control.ContentTemplateSelector);
			control.OnContentTemplateSelectorChanged((DataTemplateSelector)e.OldValue, (DataTemplateSelector)e.NewValue);
		}
	}
}
