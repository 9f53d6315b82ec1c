/*
 * Extends RadioButton with three dependency properties, all null by default, for an image and how
 * to template it. The class only stores these values. Any display of them depends on a control
 * template that binds to them.
 */
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Controls
{
    /// <summary>
    /// Simple RadioButton with ImageContent, ImageTemplate and ImageTemplateSelector properties.
    /// </summary>
    public class ImageRadioButton : RadioButton
    {
        /// <summary>
        /// The registered name string has to stay equal to the wrapper property's name, because it
        /// is a literal here and not nameof.
        /// </summary>
        public static readonly DependencyProperty ImageContentProperty =
            DependencyProperty.Register("ImageContent", typeof(object), typeof(ImageRadioButton), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content of the image.
        /// </summary>
        public object ImageContent
        {
            // Typed as object, so any value, including a UI element or a data item, can be
            // assigned.
            get { return this.GetValue(ImageContentProperty); }
            set { this.SetValue(ImageContentProperty, value); }
        }

        /// <summary>
        /// Used together with ImageContent by whatever template presents it.
        /// </summary>
        public static readonly DependencyProperty ImageTemplateProperty =
            DependencyProperty.Register("ImageTemplate", typeof(DataTemplate), typeof(ImageRadioButton), new PropertyMetadata(null));

        public DataTemplate ImageTemplate
        {
            get { return (DataTemplate)this.GetValue(ImageTemplateProperty); }
            set { this.SetValue(ImageTemplateProperty, value); }
        }

        public static readonly DependencyProperty ImageTemplateSelectorProperty =
            DependencyProperty.Register("ImageTemplateSelector", typeof(DataTemplateSelector), typeof(ImageRadioButton), new PropertyMetadata(null));

        public DataTemplateSelector ImageTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(ImageTemplateSelectorProperty); }
            set { this.SetValue(ImageTemplateSelectorProperty, value); }
        }
    }
}
