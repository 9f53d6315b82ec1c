/*
 * Reads HTTP caching values (max-age, Date and Expires) either from an array of CacheMetadata
 * key/value pairs or from string arrays stored on an entity under the header name. The array
 * lookups match the header key case-insensitively. The entity lookups look only at the first
 * stored string. Both paths share two private parsers: one reads RFC 1123 dates and one reads the
 * max-age directive out of a Cache-Control value. A missing or unparsable value gives null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Cache;

namespace velneNex.Umbrella.Web.Query.Cache
{
    public static class CacheMetadataExtensions
    {
        /// <summary>
        /// These names serve both as CacheMetadata keys and as EntityMetadata keys, so the two
        /// lookup paths read the same header names.
        /// </summary>
        public const string CacheControlHeader = "Cache-Control";
        public const string DateHeader = "Date";
        public const string ExpiresHeader = "Expires";

        #region Cache-Control
        /// <summary>
        /// Uses the first Cache-Control entry that has a parsable max-age. For example, "no-cache"
        /// followed by "max-age=60" gives 60 seconds.
        /// </summary>
        public static TimeSpan? GetItemHttpMaxAge(this CacheMetadata[] metadata)
        {
            var values = metadata.Safe()
                .Where(m => string.Equals(m.Key, CacheControlHeader, StringComparison.OrdinalIgnoreCase))
                .ToArray();

            if (values.Any())
            {
                foreach (var v in values)
                {
                    var maxAge = GetMaxAgeValue(v.Value);
                    if (maxAge != null)
                    {
                        return maxAge;
                    }
                }
            }
            return null;
        }

        public static TimeSpan? GetEntityMaxAge(object entity)
        {
            // Entity metadata is stored as a string array keyed by the header name, so a header
            // with several values appears as several entries.
            var cacheControl = EntityMetadata.GetMetadata<string[]>(entity, CacheControlHeader);

            // Only the first stored Cache-Control value is examined.
            return GetMaxAgeValue(cacheControl.Safe().FirstOrDefault());
        }
        #endregion

        #region Date
        /// <summary>
        /// Null metadata, a missing header or an unparsable date all give null.
        /// </summary>
        public static DateTimeOffset? GetItemHttpDate(this CacheMetadata[] metadata)
        {
            // Only the first Date entry is parsed. If it is unparsable the result is null even
            // when a later Date entry is valid, unlike the max-age lookup, which moves on to later
            // entries.
            var dateMetadata = metadata.Safe().FirstOrDefault(m => string.Equals(m.Key, DateHeader, StringComparison.OrdinalIgnoreCase));

            if (dateMetadata != null)
            {
                return GetRfc1123DateValue(dateMetadata.Value);
            }

            return null;
        }

        public static DateTimeOffset? GetEntityDate(object entity)
        {
            var date = EntityMetadata.GetMetadata<string[]>(entity, DateHeader);

            return GetRfc1123DateValue(date.Safe().FirstOrDefault());
        }
        #endregion

        #region Expires
        public static DateTimeOffset? GetItemHttpExpires(this CacheMetadata[] metadata)
        {
            // As with Date, only the first Expires entry is parsed, and later entries are never
            // tried.
            var dateMetadata = metadata.Safe().FirstOrDefault(m => string.Equals(m.Key, ExpiresHeader, StringComparison.OrdinalIgnoreCase));

            if (dateMetadata != null)
            {
                return GetRfc1123DateValue(dateMetadata.Value);
            }

            return null;
        }

        public static DateTimeOffset? GetEntityExpires(object entity)
        {
            var expires = EntityMetadata.GetMetadata<string[]>(entity, ExpiresHeader);

            return GetRfc1123DateValue(expires.Safe().FirstOrDefault());
        }
        #endregion

        #region Helpers
        private static DateTimeOffset? GetRfc1123DateValue(string dateMetadata)
        {
            DateTimeOffset dateValue;
            // The "r" pattern needs the exact RFC 1123 layout, such as "Sun, 06 Nov 1994 08:49:37
            // GMT", and AssumeUniversal gives the result a zero offset.
            if (!string.IsNullOrWhiteSpace(dateMetadata) &&
                DateTimeOffset.TryParseExact(dateMetadata, "r", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dateValue))
            {
                return dateValue;
            }
            return null;
        }

        private static TimeSpan? GetMaxAgeValue(string cacheControlMetadata)
        {
            if (!string.IsNullOrWhiteSpace(cacheControlMetadata))
            {
                // Pieces without exactly one "=" are dropped, for example "no-cache". A directive
                // that appears twice keeps its first value.
                var parameters = cacheControlMetadata
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(o => o.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                    .Where(p => p.Length == 2)
                    .GroupBy(p => p[0].Trim())
                    .ToDictionary(g => g.Key, g => g.First()[1].Trim());

                // Keys are trimmed but compared case-sensitively, so "max-age = 60" is found and
                // "Max-Age=60" is not. "max-age=" splits into a single piece and is dropped.
                var maxAgeValue = parameters.GetValueOrDefault("max-age");

                int maxAge;
                // The value must be an integer that fits in an int. "max-age=abc" and quoted
                // values give null.
                if (maxAgeValue != null && int.TryParse(maxAgeValue, out maxAge))
                {
                    // For "public, max-age=3600" this gives 3600 seconds, which is one hour.
                    return TimeSpan.FromSeconds(maxAge);
                }
            }
            return null;
        }
        #endregion
    }
}
