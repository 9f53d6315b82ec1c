/*
 * Holds a value together with the cache policy it was obtained under, with equality defined over
 * both.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    public class ValueContext
    {
        /// <summary>
        /// Lists the members that Equals hands to the Equality helper for comparison: Value, then
        /// CachePolicy.
        /// </summary>
        private static readonly Func<ValueContext, IEnumerable<object>> Fields = obj => new object[]
            {
                obj.Value,
                obj.CachePolicy,
            };

        public ValueContext(object value, CachePolicy cachePolicy)
        {
            Value = value;
            CachePolicy = cachePolicy;
        }

        public object Value { get; private set; }
        public CachePolicy CachePolicy { get; private set; }

        public override int GetHashCode()
        {
            // Hashes only CachePolicy, so contexts with the same policy but different values share
            // a hash code.
            return this.CachePolicy.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
