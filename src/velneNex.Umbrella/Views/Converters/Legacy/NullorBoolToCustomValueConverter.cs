using Windows.Foundation.Collections;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
	public partial class NullorBoolToCustomValueConverter
	{
		/// <summary>
		/// Typed as object, so any value can be returned; with no value set the default is null.
		/// </summary>
		public static readonly DependencyProperty NotNullorTrueValueProperty =
			DependencyProperty.Register( nameof( NotNullorTrueValue ), typeof( object ), typeof( NullorBoolToCustomValueConverter ),
				new PropertyMetadata( default(object) ) );

		/// <summary>
		/// Typed as object; with no value set, the null or false case also yields null.
		/// </summary>
		public static readonly DependencyProperty NullorFalseValueProperty =
			DependencyProperty.Register( nameof( NullorFalseValue ), typeof( object ), typeof( NullorBoolToCustomValueConverter ),
				new PropertyMetadata( default(object) ) );

		/// <summary>
		///     Get or definition the value returned when the input value is not null or true
		/// </summary>
		public object NotNullorTrueValue
		{
			get
			{
				return (object)GetValue( NotNullorTrueValueProperty );
			}

			set
			{
				SetValue( NotNullorTrueValueProperty, value );
			}
		}

		/// <summary>
		///     Get or definition the value returned when the input value is null or false
		/// </summary>
		public object NullorFalseValue
		{
			get
			{
				return (object)GetValue( NullorFalseValueProperty );
			}

			set
			{
				SetValue( NullorFalseValueProperty, value );
			}
		}
	}
}
