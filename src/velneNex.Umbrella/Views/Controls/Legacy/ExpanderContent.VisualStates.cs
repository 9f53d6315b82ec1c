using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.Legacy
{
	/// <summary>
	/// Content that is shown (open) or hidden (closed) through the visual states of its template.
	/// </summary>
	public partial class ExpanderContent : ContentControl
	{
		public const string PART_ExpanderVisibilityContent = "PART_ExpanderVisibilityContent";
		public const string PART_ExpanderOpenState = "PART_ExpanderOpenState";
		public const string PART_ExpanderClosedState = "PART_ExpanderClosedState";

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			UpdateVisibilityState(false);
		}

		private void UpdateVisibilityState(bool useTransitions)
		{
			VisualStateManager.GoToState(this, IsExpanded ? PART_ExpanderOpenState : PART_ExpanderClosedState, useTransitions);
		}
	}
}
