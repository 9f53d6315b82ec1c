using System.Threading;
using System.Threading.Tasks;

namespace System.Reactive.Threading.Tasks
{
	/// <summary>
	/// Awaiting the first value of an observable, next to Rx's own task conversions (the callers
	/// reach these through <c>using System.Reactive.Threading.Tasks</c>).
	/// </summary>
	public static class ObservableTaskExtensions
	{
		/// <summary>
		/// The first value, as a task; cancelling the token disposes the subscription. A source
		/// that completes without value fails the task with <see cref="InvalidOperationException"/>.
		/// </summary>
		public static Task<T> FirstAsync<T>(this IObservable<T> source, CancellationToken ct)
		{
			return System.Reactive.Linq.Observable.Take(source, 1).ToTask(ct);
		}

		/// <summary>
		/// The first value, or <paramref name="defaultValue"/> when the source completes empty.
		/// </summary>
		public static Task<T> FirstOrDefaultAsync<T>(this IObservable<T> source, CancellationToken ct, T defaultValue = default(T))
		{
			var first = System.Reactive.Linq.Observable.Take(source, 1);
			return System.Reactive.Linq.Observable.DefaultIfEmpty(first, defaultValue).ToTask(ct);
		}
	}
}
