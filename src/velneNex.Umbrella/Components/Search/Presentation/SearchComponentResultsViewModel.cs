/*
 * Carries a search term together with its suggestion strings and untyped result objects.
 */
namespace velneNex.Umbrella.Components.Search.Presentation
{
    public sealed class SearchComponentResultsViewModel
    {
        public string SearchTerm { get; set; }

        public string[] Suggestions { get; set; }

        public object[] Results { get; set; }
    }
}
