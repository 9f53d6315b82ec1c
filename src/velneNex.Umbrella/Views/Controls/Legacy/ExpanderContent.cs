/*
 * Declares the IsExpanded flag of the legacy ExpanderContent and names the visibility element and
 * the open and closed visual states its template provides.
 */
using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Controls.Legacy
{
	[TemplatePart( Name = PART_ExpanderVisibilityContent, Type = typeof ( Object ) )]
	[TemplatePart( Name = PART_ExpanderOpenState, Type = typeof ( VisualState ) )]
	[TemplatePart( Name = PART_ExpanderClosedState, Type = typeof ( VisualState ) )]
	public partial class ExpanderContent
	{
		/// <summary>
		/// Defaults to false and has no change callback.
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register( nameof( IsExpanded ), typeof( bool ), typeof( ExpanderContent ), new PropertyMetadata( false ) );

		public bool IsExpanded
		{
			get
			{
				return (bool)GetValue( IsExpandedProperty );
			}

			set
			{
				SetValue( IsExpandedProperty, value );
			}
		}
	}
}
