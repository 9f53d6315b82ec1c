using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Describes a built item and its visibility changes.
	/// This interface is used to be able to have vary the builder
	/// type with the same type of children.
	/// <seealso cref="IStructuredContentBuilder"/>
	/// </summary>
	public interface IStructuredContentItemBuilder
	{
		/// <summary>
		/// Owning structured content. Null for the
		/// root item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IStructuredContentGroupBuilder Owner { get; }

		/// <summary>
		/// Getter for source Name
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		string Name { get; }

		/// <summary>
		/// Label used to describe the item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		string Label { get; set; }

		/// <summary>
		/// The template name for a visual element
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		string TemplateName { get; set; }

		/// <summary>
		/// Source controlling the visibility of a specific structured
		/// item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<bool> VisibilitySource { get; set; }

		/// <summary>
		/// Source controlling the enability of a specific structured
		/// item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<bool> EnabilitySource { get; set; }

		/// <summary>
		/// Specifies the item will remain in view
		/// mode if this is set to True; if its
		/// set to False, the item (like TextBox) will
		/// switch to Edit mode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool? IsReadonly { get; set; }

		/// <summary>
		/// A collection of defined Container objects
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IList<StructuredContentContainerDefinition> Containers { get; }

		/// <summary>
		/// List of validation rules
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IList<IRule> Rules { get; }

		/// <summary>
		/// A bag of the miscellaneous data
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IDictionary<string, object> CustomData { get; }

		/// <summary>
		/// Command provider executed when a user
		/// performs an interaction on the container.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<ICommand> ContextualCommand { get; set; }
	}
}
