/*
 * Declares two attached values, a header maximum width and a header border thickness, that any
 * DependencyObject can carry. The class only stores them and registers no change callbacks, so
 * they matter only where other code or templates read them.
 */
using Windows.UI.Xaml;

namespace Solridex.Views.Behaviors
{
	public static class TabControlProperties
    {
        /// <summary>
        /// The default of double.MaxValue sets no practical width limit.
        /// </summary>
        public static readonly DependencyProperty HeaderMaxWidthProperty =
            DependencyProperty.RegisterAttached(
                "HeaderMaxWidth",
                typeof(double),
                typeof(TabControlProperties),
                new PropertyMetadata(double.MaxValue));
        
        public static double GetHeaderMaxWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(HeaderMaxWidthProperty);
        }

        public static void SetHeaderMaxWidth(DependencyObject obj, double value)
        {
            obj.SetValue(HeaderMaxWidthProperty, value);
        }

        /// <summary>
        /// The default is a Thickness of zero on every side, so there is no border until one is
        /// set.
        /// </summary>
        public static readonly DependencyProperty HeaderBorderThicknessProperty =
            DependencyProperty.RegisterAttached(
                "HeaderBorderThickness",
                typeof(Thickness),
                typeof(TabControlProperties),
                new PropertyMetadata(new Thickness()));
        
        public static Thickness GetHeaderBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(HeaderBorderThicknessProperty);
        }

        public static void SetHeaderBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(HeaderBorderThicknessProperty, value);
        }
    }
}
