/*
 * Attaches key/value metadata to arbitrary entity objects through a weak attached dictionary, so
 * values can be read back by key without changing the entity type. Null entities are ignored on
 * write, and on read they return the default selector's value.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query;

namespace velneNex.Umbrella.Web.Query
{
    public static class EntityMetadata
    {

        private static WeakAttachedDictionary<object, object> _queryResponses = new WeakAttachedDictionary<object, object>();

        public static void SetMetaData(object entity, QueryResponse response)
        {
            if (entity != null)
            {
                // Each response header becomes one entry whose value is an array of that header's
                // values.
                foreach (var kvp in response.Headers)
                {
                    _queryResponses.SetValue(entity, kvp.Key, kvp.Value.ToArray());
                }
            }
        }

        public static void SetMetadata(object entity, string key, object value)
        {
            if (entity != null)
            {
                _queryResponses.SetValue(entity, key, value);
            }
        }

        public static T GetMetadata<T>(object entity, string key, Func<T> defaultSelector = null)
        {
            if (entity == null)
            {
                // Without a selector, a null entity yields the result of Funcs<T>.Default.
                return (defaultSelector ?? Funcs<T>.Default)();
            }
            else
            {
                return _queryResponses.GetValue(entity, key, defaultSelector);
            }
        }

    }
}
