using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
	/// <summary>
	/// Replicates the default Silverlight animation using the new Transition API.
	/// 
	/// Compared to the XAML transitions, you can customize the animated properties.
	/// </summary>
	public class FadeInTransition : Transition
	{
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
            // Start out with the target element invisible.
            target.Opacity = 0;

            // Create an animation describing the fade to make the target element visible.
            var animation = new DoubleAnimation
            {
                To = 1,
                Duration = Duration,
                EasingFunction = new PowerEase()
                {
                    Power = 3,
                    EasingMode = EasingMode.EaseIn
                },
            };

            // The Storyboard's children will be applied to the target.
            Storyboard.SetTarget(animation, target);

            // Specify that we semantically are changing the target's opacity.
            // The animation subsystem will find the corresponding platform
            // properties automatically.
            Storyboard.SetTargetProperty(animation, "UIElement.Opacity");

            // The animation will happen when the Storyboard plays.
            Storyboard.Children.Add(animation);
        }
	}
}
