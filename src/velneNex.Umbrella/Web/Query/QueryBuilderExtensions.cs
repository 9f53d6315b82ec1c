/*
 * Fluent extension methods that set values on any IQueryBuilder and return the same instance,
 * typed as the caller's builder type, so calls can be chained. Conditional overloads evaluate
 * their condition once, at call time, and leave the builder unchanged when it returns false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Web.Query
{
	public static class QueryBuilderExtensions
	{
		public static T Param<T>( this T query, string name, string value ) where T : IQueryBuilder
		{
			// Writes through the indexer, so with a plain Dictionary a repeated name replaces the
			// earlier value.
			query.Parameters[ name ] = value;
			return query;
		}

		public static T Param<T>( this T query, string name, string value, Func<bool> condition ) where T : IQueryBuilder
		{
			if ( !condition() )
			{
				return query;
			}
			return query.Param( name, value );
		}

		public static T PayloadParam<T>( this T query, string name, string value ) where T : IQueryBuilder
		{
			query.PayloadParameters[ name ] = value;
			return query;
		}

		public static T ParamsToPayload<T>( this T builder ) where T : IQueryBuilder
		{
			// Merge must run before Clear; otherwise the query parameters would be gone before
			// being copied into the payload.
			builder.PayloadParameters.Merge( builder.Parameters );
			builder.Parameters.Clear();
			return builder;
		}

		public static T PayloadParam<T>( this T query, string name, string value, Func<bool> condition ) where T : IQueryBuilder
		{
			if ( !condition() )
			{
				return query;
			}

			return query.PayloadParam( name, value );
		}

		public static T Header<T>( this T query, string name, string value ) where T : IQueryBuilder
		{
			if ( string.IsNullOrWhiteSpace( name ) )
			{
				throw new ArgumentNullException( "name" );
			}

			var kvp = new KeyValuePair<string, string>( name, value );

			// Only an identical name and value pair is rejected; the same name with a different
			// value is added as another header.
			if ( query.HttpHeaders.Any( kvp1 => kvp1.Key.SafeEquals( name ) && kvp1.Value.SafeEquals( value ) ) )
			{
				throw new InvalidOperationException( "Header/Value already present in the list of Headers" );
			}

			query.HttpHeaders.Add( kvp );
			return query;
		}

		public static T AsyncHeader<T>( this T query, string name, Func<CancellationToken, Task<string>> valueFactory ) where T : IQueryBuilder
		{
			if ( string.IsNullOrWhiteSpace( name ) )
			{
				throw new ArgumentNullException( "name" );
			}

			var kvp = new KeyValuePair<string, Func<CancellationToken, Task<string>>>( name, valueFactory );

			// No duplicate check here, and the factory is stored without being invoked.
			query.AsyncHttpHeaders.Add( kvp );
			return query;
		}

		public static T ContentType<T>( this T query, string contentType ) where T : IQueryBuilder
		{
			query.ContentType = contentType;
			return query;
		}

		public static T AcceptCompression<T>( this T query, bool acceptCompression ) where T : IQueryBuilder
		{
			query.AcceptCompression = acceptCompression;
			return query;
		}

        public static T DisableExpectContinue<T>(this T query, bool disableExpectContinue = true) where T : IQueryBuilder
		{
            // The default argument stores false; passing false stores true. Either way the value
            // is never left null.
            query.ExpectContinue = !disableExpectContinue;
            return query;
		}

        public static T DisableAutoRedirect<T>( this T query, bool disableAutoRedirect = true ) where T : IQueryBuilder
		{
			query.AllowAutoRedirect = !disableAutoRedirect;
			return query;
		}

		public static T UrlEncoder<T>( this T query, Func<string, string> urlEncoder ) where T : IQueryBuilder
		{
			query.UrlEncoder = urlEncoder;
			return query;
		}

		public static T ParameterComparer<T>( this T query, IComparer<string> comparer ) where T : IQueryBuilder
		{
			query.SetParametersComparer( comparer );
			return query;
		}

        /// <summary>
        /// Sends the current UTC time in RFC 1123 format as If-Modified-Since. Returns
        /// IQueryBuilder rather than the caller's concrete type.
        /// </summary>
        public static IQueryBuilder DisableSystemCache( this IQueryBuilder qb)
        {
            return qb.Header( "If-Modified-Since", DateTime.UtcNow.ToString( "r", CultureInfo.InvariantCulture ) );
        }
	}
}
