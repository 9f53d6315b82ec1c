/*
 * Adds a fluent setter that stores the delegate turning an item into its query suggestion text,
 * then returns the same builder for chaining.
 */
using System;
using Windows.Storage.Search;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Search
{
    public static class IQuerySuggestionBuilderExtensions
    {
        public static IQuerySuggestionBuilder<T> SuggestionText<T>(this IQuerySuggestionBuilder<T> source, Func<T, string> builder)
        {
            source.SuggestionTextBuilder = builder;

            return source;
        }
    }
}
