/*
 * List builder that stores an observable of view-model arrays and a selector. The selector maps
 * each view-model object to a dynamic property holding its sub-form content source, and both sit
 * alongside the base item state.
 */
using System;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
    class StructuredContentListBuilder : StructuredContentItemBuilder
    {
        internal StructuredContentListBuilder(IStructuredContentGroupBuilder parent, string name, IObservable<object[]> viewModelsCollectionSource, Func<object, IDynamicProperty<IStructuredContentSource>> subFormSelector)
            : base(parent, name)
        {
            ViewModelsCollectionSource = viewModelsCollectionSource;
            SubFormSelector = subFormSelector;
        }

        internal IObservable<object[]> ViewModelsCollectionSource { get; set; }

        internal Func<object, IDynamicProperty<IStructuredContentSource>> SubFormSelector { get; set; }
    }
}
