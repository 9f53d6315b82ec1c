using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Extensions
{
	public static class TaskFactoryArrayExtensions
	{
		/// <summary>
		/// Runs the operations with at most <paramref name="maxConcurrency"/> of them at a time,
		/// and returns their results in the order of the operations.
		/// </summary>
		public static async Task<T[]> ToArrayAsync<T>(this IEnumerable<Func<CancellationToken, Task<T>>> operations, int maxConcurrency, CancellationToken ct)
		{
			var pending = operations.ToArray();
			var results = new T[pending.Length];

			using (var gate = new SemaphoreSlim(Math.Max(maxConcurrency, 1)))
			{
				await Task.WhenAll(pending.Select(async (operation, index) =>
				{
					await gate.WaitAsync(ct).ConfigureAwait(false);
					try
					{
						results[index] = await operation(ct).ConfigureAwait(false);
					}
					finally
					{
						gate.Release();
					}
				})).ConfigureAwait(false);
			}

			return results;
		}
	}
}
