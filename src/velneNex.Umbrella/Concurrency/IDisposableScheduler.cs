using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// A scheduler that owns resources (a loop, a dispatcher subscription) released by Dispose.
	/// </summary>
	public interface IDisposableScheduler : IScheduler, IDisposable
	{
	}
}
