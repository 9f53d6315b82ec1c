/*
 * Wraps async values and observables so that a query cache transaction is active while the source
 * is being subscribed. The using blocks dispose each transaction as soon as Subscribe returns.
 * CacheTransaction always opens a new transaction, CacheTransactionDefault opens one only when
 * none is current, and Cache forwards to CacheTransaction. SynchronizeCachePolicy captures the
 * transaction current at subscription, logs a warning when a later notification sees a different
 * policy, and hands that captured transaction to the scheduler that notifications are observed on.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.AssemblyCompatibilityInfo;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Web.Query.Cache;
using velneNex.Umbrella.Web.Query;

namespace velneNex.Umbrella.Web.Query.Cache
{
    public static class AsyncValueExtensions
    {
        [Legacy("NV0033")]
        public static IAsyncValue<T> Cache<T>(this IAsyncValue<T> source, CachePolicy policy, TimeSpan? ttl = default(TimeSpan?))
        {
            return source.CacheTransaction(policy, ttl);
        }

        public static IAsyncValue<T> CacheTransaction<T>(this IAsyncValue<T> source, CachePolicy policy, TimeSpan? ttl = default(TimeSpan?))
        {
            // Observable.Create defers the work to each subscription, so every subscriber pushes
            // its own transaction. It covers only the synchronous part of source.Subscribe;
            // anything the source emits later runs after it is popped.
            return Observable.Create<T>(observer =>
            {
                using (new QueryCacheTransaction(policy, ttl))
                {
                    return source.Subscribe(observer);
                }
            })
            .AsAsyncValue();
        }

        public static IAsyncValue<T> CacheTransactionDefault<T>(this IAsyncValue<T> source, CachePolicy policy, TimeSpan? ttl = default(TimeSpan?))
        {
            return Observable.Create<T>(observer =>
            {
                // An enclosing transaction wins, so policy and ttl here are only a fallback for
                // callers that are not already inside one.
                if (QueryCacheTransaction.Current == null)
                {
                    using (new QueryCacheTransaction(policy, ttl))
                    {
                        return source.Subscribe(observer);
                    }
                }
                else
                {
                    return source.Subscribe(observer);
                }
            })
            .AsAsyncValue();
        }

        public static IObservable<T> SynchronizeCachePolicy<T>(this IObservable<T> observable, string memberName = "", int lineNumber = 0)
        {
            return Observable.Create<T>(observer =>
            {
                // Captured once at subscription time, so every later notification is compared
                // against the scope the subscriber was in.
                var original = QueryCacheTransaction.Current;
                if (original != null)
                {
                    return observable
                        .Do(_ =>
                        {
                            // Only the policies are compared, not the TTL; a null current
                            // transaction counts as a difference because original is known to be
                            // non-null here.
                            var current = QueryCacheTransaction.Current.SelectOrDefault(r => (CachePolicy?)r.Policy);
                            var expected = original.SelectOrDefault(r => (CachePolicy?)r.Policy);

                            if (current != expected)
                            {
                                observable.Log().WarnFormat("[{0}/{1}] Cache transaction changed", memberName, lineNumber);
                            }
                        })
                        .ObserveOn(new CacheTransactionScheduler(Scheduler.Immediate, original))
                        .Subscribe(observer);
                }
                else
                {
                    // With no transaction to restore, the source passes through unchanged.
                    return observable.Subscribe(observer);
                }
            });
        }

        public static IAsyncValue<T> SynchronizeCachePolicy<T>(this IAsyncValue<T> observable, string memberName = "", int lineNumber = 0)
        {
            return observable.AsObservable().SynchronizeCachePolicy(memberName, lineNumber).AsAsyncValue();
        }
    }
}
