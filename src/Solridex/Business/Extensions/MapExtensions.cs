using System;

namespace Solridex.Business.Extensions
{
	public static class MapExtensions
	{
		/// <summary>
		/// Applies a conversion to a value; a null value gives the default of the result type.
		/// </summary>
		public static TResult Map<TSource, TResult>(this TSource source, Func<TSource, TResult> selector)
			where TSource : class
		{
			return source == null ? default(TResult) : selector(source);
		}
	}
}
