/*
 * Sub-form builder that adds an observable of structured content sources, fixed at construction,
 * to the base item builder state.
 */
using System;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
    class StructuredContentSubFormBuilder : StructuredContentItemBuilder
    {
        internal StructuredContentSubFormBuilder(IStructuredContentGroupBuilder parent, string name, IObservable<IStructuredContentSource> subFormSource)
            : base(parent, name)
        {
            SubFormSource = subFormSource;
        }

        internal IObservable<IStructuredContentSource> SubFormSource { get; private set; }
    }
}
