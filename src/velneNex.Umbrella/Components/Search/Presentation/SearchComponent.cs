using System;
using System.Windows.Input;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Views;

namespace velneNex.Umbrella.Components.Search.Presentation
{
    /// <summary>
    /// This component handles the management of a search bar.
    /// </summary>
    /// <remarks>
    /// The search bar is made of a search term that can display an auto-complete panel with suggested search terms, and
    /// a collection of 'results'. The 'results collection can be of type 'Object' so it is database agnostic. It will use
    /// the same light view models. The component has commands to reset the search, to select a suggested term and
    /// execute the search and to select a result.
    /// </remarks>
    [Windows.UI.Xaml.Data.Bindable]
    public sealed class SearchComponent
    {
        /// <summary>
        /// Key under which this component is exposed as a view model property; bindings that look
        /// it up by name need it unchanged.
        /// </summary>
        public const string PropertyName = "ViewModel_Components_Search_Component";

        /// <summary>
        /// Internal constructor and setters mean only this assembly builds and fills the component;
        /// outside code reads it.
        /// </summary>
        internal SearchComponent()
        {
        }

        public IDynamicProperty<string> SearchTerm { get; internal set; }

        /// <summary>
        /// Minimum delay before updating the search result
        /// </summary>
        public TimeSpan SearchTermUpdateMinDelay { get; internal set; }

        /// <summary>
        /// Command to submit the search
        /// </summary>
        public IDynamicProperty<ICommand> Submit { get; internal set; }

        /// <summary>
        /// Query that provides suggestions when the search is empty
        /// </summary>
        public ISearchQuery<string> Suggestions { get; internal set; }

        /// <summary>
        /// Command to select a suggestion
        /// </summary>
        public IDynamicProperty<ICommand> SelectSuggestion { get; internal set; }

        /// <summary>
        /// Query that provides search results
        /// </summary>
        public ISearchQuery<object> Results { get; internal set; }

        /// <summary>
        /// Command to select a search result
        /// </summary>
        public IDynamicProperty<ICommand> SelectResult { get; internal set; }

        /// <summary>
        /// The results view model is loaded asynchronously, so a view may bind to it before any
        /// value is available.
        /// </summary>
        public IAsyncValueViewModel<SearchComponentResultsViewModel> ResultsViewModel { get; internal set; }

    }
}
