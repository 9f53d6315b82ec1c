/*
 * Declares LoadingIndicator's IsActive request flag and its IsRunning status flag, both defaulting
 * to false.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Views.Converters;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Visible based on the IsActive property 
	/// </summary>
	public partial class LoadingIndicator
	{
		public static readonly DependencyProperty IsActiveProperty =
			DependencyProperty.Register( nameof( IsActive ), typeof( bool ), typeof( LoadingIndicator ),
				new PropertyMetadata( default(bool) ) );

		public static readonly DependencyProperty IsRunningProperty =
			DependencyProperty.Register( nameof( IsRunning ), typeof( bool ), typeof( LoadingIndicator ),
				new PropertyMetadata( default(bool) ) );

		public bool IsActive
		{
			get
			{
				return (bool)GetValue( IsActiveProperty );
			}

			set
			{
				SetValue( IsActiveProperty, value );
			}
		}

		public bool IsRunning
		{
			get
			{
				return (bool)GetValue( IsRunningProperty );
			}

			// The setter is private, so only the class itself can change IsRunning; outside
			// callers can only read it.
			private set
			{
				SetValue( IsRunningProperty, value );
			}
		}
	}
}
