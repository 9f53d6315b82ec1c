using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Views.Converters;

namespace velneNex.Umbrella.Views.Controls
{
	public partial class Expander
	{
		/// <summary>
		/// Specifies whether the current state is Opened or Closed.
		/// </summary>
		public static readonly DependencyProperty IsOpenedProperty =
			DependencyProperty.Register( nameof( IsOpened ), typeof( bool ), typeof( Expander ),
				new PropertyMetadata( default(bool), ( d, e ) => (d as Expander)?.OnIsOpenedChanged() ) );

		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register( nameof( Header ), typeof( object ), typeof( Expander ), new PropertyMetadata( default(object) ) );

		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register( nameof( HeaderTemplate ), typeof( DataTemplate ), typeof( Expander ),
				new PropertyMetadata( default(DataTemplate) ) );

		/// <summary>
		/// Defaults to 0.0 because default(double) is used.
		/// </summary>
		public static readonly DependencyProperty PresenterHeightProperty =
			DependencyProperty.Register( nameof( PresenterHeight ), typeof( double ), typeof( Expander ),
				new PropertyMetadata( default(double) ) );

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
		public object Header
		{
			get
			{
				return (object)GetValue( HeaderProperty );
			}

			set
			{
				SetValue( HeaderProperty, value );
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
		/// Height of the content presenter.
		/// </summary>
		public double PresenterHeight
		{
			get
			{
				return (double)GetValue( PresenterHeightProperty );
			}

			set
			{
				SetValue( PresenterHeightProperty, value );
			}
		}
	}
}
