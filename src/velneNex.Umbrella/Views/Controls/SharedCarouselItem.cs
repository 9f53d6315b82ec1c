/*
 * A ContentControl that carries an AngleOffset double dependency property, default 0.0. The
 * property has no change callback here, so it only holds a value for bindings or styles.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
    public class SharedCarouselItem : ContentControl
    {
        public double AngleOffset
        {
            set { SetValue(AngleOffsetProperty, value); }
            get { return (double)GetValue(AngleOffsetProperty); }
        }

        public static readonly DependencyProperty AngleOffsetProperty =
                DependencyProperty.Register("AngleOffset", typeof(double), typeof(SharedCarouselItem), new PropertyMetadata(0.0));
    }
}
