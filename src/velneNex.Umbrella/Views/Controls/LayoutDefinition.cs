/*
 * Describes one tile shape for a mosaic layout: how many columns and rows it spans, and which data
 * template renders it. Because it is a DependencyObject, its values can be bound or styled in
 * XAML.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using Windows.UI.Xaml;

    public class LayoutDefinition : DependencyObject
    {
        /// <summary>
        /// Both spans default to 1 and the template defaults to null. An untouched definition
        /// therefore stands for a single cell with no template.
        /// </summary>
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.Register("ColumnSpan", typeof(int), typeof(LayoutDefinition), new PropertyMetadata(1));
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register("RowSpan", typeof(int), typeof(LayoutDefinition), new PropertyMetadata(1));
        public static readonly DependencyProperty DataTemplateProperty = DependencyProperty.Register("DataTemplate", typeof(DataTemplate), typeof(LayoutDefinition), new PropertyMetadata(null));

        public int ColumnSpan
        {
            get { return (int)GetValue(ColumnSpanProperty); }
            set { SetValue(ColumnSpanProperty, value); }
        }

        public int RowSpan
        {
            get { return (int)GetValue(RowSpanProperty); }
            set { SetValue(RowSpanProperty, value); }
        }

        public DataTemplate DataTemplate
        {
            get { return (DataTemplate)GetValue(DataTemplateProperty); }
            set { SetValue(DataTemplateProperty, value); }
        }
    }
}
