/*
 * Declares the image control's dependency properties and the wrapper properties that read and
 * write them through GetValue and SetValue, so bindings, styles and animations can set them. Each
 * property starts at the default of its type: false, null or default(BitmapCreateOptions). Only
 * Source is registered with a change callback. Setting it passes the change, with its old and new
 * values, to OnSourceChanged. Setting any other property runs no code here; it only stores the
 * value.
 */
using System.Net.Http;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.Networking.BackgroundTransfer;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.System.Display;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Hosting;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using velneNex.Umbrella.Threading;
using velneNex.Umbrella.Views.Contracts;


namespace velneNex.Umbrella.Views.Controls
{
	public partial class ImageEx
	{
		/// <summary>
		/// No change callback is registered, so setting this while an image is shown runs no code
		/// here.
		/// </summary>
		public static readonly DependencyProperty UseAnimationsProperty =
			DependencyProperty.Register( nameof( UseAnimations ), typeof( bool ), typeof( ImageEx ),
				new PropertyMetadata( default(bool) ) );

		public static readonly DependencyProperty UseTargetSizeProperty =
			DependencyProperty.Register( nameof( UseTargetSize ), typeof( bool ), typeof( ImageEx ),
				new PropertyMetadata( default(bool) ) );

		public static readonly DependencyProperty UseTranslationAnimationProperty =
			DependencyProperty.Register( nameof( UseTranslationAnimation ), typeof( bool ), typeof( ImageEx ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// The default is spelled as false rather than default(bool); the value is the same as for
		/// the other flags.
		/// </summary>
		public static readonly DependencyProperty UseThumbnailProperty =
			DependencyProperty.Register( nameof( UseThumbnail ), typeof( bool ), typeof( ImageEx ),
				new PropertyMetadata( false ) );

		/// <summary>
		/// Null by default. The wrapper casts the stored value back to IImageProcessing, so only
		/// that type should be bound here.
		/// </summary>
		public static readonly DependencyProperty ImageProcessingProperty =
			DependencyProperty.Register( nameof( ImageProcessing ), typeof( IImageProcessing ), typeof( ImageEx ), new PropertyMetadata( null ) );

		/// <summary>
		/// Registered separately from ImageCreateOptions, with the same default, so either can be
		/// set without changing the other.
		/// </summary>
		public static readonly DependencyProperty DefaultImageCreateOptionsProperty =
			DependencyProperty.Register( nameof( DefaultImageCreateOptions ), typeof( BitmapCreateOptions ), typeof( ImageEx ),
				new PropertyMetadata( default(BitmapCreateOptions) ) );

		public static readonly DependencyProperty ImageCreateOptionsProperty =
			DependencyProperty.Register( nameof( ImageCreateOptions ), typeof( BitmapCreateOptions ), typeof( ImageEx ),
				new PropertyMetadata( default(BitmapCreateOptions) ) );

		public static readonly DependencyProperty ForceManualDownloadProperty =
			DependencyProperty.Register( nameof( ForceManualDownload ), typeof( bool ), typeof( ImageEx ),
				new PropertyMetadata( default(bool) ) );

		/// <summary>
		/// The callback casts the sender to ImageEx. This holds because the metadata belongs to a
		/// property whose owner is ImageEx. The type is object, so nothing here restricts or
		/// converts what is assigned, and checking the value is left to OnSourceChanged.
		/// </summary>
		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.Register( nameof( Source ), typeof( object ), typeof( ImageEx ),
				new PropertyMetadata( null, ( d, e ) => ( (ImageEx)d ).OnSourceChanged( e ) ) );

		/// <summary>
		/// Typed object like Source, so it also takes any value.
		/// </summary>
		public static readonly DependencyProperty DefaultSourceProperty =
			DependencyProperty.Register( nameof( DefaultSource ), typeof( object ), typeof( ImageEx ),
				new PropertyMetadata( null ) );

		/// <summary>
		/// Unlike Source and DefaultSource, this is typed ImageSource, so a binding must supply an
		/// ImageSource and not a string or Uri.
		/// </summary>
		public static readonly DependencyProperty ErrorImageSourceProperty =
			DependencyProperty.Register( nameof( ErrorImageSource ), typeof( ImageSource ), typeof( ImageEx ),
				new PropertyMetadata( null ) );

		/// <summary>
		/// Indicates whether animation are activated.
		/// </summary>
		public bool UseAnimations
		{
			get
			{
				// The unboxing cast succeeds because the property is registered as bool with a
				// bool default. Storing a value of another type through SetValue would make this
				// getter throw.
				return (bool)GetValue( UseAnimationsProperty );
			}

			set
			{
				SetValue( UseAnimationsProperty, value );
			}
		}

		/// <summary>
		/// Indicates whether the ImageEx must use the view width and height as decode size. 
		/// </summary>
		public bool UseTargetSize
		{
			get
			{
				return (bool)GetValue( UseTargetSizeProperty );
			}

			set
			{
				SetValue( UseTargetSizeProperty, value );
			}
		}

		/// <summary>
		/// Use Animation based on Translation property instead of opacity based.
		/// </summary>
		public bool UseTranslationAnimation
		{
			get
			{
				return (bool)GetValue( UseTranslationAnimationProperty );
			}

			set
			{
				SetValue( UseTranslationAnimationProperty, value );
			}
		}

		public bool UseThumbnail
		{
			get
			{
				return (bool)GetValue( UseThumbnailProperty );
			}

			set
			{
				SetValue( UseThumbnailProperty, value );
			}
		}

		public IImageProcessing ImageProcessing
		{
			get
			{
				return (IImageProcessing)GetValue( ImageProcessingProperty );
			}

			set
			{
				SetValue( ImageProcessingProperty, value );
			}
		}

		public BitmapCreateOptions DefaultImageCreateOptions
		{
			get
			{
				return (BitmapCreateOptions)GetValue( DefaultImageCreateOptionsProperty );
			}

			set
			{
				SetValue( DefaultImageCreateOptionsProperty, value );
			}
		}

		public BitmapCreateOptions ImageCreateOptions
		{
			get
			{
				return (BitmapCreateOptions)GetValue( ImageCreateOptionsProperty );
			}

			set
			{
				SetValue( ImageCreateOptionsProperty, value );
			}
		}

		/// <summary>
		/// Force the manual download even when not necessary. Used for Tests mostly otherwise do not set it to True.
		/// </summary>
		public bool ForceManualDownload
		{
			get
			{
				return (bool)GetValue( ForceManualDownloadProperty );
			}

			set
			{
				SetValue( ForceManualDownloadProperty, value );
			}
		}

		public object Source
		{
			get
			{
				// The cast to object only restates the return type; no value is converted.
				return (object)GetValue( SourceProperty );
			}

			set
			{
				SetValue( SourceProperty, value );
			}
		}

		/// <summary>
		/// Gets and sets an image to be used when there is nothing to display, like while the image is loading.
		/// </summary>
		public object DefaultSource
		{
			get
			{
				return (object)GetValue( DefaultSourceProperty );
			}

			set
			{
				SetValue( DefaultSourceProperty, value );
			}
		}

		/// <summary>
		/// Gets and sets an image to be used when there is a failing to download the image, DNS problems, network problems...etc.
		/// </summary>
		public ImageSource ErrorImageSource
		{
			get
			{
				return (ImageSource)GetValue( ErrorImageSourceProperty );
			}

			set
			{
				SetValue( ErrorImageSourceProperty, value );
			}
		}
	}
}
