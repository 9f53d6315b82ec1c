using System;

namespace velneNex.Umbrella.Presentation.StructuredContent.Fields
{
    /// <summary>
    /// Represent a group of content
    /// </summary>
    public interface IContentGroup : IContentFieldBase
    {
        /// <summary>
        /// Each emission is a complete array of child fields and groups, so it replaces any
        /// previously emitted set.
        /// </summary>
        IObservable<IContentFieldBase[]> ChildrenSource { get; }
    }
}
