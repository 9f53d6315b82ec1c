using System;

namespace velneNex.Umbrella.Reactive
{
	/// <summary>
	/// An observer that also holds resources, released by Dispose (for example an operation that
	/// the notifications report on).
	/// </summary>
	public interface IDisposableObserver<in T> : IObserver<T>, IDisposable
	{
	}
}
