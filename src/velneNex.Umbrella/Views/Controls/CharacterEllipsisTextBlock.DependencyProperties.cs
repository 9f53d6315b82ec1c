/*
 * Declares CharacterEllipsisTextBlock's Text, LineHeight, LineStackingStrategy and
 * TrailingCharacterCount dependency properties, each with a CLR wrapper that reads and writes
 * through GetValue and SetValue; none of these registrations has a change callback.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;

namespace velneNex.Umbrella.Views.Controls
{
	public partial class CharacterEllipsisTextBlock
	{
		/// <summary>
		/// The default is null; measuring treats a null Text as an empty string.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register( nameof( Text ), typeof( string ), typeof( CharacterEllipsisTextBlock ),
				new PropertyMetadata( default(string) ) );

		//Note: Line Height and stacking strategy can not be propagated from Base when applying on a derived control.
		public static readonly DependencyProperty LineHeightProperty =
			DependencyProperty.Register( nameof( LineHeight ), typeof( double ), typeof( CharacterEllipsisTextBlock ),
				new PropertyMetadata( Double.NaN ) );

		/// <summary>
		/// Defaults to MaxHeight, the same starting value the LineHeight note refers to for derived
		/// controls.
		/// </summary>
		public static readonly DependencyProperty LineStackingStrategyProperty =
			DependencyProperty.Register( nameof( LineStackingStrategy ), typeof( LineStackingStrategy ), typeof( CharacterEllipsisTextBlock ),
				new PropertyMetadata( LineStackingStrategy.MaxHeight ) );

		/// <summary>
		/// The default 0 leaves no trailing characters after the ellipsis; when measuring, the
		/// value is clamped between 0 and the text length, so negative or oversized counts are
		/// accepted here.
		/// </summary>
		public static readonly DependencyProperty TrailingCharacterCountProperty =
			DependencyProperty.Register( nameof( TrailingCharacterCount ), typeof( int ), typeof( CharacterEllipsisTextBlock ),
				new PropertyMetadata( 0 ) );


		public string Text
		{
			get
			{
				return (string)GetValue( TextProperty );
			}

			set
			{
				SetValue( TextProperty, value );
			}
		}

		/// <summary>
		/// The default is NaN rather than 0.
		/// </summary>
		public double LineHeight
		{
			get
			{
				return (double)GetValue( LineHeightProperty );
			}

			set
			{
				SetValue( LineHeightProperty, value );
			}
		}

		public LineStackingStrategy LineStackingStrategy
		{
			get
			{
				return (LineStackingStrategy)GetValue( LineStackingStrategyProperty );
			}

			set
			{
				SetValue( LineStackingStrategyProperty, value );
			}
		}

		/// <summary>
		/// The setter does no range check, so any int passes through; the ellipsis measuring code
		/// clamps it when it is used.
		/// </summary>
		public int TrailingCharacterCount
		{
			get
			{
				return (int)GetValue( TrailingCharacterCountProperty );
			}

			set
			{
				SetValue( TrailingCharacterCountProperty, value );
			}
		}
	}
}
