using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// A lazily started, cancellable asynchronous single value: nothing runs before a subscription,
	/// a subscriber gets one value then OnCompleted (or nothing then OnCompleted, or OnError), and
	/// disposing the subscription cancels the work. It can be awaited, and used with every Rx
	/// operator.
	/// </summary>
	public interface IAsyncValue<out T> : IObservable<T>
	{
	}
}
