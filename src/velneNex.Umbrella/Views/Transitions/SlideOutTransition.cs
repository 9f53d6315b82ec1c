using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
    /// <summary>
    /// Transition adapted from Silverlight.
    /// </summary>
	public class SlideOutTransition : Transition
	{
        /// <summary>
        /// The default edge is Left, so by default the element leaves toward the left.
        /// </summary>
        public static readonly DependencyProperty EdgeProperty =
            DependencyProperty.Register(nameof(Edge),
                                        typeof(EdgeTransitionLocation),
                                        typeof(SlideOutTransition),
                                        new PropertyMetadata(EdgeTransitionLocation.Left));

        public EdgeTransitionLocation Edge
        {
            get { return (EdgeTransitionLocation)GetValue(EdgeProperty); }
            set { SetValue(EdgeProperty, value); }
        }

	    /// <summary>
	    /// The storyboard is exposed as a property to support XAML customization.
	    /// </summary>
	    public override Storyboard Storyboard { get; set; }

	    /// <summary>
	    /// Constructs the Storyboard to animate during the transition.
	    /// </summary>
	    /// <param name="target"></param>
	    protected internal override void Initialize(FrameworkElement target)
        {
            // 2D transform to move horizontally or vertically
            if (!(target.RenderTransform is CompositeTransform))
            {
                // An existing CompositeTransform is reused, and its current offset becomes the
                // start of the slide.
                target.RenderTransform = new CompositeTransform()
                {
                    TranslateX = 0
                };
            }

            // If Edge holds a value outside the four cases, this stays 0 and the element does not
            // move.
            double translateTo = 0;

            // Based on the Edge, determine if horizontal or vertical, and which 
            // direction to leave towards
            switch (Edge)
            {
                // The element moves one full size off screen. For example, an element 400 wide
                // ends at -400 when leaving to the Left, and at +400 when leaving to the Right.
                case EdgeTransitionLocation.Left:
                    translateTo = -(double.IsNaN(target.ActualWidth) ? target.Width : target.ActualWidth);
                    break;
                case EdgeTransitionLocation.Right:
                    translateTo = (double.IsNaN(target.ActualWidth) ? target.Width : target.ActualWidth);
                    break;
                case EdgeTransitionLocation.Top:
                    translateTo = -(double.IsNaN(target.ActualHeight) ? target.Height : target.ActualHeight);
                    break;
                case EdgeTransitionLocation.Bottom:
                    translateTo = (double.IsNaN(target.ActualHeight) ? target.Height : target.ActualHeight);
                    break;
            }

            // No From is set, so the slide starts from the transform's current offset.
            var animation = new DoubleAnimation
            {
                To = translateTo,
                Duration = Duration,
                EasingFunction = new PowerEase()
                {
                    Power = 3,
                    EasingMode = EasingMode.EaseOut
                },
            };

            // The Storyboard's children will be applied to the target.
            Storyboard.SetTarget(animation, target);

            // Specify that we semantically are changing the target's render transform's horizontal
            // or vertical axis.
            // The animation subsystem will find the corresponding platform
            // properties automatically.
            if (Edge == EdgeTransitionLocation.Left || Edge == EdgeTransitionLocation.Right)
            {
				// Left and Right animate TranslateX, while Top and Bottom animate TranslateY,
				// matching the axis measured in the switch.
				Storyboard.SetTargetProperty(animation, "(UIElement.RenderTransform).(CompositeTransform.TranslateX)");
			}
            else
            {
				Storyboard.SetTargetProperty(animation, "(UIElement.RenderTransform).(CompositeTransform.TranslateY)");
            }

            // The animation will happen when the Storyboard plays.
            Storyboard.Children.Add(animation);
        }
	}
}
