using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using velneNex.Umbrella.Presentation.Messaging.Show;

namespace velneNex.Umbrella.Views.Messaging.Show
{
	/// <summary>
	/// A Show Control.
	/// </summary>
	[TemplatePart(Name = DontAskAgainToggleButtonName, Type = typeof(ToggleButton))]
	public class ShowControl : Control
	{
		private const string DontAskAgainToggleButtonName = "PART_DontAskAgainToggleButton";
		private ToggleButton _dontAskAgain;

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// A missing toggle part is replaced by a detached button so Update never skips for
			// lack of it; visibility changes then have no visible effect.
			_dontAskAgain = GetTemplateChild(DontAskAgainToggleButtonName) as ToggleButton ?? new ToggleButton();
			Update();
		}

		private ShowViewModel ViewModel
		{
			get { return DataContext as ShowViewModel; }
		}

		private void Update()
		{
			// Runs only once both the template part and a ShowViewModel context exist; otherwise
			// it waits for the next template or context change.
			if(ViewModel == null || _dontAskAgain == null) return;

			_dontAskAgain.Visibility = ViewModel.CanPreventAskAgain
				? Visibility.Visible
				: Visibility.Collapsed;
		}

		/// <summary>
		/// Refreshes visibility when the view model changes after the template was applied.
		/// </summary>
		private void OnDataContextChanged(object snd, RoutedEventArgs e)
		{
			Update();
		}
	}
}
