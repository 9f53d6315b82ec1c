using System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;


namespace velneNex.Umbrella.Views.Controls
{
	public partial class IfDataContext
	{
		/// <summary>
		/// Defines the Content used when IPresenter has data.
		/// </summary>
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register( nameof( Content ), typeof( FrameworkElement ), typeof( IfDataContext ),
				new PropertyMetadata( null, ( d, e ) => ( d as IfDataContext )?.OnContentChanged( e ) ) );

		/// <summary>
		/// Defines the Template used when IPresenter has no value.
		/// </summary>
		public static readonly DependencyProperty WaitingTemplateProperty =
			DependencyProperty.Register( nameof( WaitingTemplate ), typeof( DataTemplate ), typeof( IfDataContext ),
				new PropertyMetadata( null, ( d, e ) => ( d as IfDataContext )?.OnWaitingTemplateChanged( e ) ) );

		/// <summary>
		/// Specifies if this class interacts with global Progress IndicatorUsed with WaitingTemplate.
		/// </summary>
		public static readonly DependencyProperty RegisterOnGlobalProgressProperty =
			DependencyProperty.Register( nameof( RegisterOnGlobalProgress ), typeof( bool ), typeof( IfDataContext ), new PropertyMetadata( true ) );

		/// <summary>
		/// Some times, background values are ready before UI thread. This define how long we wait before switching to full display of given Waiting status
		/// Setting this value to a significant delay will prevent UI flickering if some other event has already sent a Presenter properly updated.
		/// </summary>
		public static readonly DependencyProperty DelayProperty =
			DependencyProperty.Register( nameof( Delay ), typeof( TimeSpan ), typeof( IfDataContext ), new PropertyMetadata( TimeSpan.Zero ) );

		/// <summary>
		/// Indicates whether the Presenter content must automatically force a layout update when data is available.
		/// </summary>
		public static readonly DependencyProperty InvalidateLayoutOnChangeProperty =
			DependencyProperty.Register( nameof( InvalidateLayoutOnChange ), typeof( bool ), typeof( IfDataContext ),
				new PropertyMetadata( false ) );

		/// <summary>
		/// Gets or sets the Content used when IPresenter has data.
		/// </summary>
		public FrameworkElement Content
		{
			// Only a FrameworkElement can be set here, not any object, because the property is
			// typed that way.
			get
			{
				return (FrameworkElement)GetValue( ContentProperty );
			}
			set
			{
				SetValue( ContentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the Template used when IPresenter has no value.
		/// </summary>
		public DataTemplate WaitingTemplate
		{
			get
			{
				return (DataTemplate)GetValue( WaitingTemplateProperty );
			}
			set
			{
				SetValue( WaitingTemplateProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this class interacts with global Progress IndicatorUsed with WaitingTemplate.
		/// </summary>
		public bool RegisterOnGlobalProgress
		{
			get
			{
				return (bool)GetValue( RegisterOnGlobalProgressProperty );
			}
			set
			{
				SetValue( RegisterOnGlobalProgressProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets Some times, background values are ready before UI thread. This define how long we wait before switching to full display of given Waiting status
		/// Setting this value to a significant delay will prevent UI flickering if some other event has already sent a Presenter properly updated.
		/// </summary>
		public TimeSpan Delay
		{
			get
			{
				return (TimeSpan)GetValue( DelayProperty );
			}
			// The default is TimeSpan.Zero, so there is no wait unless a delay is set.
			set
			{
				SetValue( DelayProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to indicate whether the Presenter content must automatically force a layout update when data is available.
		/// </summary>
		public bool InvalidateLayoutOnChange
		{
			get
			{
				return (bool)GetValue( InvalidateLayoutOnChangeProperty );
			}
			// Defaults to false, so no extra layout update is forced unless this is enabled.
			set
			{
				SetValue( InvalidateLayoutOnChangeProperty, value );
			}
		}
	}
}
