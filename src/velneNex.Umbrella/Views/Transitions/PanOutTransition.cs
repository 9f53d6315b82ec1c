using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
	/// <summary>
	/// UIElement transition ported from Silverlight styles.
	/// </summary>
	public class PanOutTransition : Transition
	{
        /// <summary>
        /// The owner type passed here is this class. The default
        /// edge is Left.
        /// </summary>
        public static readonly DependencyProperty EdgeProperty =
           DependencyProperty.Register(nameof(Edge),
                                       typeof(EdgeTransitionLocation),
                                       typeof(PanOutTransition),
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
            // 3D projection, set center of rotation
            if (!(target.Projection is PlaneProjection))
            {
                // An existing PlaneProjection is reused, and its current rotation becomes the
                // animation's start.
                target.Projection = new PlaneProjection();
            }

            // If Edge holds a value outside the four cases, this stays 0 and the element does not
            // turn.
            double rotationEnd = 0;

            // Based on the edge property, set which index to spin to.
            // Left edge ease down rotate the Y index by 150
            switch (Edge)
            {
                // Each edge uses the same hinge and signs as PanInTransition, so pan in and pan
                // out on one edge mirror each other.
                case EdgeTransitionLocation.Left:
                    ((PlaneProjection)target.Projection).CenterOfRotationX = 0;
                    rotationEnd = -150;
                    break;
                case EdgeTransitionLocation.Right:
                    ((PlaneProjection)target.Projection).CenterOfRotationX = 1;
                    rotationEnd = 150;
                    break;
                case EdgeTransitionLocation.Top:
                    ((PlaneProjection)target.Projection).CenterOfRotationY = 0;
                    rotationEnd = 150;
                    break;
                case EdgeTransitionLocation.Bottom:
                    ((PlaneProjection)target.Projection).CenterOfRotationY = 1;
                    rotationEnd = -150;
                    break;
            }

            // No From is set, so the element turns from its current rotation, normally 0, out to
            // plus or minus 150 degrees.
            var animation = new DoubleAnimation
            {
                To = rotationEnd,
                Duration = Duration,
                EasingFunction = new PowerEase()
                {
                    Power = 3,
                    EasingMode = EasingMode.EaseOut
                },
            };

            // The Storyboard's children will be applied to the target.
            Storyboard.SetTarget(animation, target);

            // Specify that we semantically are changing the target's plane projection axis rotation.
            // The animation subsystem will find the corresponding platform
            // properties automatically.
            if (Edge == EdgeTransitionLocation.Left || Edge == EdgeTransitionLocation.Right)
            {
                // Left and Right turn about Y, while Top and Bottom turn about X, matching the
                // hinge set in the switch.
                Storyboard.SetTargetProperty(animation, "(UIElement.Projection).(PlaneProjection.RotationY)");
            }
            else
            {
                Storyboard.SetTargetProperty(animation, "(UIElement.Projection).(PlaneProjection.RotationX)");
            }

            // The animation will happen when the Storyboard plays.
            Storyboard.Children.Add(animation);
        }
	}
}
