/*
 * Wraps a sequence so that a Performance.Measure scope opens on each subscription and is disposed
 * when that subscription completes, fails or is dropped.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Services.Diagnostics
{
    public static class PerformanceExtensions
    {
        public static IObservable<T> Performance<T>(this IObservable<T> source, string text)
        {
            return Observable.Using(() => Umbrella.Services.Diagnostics.Performance.Measure(text), _ => source);
        }

        /// <summary>
        /// Same behaviour, applied through the observable form of the async value.
        /// </summary>
        public static IAsyncValue<T> Performance<T>(this IAsyncValue<T> source, string text)
        {
            return source.AsObservable().Performance(text).AsAsyncValue();
        }
    }
}
