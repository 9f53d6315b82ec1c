/*
 * One cached entry: key, creation time, value and optional metadata, read-only after construction.
 */
using System;

namespace velneNex.Umbrella.Web.Cache
{
    public class CacheItem<T>
    {
        /// <summary>
        /// Leaves every property at its default: null key and metadata, and default date and value.
        /// </summary>
        public CacheItem()
        {
        }

        public CacheItem(string key, DateTimeOffset creationDate, T value, CacheMetadata[] metadata = null)
        {
            Key = key;
            CreationDate = creationDate;
            Value = value;
            Metadata = metadata;
        }

        public string Key { get; private set; }
        public DateTimeOffset CreationDate { get; private set; }
        public T Value { get; private set; }
        public CacheMetadata[] Metadata { get; private set; }
    }
}
