/*
 * Wraps a hashed isolated-storage cache as a typed cache. Objects are serialized to streams with
 * the injected serializer before writing, and streams read back are either deserialized or handed
 * out as they are. Most operations turn a cancellable task into an IAsyncValue that runs on one of
 * the injected schedulers. Both read methods go through GetItemObservable, so a null stream from
 * the cache produces no value at all.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Threading;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.Serialization;
using System.IO;

namespace velneNex.Umbrella.Web.Cache
{
	/// <summary>
	/// Reads, writes and cleanup each run on their own scheduler, so callers get results back on
	/// those schedulers and not on the calling thread.
	/// </summary>
	public class CacheService : ICacheService
	{
		private readonly IScheduler _writeScheduler;
		private readonly IScheduler _readScheduler;
		private IScheduler _cleanupScheduler;
		private HashedIsoStoreCache _cache;
		private ISerializer _serializer;

		/// <summary>
		/// Routes reads, writes and cleanup all to the single thread-pool scheduler.
		/// </summary>
		[Obsolete("Use the overload with individual schedulers")]
		public CacheService(ISchedulers schedulers, ISerializer serializer)
			: this(schedulers.ThreadPool, schedulers.ThreadPool, schedulers.ThreadPool, serializer)
		{ }

		public CacheService(IScheduler readScheduler, IScheduler writeScheduler, IScheduler cleanupScheduler, ISerializer serializer)
		{
			_writeScheduler = writeScheduler;
			_readScheduler = readScheduler;
			_cleanupScheduler = cleanupScheduler;
			_serializer = serializer;

			// The underlying cache gets the same three schedulers, so its own work follows the
			// same split.
			_cache = new HashedIsoStoreCache(readScheduler, writeScheduler, cleanupScheduler, "Cache", true);
		}

		public IAsyncValue<CacheItem<TResult>> GetItem<TResult>(string key)
			where TResult : class
			=> GetItemObservable<TResult>(key, s =>
			{
				// The stored stream is disposed once deserialized; callers receive only the
				// object.
				using (s.Value)
				{
					// Deserializing inside the using also closes the stream when Deserialize
					// throws.
					return new CacheItem<TResult>(key, s.CreationDate, _serializer.Deserialize<TResult>(s.Value), s.Metadata);
				}
			})
			.AsAsyncValue();

		/// <summary>
		/// The stream is returned without being disposed, so the caller must dispose it.
		/// </summary>
		public IAsyncValue<CacheItem<Stream>> GetStream(string key)
			=> GetItemObservable<Stream>(key, s => new CacheItem<Stream>(key, s.CreationDate, s.Value, s.Metadata))
			.AsAsyncValue();

		public IAsyncValue<Unit> AddStreamAsync(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata)
			=> AsyncValue.FromTask(async ct =>
			{
				await _cache.WriteStream(key, stream, timeToLive, metadata, ct);
			}, _writeScheduler, _writeScheduler);

		public IAsyncValue<Unit> AddItemAsync<T>(string key, T item, TimeSpan timeToLive, CacheMetadata[] metadata) where T : class
			=> AsyncValue.FromTask(async ct =>
			{
				// The using wraps the await, so the serialized stream stays open until the write
				// finishes.
				using (var stream = _serializer.Serialize(item))
				{
					await _cache.WriteStream(key, stream, timeToLive, metadata, ct);
				}
			}, _readScheduler, _readScheduler);

		public IAsyncValue<Unit> RemoveItemAsync(string key)
			=> AsyncValue.FromTask(async ct =>
			{
				await _cache.Remove(key, ct);
			}, _writeScheduler, _writeScheduler);

		public IAsyncValue<Unit> RemoveItemsAsync(Expression<Func<CacheItem<Unit>, bool>> predicate)
			=> AsyncValue.FromTask(async ct =>
				await ((IObservable<Unit>)_cache.Remove(predicate.Compile())).FirstAsync(ct)
			, _writeScheduler, _writeScheduler);

		public IAsyncValue<Unit> ClearAsync()
			=> AsyncValue.FromTask(async ct =>
			{
				await _cache.ClearCache(ct);
			}, _writeScheduler);

		/// <summary>
		/// A null result is filtered out before builder runs, and each built item is delivered on
		/// the read scheduler.
		/// </summary>
		private IObservable<CacheItem<TResult>> GetItemObservable<TResult>(string key, Func<CacheItem<Stream>, CacheItem<TResult>> builder)
			where TResult : class
			=> AsyncValue.FromTask(async ct =>
				await _cache.GetStream(key, ct)
			, _readScheduler, _readScheduler)
			.AsAsyncValue()
			.Where(v => v != null)
			.Select(v => builder(v))
			.ObserveOn(_readScheduler);

		~CacheService()
		{
		}

		/// <summary>
		/// Returns a completed Unit on the cleanup scheduler without touching the cache.
		/// </summary>
		public IAsyncValue<Unit> Scavenge()
			=> AsyncValue.Return(Unit.Default, _cleanupScheduler);

		/// <summary>
		/// Throws on every call.
		/// </summary>
		public IAsyncValue<CacheItemMetadata> GetMetadata(string key)
			=> throw new NotSupportedException();
	}
}
