using System.Collections.Generic;
using System.Linq;

namespace Solridex.Business.Extensions
{
	public static class BatchExtensions
	{
		/// <summary>
		/// Splits a sequence into consecutive groups of <paramref name="size"/> items (the last
		/// one may be smaller), e.g. 250 items in groups of 100 give 100, 100 and 50.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> GroupBy<T>(this IEnumerable<T> source, int size)
		{
			return source.Chunk(System.Math.Max(size, 1));
		}
	}
}
