using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Shapes;
using velneNex.Umbrella.Views.Converters;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Core;


namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Supported snapping points, combine multiple values with the binary '|' to support multiple points.
	/// </summary>
	[Flags]
	public enum SnapPoint
	{
		/// <summary>
		/// Do not snap.
		/// </summary>
		None = 0,
		
		/// <summary>
		/// Snaps to the left when user stops swiping close from it. 
		/// </summary>
		NearShort = 1 << 0,

		/// <summary>
		/// Snaps to the left when user stops swiping in the vincinity of it. 
		/// </summary>
		NearExtra = 1 << 1,

		/// <summary>
		/// Snaps to a value defined by SnapPointFunction.
		/// </summary>
		Function = 1 << 30,

		/// <summary>
		/// Bit that defines the 'gravity' to the parent, works in conjuction with NearParent
		/// </summary>
		ParentGravity = 1 << 31
	}

	/// <summary>
	/// Wrapped content of a Swipable Control.
	/// </summary>
	public partial class SwipableControl : ContentControl
	{
		/// <summary>
		/// Snap point to be used a short 'swipe'. 
		/// </summary>
		public static readonly DependencyProperty NearShortSnapPointProperty =
			DependencyProperty.Register( nameof( NearShortSnapPoint ), typeof( SnapPoint ), typeof( SwipableControl ),
				new PropertyMetadata( SnapPoint.None ) );

		/// <summary>
		/// Snap point to be used a short 'swipe +'. 
		/// </summary>
		public static readonly DependencyProperty NearExtraSnapPointProperty =
			DependencyProperty.Register( nameof( NearExtraSnapPoint ), typeof( SnapPoint ), typeof( SwipableControl ),
				new PropertyMetadata( SnapPoint.None ) );

		/// <summary>
		/// Command executed when Short snap is reached with swipe.
		/// </summary>
		public static readonly DependencyProperty NearShortSwipedCommandProperty =
			DependencyProperty.Register( nameof( NearShortSwipedCommand ), typeof( ICommand ), typeof( SwipableControl ),
				new PropertyMetadata( null ) );

		/// <summary>
		/// Cammand executed when Long snap point is reached with swipe.
		/// </summary>
		public static readonly DependencyProperty NearLongSwipedCommandProperty =
			DependencyProperty.Register( nameof( NearLongSwipedCommand ), typeof( ICommand ), typeof( SwipableControl ),
				new PropertyMetadata( null ) );

		/// <summary>
		/// Enables/Disables automatically resetting the widget to 0 after command is executed.
		/// </summary>
		public static readonly DependencyProperty AutoResetProperty =
			DependencyProperty.Register( nameof(AutoReset), typeof( bool ), typeof( SwipableControl ),
				new PropertyMetadata( true ) );

		/// <summary>
		/// Enables/Disables resetting on DataContext change.
		/// </summary>
		public static readonly DependencyProperty AutoResetOnDataContextChangedProperty =
			DependencyProperty.Register( nameof(AutoResetOnDataContextChanged), typeof( bool ), typeof( SwipableControl ),
				new PropertyMetadata( false ) );

		/// <summary>
		/// Current panel swiping state.
		/// </summary>
		public static readonly DependencyProperty SwipeStateProperty =
			DependencyProperty.Register( nameof(SwipeState), typeof( SwipingState ), typeof( SwipableControl ),
				new PropertyMetadata( SwipingState.Resting ) );

		/// <summary>
		/// Enables/Disables automatically resetting on tap.
		/// </summary>
		public static readonly DependencyProperty IsResetOnTapProperty =
			DependencyProperty.Register( nameof(IsResetOnTap), typeof( bool ), typeof( SwipableControl ),
				new PropertyMetadata( false ) );

		/// <summary>
		/// Snap point to use when user stops swiping close from it.
		/// </summary>
		public SnapPoint NearShortSnapPoint
		{
			// The getter casts unconditionally, so the stored value must always be a SnapPoint;
			// the default is SnapPoint.None.
			get
			{
				return (SnapPoint)GetValue( NearShortSnapPointProperty );
			}

			// Several SnapPoint flags can be combined here with '|', since the enum is marked
			// [Flags].
			set
			{
				SetValue( NearShortSnapPointProperty, value );
			}
		}

		/// <summary>
		/// Snap point to use when user stops swiping in the vincinity of it.
		/// </summary>
		public SnapPoint NearExtraSnapPoint
		{
			get
			{
				return (SnapPoint)GetValue( NearExtraSnapPointProperty );
			}

			set
			{
				SetValue( NearExtraSnapPointProperty, value );
			}
		}

		/// <summary>
		/// Command executed when Short snap is reached with swipe.
		/// </summary>
		public ICommand NearShortSwipedCommand
		{
			// Returns null unless a command has been set, because the registered default is null.
			get
			{
				return (ICommand)GetValue( NearShortSwipedCommandProperty );
			}

			set
			{
				SetValue( NearShortSwipedCommandProperty, value );
			}
		}

		/// <summary>
		/// Cammand executed when Long snap point is reached with swipe.
		/// </summary>
		public ICommand NearLongSwipedCommand
		{
			get
			{
				return (ICommand)GetValue( NearLongSwipedCommandProperty );
			}

			set
			{
				SetValue( NearLongSwipedCommandProperty, value );
			}
		}

		/// <summary>
		/// Enables/Disables automatically resetting the widget to 0 after command is executed.
		/// </summary>
		public bool AutoReset
		{
			// Defaults to true, so the control resets to 0 after a command runs unless this is
			// turned off.
			get
			{
				return (bool)GetValue( AutoResetProperty );
			}

			set
			{
				SetValue( AutoResetProperty, value );
			}
		}

		/// <summary>
		/// Enables/Disables resetting on DataContext change.
		/// </summary>
		public bool AutoResetOnDataContextChanged
		{
			// Defaults to false, so a DataContext change leaves the swipe position as it is unless
			// this is enabled.
			get
			{
				return (bool)GetValue( AutoResetOnDataContextChangedProperty );
			}

			set
			{
				SetValue( AutoResetOnDataContextChangedProperty, value );
			}
		}

		/// <summary>
		/// Current panel swiping state.
		/// </summary>
		public SwipingState SwipeState
		{
			// Starts as SwipingState.Resting, which is the registered default.
			get
			{
				return (SwipingState)GetValue( SwipeStateProperty );
			}

			set
			{
				SetValue( SwipeStateProperty, value );
			}
		}

		/// <summary>
		/// Enables/Disables automatically resetting on tap.
		/// </summary>
		public bool IsResetOnTap
		{
			// Defaults to false, so tapping does not reset the control unless this is enabled.
			get
			{
				return (bool)GetValue( IsResetOnTapProperty );
			}

			set
			{
				SetValue( IsResetOnTapProperty, value );
			}
		}
	}
}
