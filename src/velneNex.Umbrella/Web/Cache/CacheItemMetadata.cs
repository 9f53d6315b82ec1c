/*
 * Pairs the application URI where a cached item's content is stored with that item's metadata
 * entries.
 */
using System;

namespace velneNex.Umbrella.Web.Cache
{
    public class CacheItemMetadata
    {
        public CacheItemMetadata(Uri contentStorageApplicationUri, CacheMetadata[] metadata)
        {
            ContentStorageApplicationUri = contentStorageApplicationUri;
            Metadata = metadata;
        }

        public Uri ContentStorageApplicationUri {get; private set;}
        public CacheMetadata[] Metadata { get; private set; }
    }
}
