using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Extensions methods for controls.
	/// </summary>
	public static class ControlExtensions
	{
		/// <summary>
		/// Explicitly sets input focus to the control.
		/// </summary>
		/// <param name="control"></param>
		public static void Focus(this Control control)
		{
			// Programmatic focus state is used since the focus comes from code rather than from
			// touch or keyboard input.
			control.Focus(FocusState.Programmatic);
		}
	}
}
