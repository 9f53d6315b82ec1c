/*
 * Keyed cache of objects and streams. Entries are added with a time to live and optional metadata,
 * read back wrapped in CacheItem, removed by key or by predicate, cleared or scavenged, and
 * queried for metadata.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reactive;

namespace velneNex.Umbrella.Web.Cache
{
    public interface ICacheService
	{
		IAsyncValue<CacheItem<TResult>> GetItem<TResult>(string key)
            where TResult : class;

		IAsyncValue<CacheItem<Stream>> GetStream(string key);

        IAsyncValue<Unit> AddStreamAsync(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata = null);

        IAsyncValue<Unit> AddItemAsync<T>(string key, T item, TimeSpan timeToLive, CacheMetadata[] metadata = null)
            where T : class;

        IAsyncValue<Unit> RemoveItemsAsync(Expression<Func<CacheItem<Unit>, bool>> predicate);
		
		IAsyncValue<Unit> RemoveItemAsync(string key);

        IAsyncValue<Unit> ClearAsync();

        IAsyncValue<Unit> Scavenge();

		IAsyncValue<CacheItemMetadata> GetMetadata(string key);
	}
}
