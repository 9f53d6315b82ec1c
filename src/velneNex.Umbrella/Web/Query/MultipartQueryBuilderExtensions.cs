/*
 * Fluent wrappers that register parts on a multipart builder and return the same builder, typed as
 * the caller's concrete type, for chaining. The conditional overloads evaluate their condition
 * once, at call time, and skip the part when it returns false.
 */
using System;
using System.IO;

namespace velneNex.Umbrella.Web.Query
{
	public static class MultipartQueryBuilderExtensions
	{
		/// <summary>
		/// Uses the default application/octet-stream content type and no filename.
		/// </summary>
		public static T Part<T>( this T queryBuilder, string partName, Stream stream ) where T : IMultipartQueryBuilder
		{
			queryBuilder.AddPart( partName, stream );
			return queryBuilder;
		}

		public static T Part<T>( this T queryBuilder, string partName, Stream stream, string mimeType ) where T : IMultipartQueryBuilder
		{
			queryBuilder.AddPart( partName, stream, mimeType );
			return queryBuilder;
		}

		public static T Part<T>( this T queryBuilder, string partName, Stream stream, string mimeType, string filename ) where T : IMultipartQueryBuilder
		{
			queryBuilder.AddPart( partName, stream, mimeType, filename );
			return queryBuilder;
		}

		public static T Part<T>( this T query, string partName, Stream stream, Func<bool> condition ) where T : IMultipartQueryBuilder
		{
			if ( !condition() )
			{
				return query;
			}
			return query.Part( partName, stream );
		}

		public static T Part<T>( this T query, string partName, Stream stream, string mimeType, Func<bool> condition ) where T : IMultipartQueryBuilder
		{
			if ( !condition() )
			{
				return query;
			}
			return query.Part( partName, stream, mimeType );
		}

		public static T Part<T>( this T query, string partName, Stream stream, string mimeType, string filename, Func<bool> condition ) where T : IMultipartQueryBuilder
		{
			if ( !condition() )
			{
				return query;
			}
			return query.Part( partName, stream, mimeType, filename );
		}

		/// <summary>
		/// Adapts a ready stream to the factory form by returning that same instance each time. As
		/// a result, the builder disposes the caller's stream after copying it into the body.
		/// </summary>
		public static void AddPart( this IMultipartQueryBuilder builder, string partName, Stream stream, string contentType = "application/octet-stream", string filename = null )
		{
			builder.AddPart( partName, () => stream, contentType, filename );
		}
	}
}
