using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
	/// <summary>
	/// UIElement transition ported from Silverlight styles.
	/// </summary>
	public class PanInTransition : Transition
	{
        /// <summary>
        /// The owner type passed here is this class. The default
        /// edge is Left.
        /// </summary>
        public static readonly DependencyProperty EdgeProperty =
           DependencyProperty.Register(nameof(Edge),
                                       typeof(EdgeTransitionLocation),
                                       typeof(PanInTransition),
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
            // 3D projection, set the index of rotation to start from
            if (!(target.Projection is PlaneProjection))
            {
                // An existing PlaneProjection is reused, so any other projection settings on the
                // target are kept.
                target.Projection = new PlaneProjection();
            }

            // Based on the edge property, set which index to rotate from.
            // Left edge ease down rotate the Y index by 150
            switch (Edge)
            {
                // For Left the element hinges on its left side (CenterOfRotationX 0) and starts
                // turned -150 degrees about Y.
                case EdgeTransitionLocation.Left:
                    ((PlaneProjection)target.Projection).CenterOfRotationX = 0;
                    ((PlaneProjection)target.Projection).RotationY = -150;
                    break;
                // For Right the mirror applies: the hinge is on the right side (CenterOfRotationX
                // 1) and the start is +150 degrees.
                case EdgeTransitionLocation.Right:
                    ((PlaneProjection)target.Projection).CenterOfRotationX = 1;
                    ((PlaneProjection)target.Projection).RotationY = 150;
                    break;
                // Top and Bottom use the X axis. Note that the signs are the reverse of Left and
                // Right: Top starts at +150 degrees.
                case EdgeTransitionLocation.Top:
                    ((PlaneProjection)target.Projection).CenterOfRotationY = 0;
                    ((PlaneProjection)target.Projection).RotationX = 150;
                    break;
                case EdgeTransitionLocation.Bottom:
                    ((PlaneProjection)target.Projection).CenterOfRotationY = 1;
                    ((PlaneProjection)target.Projection).RotationX = -150;
                    break;
            }

            // No From is set, so the animation starts at the rotation set in the switch and eases
            // back to 0, which is flat and facing the viewer.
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

            // Specify that we semantically are changing the target's plane projection axis rotation.
            // The animation subsystem will find the corresponding platform
            // properties automatically.
            if (Edge == EdgeTransitionLocation.Left || Edge == EdgeTransitionLocation.Right)
            {
                // This must name the same axis the switch rotated. Otherwise the preset start
                // angle is never animated.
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
