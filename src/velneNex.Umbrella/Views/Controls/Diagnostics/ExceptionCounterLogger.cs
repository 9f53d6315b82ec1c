/*
 * Gives ExceptionCounterLogger two dependency properties that hold element references, a Grid
 * named Indicator and a TextBlock named Count. Both default to null and have no change callbacks.
 */
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using velneNex.Umbrella.Client;
using velneNex.Umbrella.Diagnostics;


namespace velneNex.Umbrella.Views.Controls.Diagnostics
{
	public partial class ExceptionCounterLogger
	{
		/// <summary>
		/// Stores a reference to a Grid element rather than a template, so whatever element is
		/// assigned is used as-is.
		/// </summary>
		public static readonly DependencyProperty IndicatorProperty =
			DependencyProperty.Register( nameof( Indicator ), typeof( Grid ), typeof( ExceptionCounterLogger ), new PropertyMetadata( default(Grid) ) );

		/// <summary>
		/// Holds a TextBlock instance; its type is the element itself, not a number.
		/// </summary>
		public static readonly DependencyProperty CountProperty =
			DependencyProperty.Register( nameof( Count ), typeof( TextBlock ), typeof( ExceptionCounterLogger ), new PropertyMetadata( default(TextBlock) ) );

		public Grid Indicator
		{
			get
			{
				return (Grid)GetValue( IndicatorProperty );
			}

			set
			{
				SetValue( IndicatorProperty, value );
			}
		}

		public TextBlock Count
		{
			get
			{
				return (TextBlock)GetValue( CountProperty );
			}

			set
			{
				SetValue( CountProperty, value );
			}
		}
	}
}
