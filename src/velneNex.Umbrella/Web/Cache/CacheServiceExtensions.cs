/*
 * Blocking versions of the cache's async add and clear calls.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Web.Cache
{
	public static class CacheServiceExtensions
	{
		[Obsolete("Use AddStreamAsync instead")]
		public static void AddStream(this ICacheService cache, string key, Stream stream, TimeSpan timeToLive)
		{
			// First blocks until the async call yields its first value and throws if the call ends
			// without one. Metadata is passed as null.
			cache.AddStreamAsync(key, stream, timeToLive, null).First();
		}

		[Obsolete("Use AddItemAsync instead")]
		public static void AddItem<T>(this ICacheService cache, string key, T item, TimeSpan timeToLive)
			where T : class
		{
			cache.AddItemAsync(key, item, timeToLive, null).First();
		}

		[Obsolete("Use ClearAsync instead")]
		public static void Clear(this ICacheService cache)
		{
			cache.ClearAsync().First();
		}
	}
}
