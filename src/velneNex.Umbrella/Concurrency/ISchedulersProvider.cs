using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Supplies the schedulers behind <see cref="Schedulers"/>.
	/// </summary>
	public interface ISchedulersProvider
	{
		/// <summary>
		/// The default background scheduler.
		/// </summary>
		IScheduler Default { get; }

		/// <summary>
		/// Tells whether the calling thread is a dispatcher (UI) thread, and which one.
		/// </summary>
		ISchedulerInfo GetCurrentSchedulerInfo();
	}
}
