using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Views.Converters.Legacy;

namespace velneNex.Umbrella.Views.Controls
{
	public partial class AsyncValuePresenter
	{
		#region DependencyProperty

		/// <summary>
		/// Holds no template until one is set; the default is null.
		/// </summary>
		public static readonly DependencyProperty ValueTemplateProperty =
			DependencyProperty.Register( nameof( ValueTemplate ), typeof( DataTemplate ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplate) ) );

		/// <summary>
		/// Defaults to true, so a loading view is shown at first instead of the empty message and
		/// empty template.
		/// </summary>
		public static readonly DependencyProperty ShowLoadingOnInitProperty =
			DependencyProperty.Register( nameof( ShowLoadingOnInit ), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( true ) );

		public static readonly DependencyProperty WaitingTemplateProperty =
			DependencyProperty.Register( nameof( WaitingTemplate ), typeof( DataTemplate ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplate) ) );

		public static readonly DependencyProperty RefreshingTemplateProperty =
			DependencyProperty.Register( nameof( RefreshingTemplate ), typeof( DataTemplate ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplate) ) );

		public static readonly DependencyProperty ErrorTemplateProperty =
			DependencyProperty.Register( nameof( ErrorTemplate ), typeof( DataTemplate ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplate) ) );

		public static readonly DependencyProperty EmptyTemplateProperty =
			DependencyProperty.Register( nameof( EmptyTemplate ), typeof( DataTemplate ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplate) ) );

		public static readonly DependencyProperty WaitingMessageProperty =
			DependencyProperty.Register( nameof( WaitingMessage ), typeof( string ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(string) ) );

		public static readonly DependencyProperty RefreshingMessageProperty =
			DependencyProperty.Register( nameof( RefreshingMessage ), typeof( string ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(string) ) );

		public static readonly DependencyProperty ErrorMessageProperty =
			DependencyProperty.Register( nameof( ErrorMessage ), typeof( string ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(string) ) );

		public static readonly DependencyProperty ValueTemplateSelectorProperty =
			DependencyProperty.Register( nameof( ValueTemplateSelector ), typeof( DataTemplateSelector ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplateSelector) ) );

		public static readonly DependencyProperty ErrorTemplateSelectorProperty =
			DependencyProperty.Register( nameof( ErrorTemplateSelector ), typeof( DataTemplateSelector ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(DataTemplateSelector) ) );

		public static readonly DependencyProperty EmptyMessageProperty =
			DependencyProperty.Register( nameof( EmptyMessage ), typeof( string ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(string) ) );

		/// <remarks>
		/// In contrary with other ItemPresenter, this one is not pointing to the IIsBinding.
		/// </remarks>
		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register( nameof( DataSource ), typeof( object ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(object), ( d, e ) => ( (AsyncValuePresenter)d ).OnDataSourceChanged( e ) ) );

		public static readonly DependencyProperty LastValueProperty =
			DependencyProperty.Register( nameof( LastValue ), typeof( object ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(object) ) );

		public static readonly DependencyProperty LastErrorProperty =
			DependencyProperty.Register( nameof( LastError ), typeof( object ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(object) ) );

		/// <summary>
		/// Starts as AsyncValueDataState.NotSet. Every change calls UpdateCommonStates, so the
		/// visual state follows DataState; the 'as' cast skips the call for any other sender type.
		/// </summary>
		public static readonly DependencyProperty DataStateProperty =
			DependencyProperty.Register( nameof( DataState ), typeof( AsyncValueDataState ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( AsyncValueDataState.NotSet, ( d, e ) => (d as AsyncValuePresenter)?.UpdateCommonStates() ) );

		/// <summary>
		/// Defaults to false, so the refreshing state is used only when this is enabled.
		/// </summary>
		public static readonly DependencyProperty UseRefreshingStateProperty =
			DependencyProperty.Register( nameof( UseRefreshingState ), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( false ) );

		/// <remarks>
		/// We must set Dispatcher priority to CoreDispatcherPriority.High, otherwise new dataContext is not set correctly
		/// </remarks>
		public static readonly DependencyProperty BindingPriorityProperty =
			DependencyProperty.Register( nameof( BindingPriority ), typeof( CoreDispatcherPriority ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( CoreDispatcherPriority.High ) );

		/// <summary>
		/// Holds no decorator until one is set; the default is null.
		/// </summary>
		public static readonly DependencyProperty ValueControlDecoratorProperty =
	DependencyProperty.Register( nameof(ValueControlDecorator), typeof( IControlDecorator ), typeof( AsyncValuePresenter ),
		new PropertyMetadata(
			default( IControlDecorator ) ) );

		/// <summary>
		/// Defaults to true, so the value template can be reused when the data changes unless this
		/// is turned off.
		/// </summary>
		public static readonly DependencyProperty CanReuseValueTemplateOnDataChangedProperty =
			DependencyProperty.Register( nameof( CanReuseValueTemplateOnDataChanged ), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( true ) );

		/// <summary>
		/// Defaults to false, so the last value width is not kept unless this is enabled.
		/// </summary>
		public static readonly DependencyProperty PreserveLastValueWidthProperty =
			DependencyProperty.Register( nameof( PreserveLastValueWidth ), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(bool) ) );

		public static readonly DependencyProperty PreserveLastValueHeightProperty =
			DependencyProperty.Register( nameof( PreserveLastValueHeight ), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// Defaults to 0.0; this width applies only while PreserveLastValueWidth is true and there
		/// is no last value.
		/// </summary>
		public static readonly DependencyProperty InitialWidthProperty =
			DependencyProperty.Register( nameof( InitialWidth ), typeof( double ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( 0.0 ) );

		/// <summary>
		/// Defaults to 0.0; this height applies only while PreserveLastValueHeight is true and
		/// there is no last value.
		/// </summary>
		public static readonly DependencyProperty InitialHeightProperty =
			DependencyProperty.Register( nameof( InitialHeight ), typeof( double ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( 0.0 ) );

		/// <summary>
		/// Defaults to false, so animations run unless this is turned off.
		/// </summary>
		public static readonly DependencyProperty IsAnimationDisabledProperty =
			DependencyProperty.Register( nameof(IsAnimationDisabled), typeof( bool ), typeof( AsyncValuePresenter ),
				new PropertyMetadata( false ) );

		#endregion

		/// <summary>
		/// Data template used to create the content on this view.
		/// </summary>
		public DataTemplate ValueTemplate
		{
			get
			{
				return (DataTemplate)GetValue( ValueTemplateProperty );
			}

			set
			{
				SetValue( ValueTemplateProperty, value );
			}
		}

		/// <summary>
		///  If set to True, DataContext not running will display a Loading widget it will not display EmptyMessage and empty template
		/// </summary>
		public bool ShowLoadingOnInit
		{
			get
			{
				return (bool)GetValue( ShowLoadingOnInitProperty );
			}

			set
			{
				SetValue( ShowLoadingOnInitProperty, value );
			}
		}

		/// <summary>
		/// Data template used when DataContext is not running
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
		/// Data template used when DataContext is refreshing
		/// </summary>
		public DataTemplate RefreshingTemplate
		{
			get
			{
				return (DataTemplate)GetValue( RefreshingTemplateProperty );
			}

			set
			{
				SetValue( RefreshingTemplateProperty, value );
			}
		}

		/// <summary>
		/// Data template used when DataContext has an error
		/// </summary>
		public DataTemplate ErrorTemplate
		{
			get
			{
				return (DataTemplate)GetValue( ErrorTemplateProperty );
			}

			set
			{
				SetValue( ErrorTemplateProperty, value );
			}
		}

		/// <summary>
		/// Data template used when the DataContext does not have data
		/// </summary>
		public DataTemplate EmptyTemplate
		{
			get
			{
				return (DataTemplate)GetValue( EmptyTemplateProperty );
			}

			set
			{
				SetValue( EmptyTemplateProperty, value );
			}
		}

		/// <summary>
		/// Message used when state is Waiting.
		/// </summary>
		public string WaitingMessage
		{
			get
			{
				return (string)GetValue( WaitingMessageProperty );
			}

			set
			{
				SetValue( WaitingMessageProperty, value );
			}
		}

		/// <summary>
		/// Message used when state is Refreshing.
		/// </summary>
		public string RefreshingMessage
		{
			get
			{
				return (string)GetValue( RefreshingMessageProperty );
			}

			set
			{
				SetValue( RefreshingMessageProperty, value );
			}
		}

		/// <summary>
		/// Message used when state is Error.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return (string)GetValue( ErrorMessageProperty );
			}

			set
			{
				SetValue( ErrorMessageProperty, value );
			}
		}

		/// <summary>
		/// Template Selector to be used for setting the ValueTemplates.
		/// </summary>
		public DataTemplateSelector ValueTemplateSelector
		{
			get
			{
				return (DataTemplateSelector)GetValue( ValueTemplateSelectorProperty );
			}

			set
			{
				SetValue( ValueTemplateSelectorProperty, value );
			}
		}

		/// <summary>
		/// Template Selector to be used for setting the Error Templates.
		/// </summary>
		public DataTemplateSelector ErrorTemplateSelector
		{
			get
			{
				return (DataTemplateSelector)GetValue( ErrorTemplateSelectorProperty );
			}

			set
			{
				SetValue( ErrorTemplateSelectorProperty, value );
			}
		}

		/// <summary>
		/// Message used when the DataContext does not have data
		/// </summary>
		public string EmptyMessage
		{
			get
			{
				return (string)GetValue( EmptyMessageProperty );
			}

			set
			{
				SetValue( EmptyMessageProperty, value );
			}
		}

		/// <summary>
		/// Contains the DataContext result
		/// </summary>
		/// <remarks>
		///  In contrary with other ItemPresenter, this one is not pointing to the IIsBinding.
		/// </remarks>
		public object DataSource
		{
			get
			{
				return (object)GetValue( DataSourceProperty );
			}

			set
			{
				SetValue( DataSourceProperty, value );
			}
		}

		/// <summary>
		/// Per the PreserveLastValueWidth and PreserveLastValueHeight notes, this is only updated
		/// while one of those settings is enabled.
		/// </summary>
		public object LastValue
		{
			get
			{
				return (object)GetValue( LastValueProperty );
			}

			set
			{
				SetValue( LastValueProperty, value );
			}
		}

		/// <summary>
		/// Typed as object, so the error is not limited to Exception; the default is null.
		/// </summary>
		public object LastError
		{
			get
			{
				return (object)GetValue( LastErrorProperty );
			}

			set
			{
				SetValue( LastErrorProperty, value );
			}
		}

		/// <summary>
		/// State of the DataContext result.
		/// </summary>
		public AsyncValueDataState DataState
		{
			get
			{
				return (AsyncValueDataState)GetValue( DataStateProperty );
			}

			set
			{
				SetValue( DataStateProperty, value );
			}
		}

		/// <summary>
		/// Enable the refreshing visual state when using as a drop-in replacement for other types
		/// </summary>
		public bool UseRefreshingState
		{
			get
			{
				return (bool)GetValue( UseRefreshingStateProperty );
			}

			set
			{
				SetValue( UseRefreshingStateProperty, value );
			}
		}

		/// <summary>
		/// Priority of the dispatcher when monitoring DataContext changes.
		/// </summary>
		public CoreDispatcherPriority BindingPriority
		{
			// Lowering this from the High default affects when the new DataContext is applied, as
			// the remark on BindingPriorityProperty notes.
			get
			{
				return (CoreDispatcherPriority)GetValue( BindingPriorityProperty );
			}

			set
			{
				SetValue( BindingPriorityProperty, value );
			}
		}

		public IControlDecorator ValueControlDecorator
		{
			get
			{
				return (IControlDecorator)GetValue( ValueControlDecoratorProperty );
			}

			set
			{
				SetValue( ValueControlDecoratorProperty, value );
			}
		}

		public bool CanReuseValueTemplateOnDataChanged
		{
			get
			{
				return (bool)GetValue( CanReuseValueTemplateOnDataChangedProperty );
			}

			set
			{
				SetValue( CanReuseValueTemplateOnDataChangedProperty, value );
			}
		}

		/// <summary>
		/// Use the last value width for the size of the presenter. If this setting is disabled, LastValue will not be updated.
		/// </summary>
		public bool PreserveLastValueWidth
		{
			get
			{
				return (bool)GetValue( PreserveLastValueWidthProperty );
			}

			set
			{
				SetValue( PreserveLastValueWidthProperty, value );
			}
		}

		/// <summary>
		/// Use the last value height for the size of the presenter. If this setting is disabled, LastValue will not be updated.
		/// </summary>
		public bool PreserveLastValueHeight
		{
			get
			{
				return (bool)GetValue( PreserveLastValueHeightProperty );
			}

			set
			{
				SetValue( PreserveLastValueHeightProperty, value );
			}
		}

		/// <summary>
		/// Used when PreserveLastValueWidth is true and there is no Last value found.
		/// </summary>
		public double InitialWidth
		{
			get
			{
				return (double)GetValue( InitialWidthProperty );
			}

			set
			{
				SetValue( InitialWidthProperty, value );
			}
		}

		/// <summary>
		/// Used when PreserveLastValueHeight is true and there is no Last value found.
		/// </summary>
		public double InitialHeight
		{
			get
			{
				return (double)GetValue( InitialHeightProperty );
			}

			set
			{
				SetValue( InitialHeightProperty, value );
			}
		}

		/// <summary>
		///  Global Settings for Animation
		/// </summary>
		public bool IsAnimationDisabled
		{
			get
			{
				return (bool)GetValue( IsAnimationDisabledProperty );
			}

			set
			{
				SetValue( IsAnimationDisabledProperty, value );
			}
		}
	}
}
