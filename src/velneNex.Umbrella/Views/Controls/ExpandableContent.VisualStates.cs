using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Content shown whole (expanded) or shortened: its template has a main and a short visual
	/// state, the expanded state choosing between them.
	/// </summary>
	public partial class ExpandableContent : ContentControl
	{
		public const string PART_ExpanderVisibilityContent = "PART_ExpanderVisibilityContent";
		public const string PART_ExpanderMainState = "PART_ExpanderMainState";
		public const string PART_ExpanderShortState = "PART_ExpanderShortState";

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			UpdateVisibilityState(false);
		}

		private void UpdateVisibilityState()
		{
			UpdateVisibilityState(true);
		}

		private void UpdateVisibilityState(bool useTransitions)
		{
			VisualStateManager.GoToState(this, IsExpanded ? PART_ExpanderMainState : PART_ExpanderShortState, useTransitions);
		}
	}
}
