using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Represents a control with some animation support over its state.
	/// </summary>
	[TemplateVisualState(GroupName = AnimationVisualStateGroup, Name = AnimatingVisualState)]
	[TemplateVisualState(GroupName = AnimationVisualStateGroup, Name = NotAnimatingVisualState)]
	public class AnimatedControl : Control
	{
		private const string AnimationVisualStateGroup = "Animation";
		private const string AnimatingVisualState = "Animating";
		private const string NotAnimatingVisualState = "NotAnimating";

		/// <summary>
		/// Represents the backed storage for the <see cref="IsAnimating"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsAnimatingProperty =
			DependencyProperty.Register("IsAnimating", typeof(bool), typeof(AnimatedControl), new PropertyMetadata(false, OnIsAnimatingChanged));

		public AnimatedControl()
		{
			DefaultStyleKey = typeof(AnimatedControl);
		}
		
		/// <summary>
		/// Gets or sets if the control should be automatically animating (i.e. in animating visual state even if <see cref="IsAnimating"/> is false).
		/// </summary>
		public bool IsAutoAnimating { get; set; }

		/// <summary>
		/// Gets or sets if the control is animating.
		/// </summary>
		public bool IsAnimating
		{
			get { return (bool)GetValue(IsAnimatingProperty); }
			set { SetValue(IsAnimatingProperty, value); }
		}

		private static void OnIsAnimatingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var control = obj as AnimatedControl;
			if(control != null)
			{
				// Changes after the template is applied ignore IsAutoAnimating, so setting
				// IsAnimating to false leaves an auto-animating control in NotAnimating.
				control.GoToState((bool)args.NewValue);
			}
		}
		
		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// IsAutoAnimating only takes effect here, when the template is applied.
			GoToState(IsAutoAnimating || IsAnimating);
		}

		private void GoToState(bool isAnimating)
		{
			// Transitions are used, so the template's visual transitions play on each change.
			VisualStateManager.GoToState(this, isAnimating ? AnimatingVisualState : NotAnimatingVisualState, true);
		}
	}
}
