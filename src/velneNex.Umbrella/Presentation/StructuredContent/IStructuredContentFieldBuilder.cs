using velneNex.Umbrella.Presentation.Light;
using System;
using System.ComponentModel;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Describes a built field and its hierarchical information.
	/// <see cref="StructuredContentFieldBuilder"/>
	/// </summary>
	public interface IStructuredContentFieldBuilder
		: IStructuredContentItemBuilder
	{
		/// <summary>
		/// Data type for the binding; when <see langword="null"/>
		/// the binding will be to an object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Type DataType { get; set; }

		/// <summary>
		/// Observable sequence containing a list of distinct IDs and a label for a data reference binding.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<object> ReferenceDataSource { get; set; }

		/// <summary>
		/// Property describing the actual data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IDynamicProperty Property { get; }
	}
}
