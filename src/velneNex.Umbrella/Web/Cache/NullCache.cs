/*
 * Cache service that stores nothing. Every read completes empty, and every write, removal, clear
 * or scavenge acknowledges with a single Unit without keeping anything. Reads, writes, removals
 * and clears deliver their results on the read scheduler; only Scavenge uses the scavenging
 * scheduler. Callers therefore always get a miss on lookup and a plain acknowledgement on every
 * change.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Web.Cache
{
    public class NullCache : ICacheService
    {
        private readonly IScheduler _readScheduler;
        private readonly IScheduler _scavengingScheduler;

        /// <summary>
        /// Defaults to the immediate scheduler for reads and the current-thread scheduler for
        /// scavenging.
        /// </summary>
        [Obsolete("Specify schedulers")]
        public NullCache()
            : this(Scheduler.Immediate, Scheduler.CurrentThread)
        {
        }

        public NullCache(IScheduler readScheduler, IScheduler scavengingScheduler)
        {
            _readScheduler = readScheduler;
            _scavengingScheduler = scavengingScheduler;
        }

        public IAsyncValue<CacheItem<TResult>> GetItem<TResult>(string key) where TResult : class
        {
            // Completes without a value, so every lookup is a miss.
            return AsyncValue.Empty<CacheItem<TResult>>(_readScheduler);
        }

        public IAsyncValue<CacheItem<Stream>> GetStream(string key)
        {
            return AsyncValue.Empty<CacheItem<Stream>>(_readScheduler);
        }

        public IAsyncValue<Unit> AddStreamAsync(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata)
        {
            // Ignores the stream; it is neither read nor disposed here.
            return AsyncValue.Return(Unit.Default, _readScheduler);
        }

        public IAsyncValue<Unit> AddItemAsync<T>(string key, T item, TimeSpan timeToLive, CacheMetadata[] metadata) where T : class
        {
            return AsyncValue.Return(Unit.Default, _readScheduler);
        }

        public IAsyncValue<Unit> RemoveItemAsync(string key)
        {
            return AsyncValue.Return(Unit.Default, _readScheduler);
        }

        public IAsyncValue<Unit> ClearAsync()
        {
            return AsyncValue.Return(Unit.Default, _readScheduler);
        }

        public IAsyncValue<Unit> Scavenge()
        {
            return AsyncValue.Return(Unit.Default, _scavengingScheduler);
        }

        public IAsyncValue<Unit> RemoveItemsAsync(Expression<Func<CacheItem<Unit>, bool>> predicate)
        {
            return AsyncValue.Return(Unit.Default, _readScheduler);
        }

        /// <summary>
        /// No metadata exists, so this also completes empty.
        /// </summary>
        public IAsyncValue<CacheItemMetadata> GetMetadata(string key)
        {
            return AsyncValue.Empty<CacheItemMetadata>(_readScheduler);
        }
    }
}
