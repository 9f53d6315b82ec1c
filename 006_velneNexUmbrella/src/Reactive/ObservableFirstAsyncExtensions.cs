using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace System.Threading.Tasks
{
	/// <summary>
	/// <c>FirstAsync(ct)</c> for the app's files that import neither velneNex.Umbrella nor its
	/// extensions, only the task namespaces. Where velneNex.Umbrella is imported too, its
	/// <c>AsyncValueExtensions.FirstAsync</c> is the one chosen: this one has a trailing optional
	/// parameter (the caller's name, filled in by the compiler), and C# prefers the overload that
	/// needs no default argument.
	/// </summary>
	public static class ObservableFirstAsyncExtensions
	{
		/// <summary>
		/// The first value, as a task; cancelling the token disposes the subscription. A source
		/// that completes without value fails the task with an <see cref="InvalidOperationException"/>
		/// naming the caller.
		/// </summary>
		public static async Task<T> FirstAsync<T>(this IObservable<T> source, CancellationToken ct, [CallerMemberName] string caller = null)
		{
			try
			{
				return await source.Take(1).ToTask(ct);
			}
			catch (InvalidOperationException e) when (!ct.IsCancellationRequested)
			{
				throw new InvalidOperationException("The observable awaited by " + caller + " completed without a value.", e);
			}
		}
	}
}
