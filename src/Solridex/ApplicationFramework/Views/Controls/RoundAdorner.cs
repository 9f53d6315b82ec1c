/*
 * A control that derives circular geometry from one Size value. Each time Size changes, a callback
 * stores half of it as a corner radius and 58% of it as a check icon width. Both go into further
 * dependency properties for the template to bind.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Controls
{
    public class RoundAdorner : Control
    {
        /// <summary>
        /// The callback runs only when the value changes. If Size is never set, SizeRadius and
        /// CheckIconWidth keep their own defaults of zero.
        /// </summary>
        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(double), typeof(RoundAdorner), new PropertyMetadata(0.0, (o,e) => OnSizeChanged(o,e))
        );

        public double Size
        {
            get { return (double)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        private static void OnSizeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var @this = (RoundAdorner)o;

            // Example: Size 40 gives a corner radius of 20, which rounds a 40 by 40 element into a
            // circle, and an icon width of 23.2.
            @this.SizeRadius = new CornerRadius((float)@this.Size / 2f);
            @this.CheckIconWidth = @this.Size * 0.58;
        }

        public static readonly DependencyProperty SizeRadiusProperty = DependencyProperty.Register(
            nameof(SizeRadius), typeof(CornerRadius), typeof(RoundAdorner), new PropertyMetadata(new CornerRadius())
        );

        /// <summary>
        /// The wrapper is private and written only by the size callback. The public property field
        /// still lets a template bind to it.
        /// </summary>
        private CornerRadius SizeRadius
        {
            get { return (CornerRadius)this.GetValue(SizeRadiusProperty); }
            set { this.SetValue(SizeRadiusProperty, value); }
        }

        public static readonly DependencyProperty CheckIconWidthProperty = DependencyProperty.Register(
            nameof(CheckIconWidth), typeof(double), typeof(RoundAdorner), new PropertyMetadata(0.0)
        );

        private double CheckIconWidth
        {
            get { return (double)this.GetValue(CheckIconWidthProperty); }
            set { this.SetValue(CheckIconWidthProperty, value); }
        }
    }
}
