/*
 * One key/value string pair attached to a cache entry, read-only after construction.
 */
namespace velneNex.Umbrella.Web.Cache
{
    public class CacheMetadata
    {
        public CacheMetadata(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }
        public string Value { get; private set; }
    }
}
