/*
 * Legacy ContentControl with an open state, header content, header template and an
 * AutoCloseOnUnload flag. All four are plain dependency properties with defaults of false or null
 * and no change callbacks, so changing them runs no code in this class.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Views.Converters;

namespace velneNex.Umbrella.Views.Controls.Legacy
{
	public partial class Expander : ContentControl
	{
		/// <summary>
		/// Specifies whether the current state is Opened or Closed.
		/// </summary>
		public static readonly DependencyProperty IsOpenedProperty =
			DependencyProperty.Register( nameof( IsOpened ), typeof( bool ), typeof( Expander ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// Holds the header object, which HeaderTemplate renders; the default is null.
		/// </summary>
		public static readonly DependencyProperty HeaderContentProperty =
			DependencyProperty.Register( nameof( HeaderContent ), typeof( object ), typeof( Expander ), new PropertyMetadata( default(object) ) );

		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register( nameof( HeaderTemplate ), typeof( DataTemplate ), typeof( Expander ),
				new PropertyMetadata( default(DataTemplate) ) );

		/// <summary>
		/// Defaults to false and has no callback; no code in this class reads it.
		/// </summary>
		public static readonly DependencyProperty AutoCloseOnUnloadProperty =
			DependencyProperty.Register( nameof( AutoCloseOnUnload ), typeof( bool ), typeof( Expander ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// Specifies whether the current state is Opened or Closed.
		/// </summary>
		public bool IsOpened
		{
			get
			{
				return (bool)GetValue( IsOpenedProperty );
			}

			set
			{
				SetValue( IsOpenedProperty, value );
			}
		}

		/// <summary>
		/// Content of the header.
		/// </summary>
		public object HeaderContent
		{
			get
			{
				return (object)GetValue( HeaderContentProperty );
			}

			set
			{
				SetValue( HeaderContentProperty, value );
			}
		}

		/// <summary>
		/// DataTemplate for the header content
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			get
			{
				return (DataTemplate)GetValue( HeaderTemplateProperty );
			}

			set
			{
				SetValue( HeaderTemplateProperty, value );
			}
		}

		/// <summary>
		/// Wrapper around AutoCloseOnUnloadProperty; it does no validation and raises no events of
		/// its own.
		/// </summary>
		public bool AutoCloseOnUnload
		{
			get
			{
				return (bool)GetValue( AutoCloseOnUnloadProperty );
			}

			set
			{
				SetValue( AutoCloseOnUnloadProperty, value );
			}
		}
	}
}
