using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
    /// <summary>
    /// Transition adapted from Silverlight.
    /// </summary>
	public class SlideInTransition : Transition
	{
        /// <summary>
        /// The owner type passed here is SlideInTransition. The default edge is Right, unlike the
        /// other transitions.
        /// </summary>
        public static readonly DependencyProperty EdgeProperty =
        DependencyProperty.Register(nameof(Edge),
                                    typeof(EdgeTransitionLocation),
                                    typeof(SlideInTransition),
                                    new PropertyMetadata(EdgeTransitionLocation.Right));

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
                // An existing CompositeTransform is reused, which keeps any scale or rotation
                // already set on it.
                target.RenderTransform = new CompositeTransform()
                {
                    TranslateX = 0
                };
            }

            // If Edge holds a value outside the four cases, this stays 0 and the slide has zero
            // distance.
            double translateFrom = 0;

            // Based on the Edge, determine if horizontal or vertical, and which 
            // direction to come from
            switch (Edge)
            {
                // ActualWidth is used when it is a number. Otherwise the explicit Width is used,
                // which may itself be NaN. For example, an element 400 wide starts at -400, one
                // full width off to the left.
                case EdgeTransitionLocation.Left:
                    translateFrom = -(double.IsNaN(target.ActualWidth) ? target.Width : target.ActualWidth);
                    break;
                case EdgeTransitionLocation.Right:
                    translateFrom = (double.IsNaN(target.ActualWidth) ? target.Width : target.ActualWidth);
                    break;
                // Vertical slides use the height in the same way. Negative values come from above,
                // positive values from below.
                case EdgeTransitionLocation.Top:
                    translateFrom = -(double.IsNaN(target.ActualHeight) ? target.Height : target.ActualHeight);
                    break;
                case EdgeTransitionLocation.Bottom:
                    translateFrom = (double.IsNaN(target.ActualHeight) ? target.Height : target.ActualHeight);
                    break;
            }

            // Set starting offset
            if (Edge == EdgeTransitionLocation.Left || Edge == EdgeTransitionLocation.Right)
            {
                ((CompositeTransform)target.RenderTransform).TranslateX = translateFrom;
            }
            else
            {
                ((CompositeTransform)target.RenderTransform).TranslateY = translateFrom;
            }

            // No From is set, so the animation runs from the offset set just above back to 0.
            var animation = new DoubleAnimation
            {
                To = 0,
                Duration = Duration,
                EasingFunction = new PowerEase()
                {
                    Power = 3,
                    EasingMode = EasingMode.EaseIn
                },
            };

            // The Storyboard's children will be applied to the target.
            Storyboard.SetTarget(animation, target);

            // Specify that we semantically are changing the target's render transform x or y offset.
            // The animation subsystem will find the corresponding platform
            // properties automatically.
			if (Edge == EdgeTransitionLocation.Left || Edge == EdgeTransitionLocation.Right)
			{
				// This must name the same offset that was preset. Otherwise the element would jump
				// rather than slide.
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
