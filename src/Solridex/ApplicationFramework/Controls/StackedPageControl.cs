/*
 * Content control with four dependency properties, a content width and a header with its template
 * and template selector, for a control template to bind to. They are registered with Register, not
 * RegisterAttached, so they are set only on StackedPageControl instances.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Controls
{
	public class StackedPageControl : ContentControl
	{
		/// <summary>
		/// When nothing is set, the width defaults to 320.
		/// </summary>
		public static readonly DependencyProperty ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(double), typeof(StackedPageControl), new PropertyMetadata(320d));

		/// <summary>
		/// ContentHeader, ContentHeaderTemplate and ContentHeaderTemplateSelector all default to
		/// null.
		/// </summary>
		public static readonly DependencyProperty ContentHeaderProperty = DependencyProperty.Register("ContentHeader", typeof(object), typeof(StackedPageControl), new PropertyMetadata(null));

		public static readonly DependencyProperty ContentHeaderTemplateSelectorProperty = DependencyProperty.Register("ContentHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(StackedPageControl), new PropertyMetadata(null));

		public static readonly DependencyProperty ContentHeaderTemplateProperty = DependencyProperty.Register("ContentHeaderTemplate", typeof(DataTemplate), typeof(StackedPageControl), new PropertyMetadata(null));

		/// <summary>
		/// Gets or sets the width of the inner content container.
		/// </summary>
		/// <value>
		/// The width of the content.
		/// </value>
		public double ContentWidth
		{
			get { return (double)GetValue(ContentWidthProperty); }
			set { SetValue(ContentWidthProperty, value); }
		}

		/// <summary>
		/// The header is typed as object, so any value, whether a string or a view model, can be
		/// handed to the header template.
		/// </summary>
		public object ContentHeader
		{
			get { return GetValue(ContentHeaderProperty); }
			set { SetValue(ContentHeaderProperty, value); }
		}

		public DataTemplateSelector ContentHeaderTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(ContentHeaderTemplateSelectorProperty); }
			set { SetValue(ContentHeaderTemplateSelectorProperty, value); }
		}

		public DataTemplate ContentHeaderTemplate
		{
			get { return (DataTemplate)GetValue(ContentHeaderTemplateProperty); }
			set { SetValue(ContentHeaderTemplateProperty, value); }
		}
	}
}
