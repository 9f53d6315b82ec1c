/*
 * Fluent extension methods fill in the per-item delegates of a result-suggestion builder, and each
 * one stores a single delegate and returns the same builder so calls can be chained. All four
 * Image overloads end up as one delegate that yields a stream reference. Both SelectionAction
 * overloads end up as one delegate that yields IAsyncValue<Unit>. A later call of the same kind
 * replaces the delegate set by an earlier one.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Search
{
    public static class IResultSuggestionBuilderExtensions
    {
        public static IResultSuggestionBuilder<T> Text<T>(this IResultSuggestionBuilder<T> source, Func<T, string> builder) where T : new()
        {
            source.TextBuilder = builder;

            return source;
        }
        public static IResultSuggestionBuilder<T> DetailText<T>(this IResultSuggestionBuilder<T> source, Func<T, string> builder) where T : new()
        {
            source.DetailTextBuilder = builder;

            return source;
        }
        public static IResultSuggestionBuilder<T> ImageAlternateText<T>(this IResultSuggestionBuilder<T> source, Func<T, string> builder) where T : new()
        {
            source.ImageAlternateTextBuilder = builder;

            return source;
        }
        public static IResultSuggestionBuilder<T> Image<T>(this IResultSuggestionBuilder<T> source, Func<T, Uri> builder) where T : new()
        {
            // The Uri delegate is wrapped, not called here: builder runs only when ImageBuilder is
            // invoked for an entity, and its Uri becomes a stream reference at that point.
            source.ImageBuilder = entity => RandomAccessStreamReference.CreateFromUri(builder(entity));

            return source;
        }
        public static IResultSuggestionBuilder<T> Image<T>(this IResultSuggestionBuilder<T> source, Func<T, IStorageFile> builder) where T : new()
        {
            // The file is obtained per entity when ImageBuilder runs, then wrapped as a stream
            // reference.
            source.ImageBuilder = entity => RandomAccessStreamReference.CreateFromFile(builder(entity));

            return source;
        }
        public static IResultSuggestionBuilder<T> Image<T>(this IResultSuggestionBuilder<T> source, Func<T, IRandomAccessStream> builder) where T : new()
        {
            // The stream comes from builder each time ImageBuilder runs for an entity.
            source.ImageBuilder = entity => RandomAccessStreamReference.CreateFromStream(builder(entity));

            return source;
        }
        public static IResultSuggestionBuilder<T> Image<T>(this IResultSuggestionBuilder<T> source, Func<T, IRandomAccessStreamReference> builder) where T : new()
        {
            // This is already the shape ImageBuilder holds, so the delegate is stored as given.
            source.ImageBuilder = builder;

            return source;
        }

        public static IResultSuggestionBuilder<T> SelectionAction<T>(this IResultSuggestionBuilder<T> source, Action<T> action, IScheduler scheduler) where T : new()
        {
            // The synchronous action is wrapped through AsyncValue.DeferredStart on the supplied
            // scheduler. This gives the same IAsyncValue<Unit> shape that the other overload
            // accepts directly.
            source.SelectionActionBuilder = entity => AsyncValue.DeferredStart(() => action(entity), scheduler);

            return source;
        }

        public static IResultSuggestionBuilder<T> SelectionAction<T>(this IResultSuggestionBuilder<T> source, Func<T, IAsyncValue<Unit>> action) where T : new()
        {
            // The caller's delegate already returns IAsyncValue<Unit>, so it is stored unchanged.
            source.SelectionActionBuilder = action;

            return source;
        }
    }
}
