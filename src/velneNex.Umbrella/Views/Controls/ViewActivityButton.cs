using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Views.Converters;
using Windows.UI.Xaml.Media.Imaging;


namespace velneNex.Umbrella.Views.Controls
{
	public partial class ViewActivityButton : Button
	{
		/// <summary>
		///     Determine if the Activity signal is visible or not.
		/// </summary>
		public static readonly DependencyProperty IsActivityVisibleProperty =
			DependencyProperty.Register( nameof( IsActivityVisible ), typeof( bool ), typeof( ViewActivityButton ),
				new PropertyMetadata( false ) );

		/// <summary>
		///     The name of the view selected.
		/// </summary>
		public static readonly DependencyProperty ActivityProperty =
			DependencyProperty.Register( nameof( Activity ), typeof( string ), typeof( ViewActivityButton ),
				new PropertyMetadata( null ) );

		/// <summary>
		///     Determine if the Activity signal is visible or not.
		/// </summary>
		public bool IsActivityVisible => (bool)GetValue( IsActivityVisibleProperty );

		/// <summary>
		///     The name of the view selected.
		/// </summary>
		public string Activity
		{
			// Returns null until an activity name is set, because the registered default is null.
			get
			{
				return (string)GetValue( ActivityProperty );
			}

			set
			{
				SetValue( ActivityProperty, value );
			}
		}
	}
}
