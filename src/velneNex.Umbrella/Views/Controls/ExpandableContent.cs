/*
 * Declares ExpandableContent's expand state and the content and template of its expand button. Its
 * attributes also name three template parts: a visibility element and two visual states,
 * identified by name constants.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls

{
	[TemplatePart( Name = PART_ExpanderVisibilityContent, Type = typeof ( Object ) )]
	[TemplatePart( Name = PART_ExpanderMainState, Type = typeof ( VisualState ) )]
	[TemplatePart( Name = PART_ExpanderShortState, Type = typeof ( VisualState ) )]
	public partial class ExpandableContent
	{
		/// <summary>
		/// Starts as true, so content begins expanded. Every change calls UpdateVisibilityState;
		/// the null-conditional skips that call if the object is not an ExpandableContent.
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register( nameof( IsExpanded ), typeof( bool ), typeof( ExpandableContent ),
				new PropertyMetadata( true, ( ( d, e ) => (d as ExpandableContent)?.UpdateVisibilityState() ) ) );

		/// <summary>
		/// Defaults to null and has no change callback; ExpandButtonContentTemplate supplies the
		/// template for rendering it.
		/// </summary>
		public static readonly DependencyProperty ExpandButtonContentProperty =
			DependencyProperty.Register( nameof( ExpandButtonContent ), typeof( object ), typeof( ExpandableContent ),
				new PropertyMetadata( default(object) ) );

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

		public object ExpandButtonContent
		{
			get
			{
				return (object)GetValue( ExpandButtonContentProperty );
			}

			set
			{
				SetValue( ExpandButtonContentProperty, value );
			}
		}

		/// <summary>
		/// Registered after the properties above; it also defaults to null and has no callback.
		/// </summary>
		public static readonly DependencyProperty ExpandButtonContentTemplateProperty =
			DependencyProperty.Register( nameof( ExpandButtonContentTemplate ), typeof( DataTemplate ), typeof( ExpandableContent ),
				new PropertyMetadata( default(DataTemplate) ) );

		public DataTemplate ExpandButtonContentTemplate
		{
			get
			{
				return (DataTemplate)GetValue( ExpandButtonContentTemplateProperty );
			}

			set
			{
				SetValue( ExpandButtonContentTemplateProperty, value );
			}
		}
	}
}
