using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Web.Cache
{
	/// <summary>
	/// Retries of the cache's storage operations, which may fail when another operation holds the
	/// same file for a moment.
	/// </summary>
	public static class FuncExtensions
	{
		/// <summary>
		/// Runs <paramref name="operation"/> up to <paramref name="tries"/> times, until it
		/// succeeds; the error of the last try is thrown. Cancellation is not retried.
		/// </summary>
		public static async Task<T> Retry<T>(Func<CancellationToken, Task<T>> operation, CancellationToken ct, int tries)
		{
			if (operation == null)
			{
				throw new ArgumentNullException("operation");
			}

			for (var attempt = 1; ; attempt++)
			{
				ct.ThrowIfCancellationRequested();
				try
				{
					return await operation(ct);
				}
				catch (OperationCanceledException) when (ct.IsCancellationRequested)
				{
					throw;
				}
				catch (Exception) when (attempt < tries)
				{
				}

				// Leave the failing continuation before trying again.
				await Task.Yield();
			}
		}

		/// <summary>
		/// Same as the other Retry, for an operation without a result.
		/// </summary>
		public static Task Retry(Func<CancellationToken, Task> operation, CancellationToken ct, int tries)
		{
			if (operation == null)
			{
				throw new ArgumentNullException("operation");
			}

			return Retry<bool>(async ct2 =>
			{
				await operation(ct2);
				return true;
			}, ct, tries);
		}
	}
}
