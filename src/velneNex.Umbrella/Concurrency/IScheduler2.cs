using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// A scheduler that also takes stateless work items directly.
	/// </summary>
	public interface IScheduler2 : IScheduler
	{
		IDisposable Schedule(Func<IScheduler, IDisposable> action);

		IDisposable Schedule(TimeSpan dueTime, Func<IScheduler, IDisposable> action);

		IDisposable Schedule(DateTimeOffset dueTime, Func<IScheduler, IDisposable> action);
	}
}
