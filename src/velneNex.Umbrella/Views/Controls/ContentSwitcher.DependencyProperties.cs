using System.Reactive.Linq;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// A control that displays content based on the control's
	/// active and visibility state.
	/// </summary>
	public partial class ContentSwitcher
	{
		/// <summary>
		/// The content that will be displayed
		/// </summary>
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register( nameof( Content ), typeof( object ), typeof( ContentSwitcher ),
				new PropertyMetadata( null, ( d, e ) => ( (ContentSwitcher)d ).OnContentChanged() ) );

		public static readonly DependencyProperty OtherContentSwitcherProperty =
			DependencyProperty.Register( nameof( OtherContentSwitcher ), typeof( ContentSwitcher ), typeof( ContentSwitcher ),
				new PropertyMetadata( null ) );

		/// <summary>
		/// Defaults to false, so no content is shown until this is activated.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty =
			DependencyProperty.Register( nameof( IsActive ), typeof( bool ), typeof( ContentSwitcher ),
				new PropertyMetadata( false ) );

		/// <summary>
		/// Defaults to false, so the DataContext is replaced unless this is enabled.
		/// </summary>
		public static readonly DependencyProperty KeepOriginalDataContextProperty =
			DependencyProperty.Register( nameof( KeepOriginalDataContext ), typeof( bool ), typeof( ContentSwitcher ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// The content that will be displayed
		/// </summary>
		public object Content
		{
			get
			{
				return (object)GetValue( ContentProperty );
			}

			set
			{
				SetValue( ContentProperty, value );
			}
		}

		public ContentSwitcher OtherContentSwitcher
		{
			get
			{
				return (ContentSwitcher)GetValue( OtherContentSwitcherProperty );
			}

			set
			{
				SetValue( OtherContentSwitcherProperty, value );
			}
		}

		/// <summary>
		/// Enabled or disables the binding of the control.
		/// </summary>
		/// <remarks>
		/// The control also bind to the parent visibility.
		/// </remarks>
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

		/// <summary>
		/// Indicates whether to retain or replace the DataContext when displayed object as direct child.
		/// </summary>
		public bool KeepOriginalDataContext
		{
			get
			{
				return (bool)GetValue( KeepOriginalDataContextProperty );
			}

			set
			{
				SetValue( KeepOriginalDataContextProperty, value );
			}
		}

		/// <summary>
		/// Matches visibility value when active and visible
		/// </summary>
		public Visibility SwitchToActive { get; } = Visibility.Visible;

		/// <summary>
		/// Matches visibility value when inactive or not visible
		/// </summary>
		public Visibility SwitchToInactive { get; } = Visibility.Collapsed;
	}
}
