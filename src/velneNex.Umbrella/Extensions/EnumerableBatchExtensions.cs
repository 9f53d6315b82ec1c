using System;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Splitting of sequences into batches. Internal: the app keeps its own batching helper of the
	/// same shape, and a public one here would make its calls ambiguous.
	/// </summary>
	internal static class EnumerableBatchExtensions
	{
		/// <summary>
		/// Splits a sequence into consecutive groups of <paramref name="size"/> items in order (the
		/// last one may be smaller), e.g. 7 items in groups of 3 give 3, 3 and 1.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> GroupBy<T>(this IEnumerable<T> source, int size)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			return source.Chunk(Math.Max(size, 1));
		}
	}
}
