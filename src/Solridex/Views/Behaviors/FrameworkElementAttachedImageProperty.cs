/*
 * Declares an attached DataTemplate property, ImageTemplate, that any FrameworkElement can carry
 * and that defaults to null. The static Get and Set accessors read and write it on the given
 * element.
 */
using Windows.UI.Xaml;

namespace Solridex.Views.Behaviors
{
    public  static class FrameworkElementAttachedImageProperty
    {
         public static readonly DependencyProperty ImageTemplateProperty = DependencyProperty.RegisterAttached(
            "ImageTemplate",
            typeof(DataTemplate),
            typeof(FrameworkElementAttachedImageProperty),
            new PropertyMetadata(null));

        public static DataTemplate GetImageTemplate(FrameworkElement obj)
        {
            return (DataTemplate)obj.GetValue(ImageTemplateProperty);
        }

        public static void SetImageTemplate(FrameworkElement obj, DataTemplate value)
        {
            obj.SetValue(ImageTemplateProperty, value);
        }
    }
}
