using velneNex.Umbrella.Builder;
using System.Collections.Generic;
using System.ComponentModel;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Describes a built group and its hierarchical information
	/// </summary>
	public interface IStructuredContentGroupBuilder : IStructuredContentItemBuilder
	{
		/// <summary>
		/// List of child builders
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IList<IStructuredContentItemBuilder> Children { get; }
	}

	/// <summary>
	/// A basic interface describing the structured content group configurations.
	/// <seealso cref="StructuredContentGroupBuilder"/>.
	/// </summary>
	public interface IStructuredContentBuilder
		: IBuilder, IStructuredContentGroupBuilder, IStructuredContentItemBuilder
	{
		/// <summary>
		/// Property providing the structured content source
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		velneNex.Umbrella.Presentation.Light.IDynamicProperty<IStructuredContentSource> SourceProperty { get; }

		/// <summary>
		/// Vm containing form
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		velneNex.Umbrella.Presentation.Light.ViewModelBase HostViewModel { get; }
	}
}
