using System;
using System.Threading;

namespace velneNex.Umbrella.Services.Input
{
	/// <summary>
	/// An event that its observers may cancel (a back button press…); cancelling runs the given
	/// action once, for instance to mark the platform event as handled.
	/// </summary>
	public class Cancellable
	{
		private readonly Action _onCancel;
		private int _isCancelled;

		public Cancellable(Action onCancel)
		{
			_onCancel = onCancel;
		}

		public bool IsCancelled
		{
			get { return _isCancelled != 0; }
		}

		public void Cancel()
		{
			if (Interlocked.Exchange(ref _isCancelled, 1) == 0 && _onCancel != null)
			{
				_onCancel();
			}
		}
	}
}
