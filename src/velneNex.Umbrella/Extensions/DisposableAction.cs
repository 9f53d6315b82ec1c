using System;
using System.Threading;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// A disposable that runs an action on its first disposal.
	/// </summary>
	public class DisposableAction : IDisposable
	{
		private Action _action;

		public DisposableAction(Action action)
		{
			_action = action ?? throw new ArgumentNullException(nameof(action));
		}

		public void Dispose()
		{
			Interlocked.Exchange(ref _action, null)?.Invoke();
		}
	}
}
