using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace System.Threading.Tasks
{
	/// <summary>
	/// <c>FirstAsync(ct)</c>: the first value of an observable (or async value), as a task.
	/// </summary>
	public static class ObservableFirstAsyncExtensions
	{
		/// <summary>
		/// The first value, as a task; cancelling the token disposes the subscription. A source
		/// that completes without value fails the task with an <see cref="InvalidOperationException"/>.
		/// </summary>
		public static Task<T> FirstAsync<T>(this IObservable<T> source, CancellationToken ct)
		{
			return source.Take(1).ToTask(ct);
		}
	}
}
