/*
 * Offers fluent setters that configure a search suggestions request, together with the builders
 * that turn entities into suggestions. Each setter writes one property on the builder it is given
 * and returns the same instance, so calls chain in any order and a repeated call overwrites the
 * earlier value. QuerySuggestionBuilder turns an entity into plain suggestion text.
 * ResultSuggestionBuilder turns an entity into a ResultSuggestion carrying text, detail, image and
 * the serialized entity.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reactive;
using Windows.Storage.Streams;
using velneNex.Umbrella.Extensions;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Search
{
    public static class ISuggestionsRequestBuilderExtensions
    {
        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> SuggestionsQuery<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source, Func<string, IAsyncValue<IEnumerable<TQuery>>> queryBuilder) where TSuggestion : new()
        {
            // The builder receives the search text and asynchronously yields the entities to be
            // offered as query suggestions.
            source.QuerySuggestionsQueryBuilder = queryBuilder;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> ResultsQuery<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source, Func<string, IAsyncValue<IEnumerable<TSuggestion>>> queryBuilder) where TSuggestion : new()
        {
            // The builder receives the search text and yields the entities shown as result
            // suggestions.
            source.ResultSuggestionsQueryBuilder = queryBuilder;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> SuggestionBuilder<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source, Action<IQuerySuggestionBuilder<TQuery>> builder) where TSuggestion : new()
        {
            source.QuerySuggestionBuilder = builder;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> ResultBuilder<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source, Action<IResultSuggestionBuilder<TSuggestion>> builder) where TSuggestion : new()
        {
            source.ResultSuggestionBuilder = builder;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> ResultGroupName<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source, Func<IEnumerable<TSuggestion>, string> builder) where TSuggestion : new()
        {
            // Derives one group name from the whole set of result entities rather than from each
            // entity.
            source.ResultSuggestionGroupNameBuilder = builder;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> HistoryEnabled<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source) where TSuggestion : new()
        {
            // The History and TypeToSearch pairs only set flags on the builder, so the last call
            // in a chain decides.
            source.IsHistoryEnabled = true;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> HistoryDisabled<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source) where TSuggestion : new()
        {
            source.IsHistoryEnabled = false;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> TypeToSearchEnabled<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source) where TSuggestion : new()
        {
            source.IsTypeToSearchEnabled = true;
            return source;
        }

        public static ISuggestionsRequestBuilder<TQuery, TSuggestion> TypeToSearchDisabled<TQuery, TSuggestion>(
            this ISuggestionsRequestBuilder<TQuery, TSuggestion> source) where TSuggestion : new()
        {
            source.IsTypeToSearchEnabled = false;
            return source;
        }
    }

    /// <summary>
    /// Turns one query entity into its suggestion text.
    /// </summary>
    internal class QuerySuggestionBuilder<T> : IQuerySuggestionBuilder<T>
    {
        public Func<T, string> SuggestionTextBuilder { get; set; }

        internal String Build(T entity)
        {
            // When T is a non-nullable value type, this comparison is always false, so only
            // reference and nullable types can throw here.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Without a text builder, the entity's ToString supplies the text.
            if (SuggestionTextBuilder == null)
            {
                return entity.ToString();
            }

            return SuggestionTextBuilder(entity);
        }
    }


    internal class ResultSuggestionBuilder<T> : IResultSuggestionBuilder<T> where T : new()
    {
        public Func<T, string> TextBuilder { get; set; }

        public Func<T, string> DetailTextBuilder { get; set; }

        public Func<T, string> ImageAlternateTextBuilder { get; set; }

        public Func<T, IRandomAccessStreamReference> ImageBuilder { get; set; }

        public Func<T, IAsyncValue<Unit>> SelectionActionBuilder { get; set; }

        /// <summary>
        /// Each part falls back on its own default when no builder is set. Text falls back to
        /// ToString, detail and alternate text to an empty string, and the image to null.
        /// </summary>
        internal ResultSuggestion Build(T entity, velneNex.Umbrella.Patterns.Serialization.ISerializer serializer)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            string text = null;
            if (TextBuilder != null)
            {
                text = TextBuilder(entity);
            }
            else
            {
                text = entity.ToString();
            }

            string detailText = string.Empty;
            if (DetailTextBuilder != null)
            {
                detailText = DetailTextBuilder(entity);
            }

            IRandomAccessStreamReference image = null;
            if (ImageBuilder != null)
            {
                image = ImageBuilder(entity);
            }

            string imageAlternateText = string.Empty;
            if (ImageAlternateTextBuilder != null)
            {
                imageAlternateText = ImageAlternateTextBuilder(entity);
            }

            // The serialized entity is read into a string so the chosen suggestion can carry it
            // and be turned back into its entity later.
            var stream = serializer.Serialize<T>(entity);
            
            return new ResultSuggestion { Text = text, DetailText = detailText, Image = image, ImageAlternateText = imageAlternateText, SerializedEntity = stream.ReadToEnd() };
        }

    }

    /// <summary>
    /// Is a struct, so each suggestion is copied by value, and a default instance has every
    /// property null.
    /// </summary>
    internal struct ResultSuggestion
    {
        public string Text { get; set; }

        public string DetailText { get; set; }

        public IRandomAccessStreamReference Image { get; set; }

        public string ImageAlternateText { get; set; }

        public string SerializedEntity { get; set; }
    }
}
