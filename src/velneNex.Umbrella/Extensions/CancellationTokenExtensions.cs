using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Helpers on cancellation tokens.
	/// </summary>
	public static class CancellationTokenExtensions
	{
		/// <summary>
		/// Runs the function with a token of its own, linked to <paramref name="ct"/> and cancelled
		/// once the function completes, so work it left running stops with it.
		/// </summary>
		public static async Task<TResult> Using<TResult>(this CancellationToken ct, Func<CancellationToken, Task<TResult>> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			using (var scope = CancellationTokenSource.CreateLinkedTokenSource(ct))
			{
				try
				{
					return await function(scope.Token);
				}
				finally
				{
					scope.Cancel();
				}
			}
		}
	}
}
