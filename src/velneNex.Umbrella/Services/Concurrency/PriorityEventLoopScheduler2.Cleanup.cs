using System.Threading;

namespace velneNex.Umbrella.Services.Concurrency
{
	public partial class PriorityEventLoopScheduler2
	{
		private int _exitedRunners;

		/// <summary>
		/// Called by a worker that leaves because the queue is empty (exitIfEmpty). Once every
		/// worker has left, the scheduler forgets them, so that EnsureThread starts new ones.
		/// </summary>
		private void CleanupThread()
		{
			if (Interlocked.Increment(ref _exitedRunners) < _degreeOfParallelism)
			{
				return;
			}

			Interlocked.Exchange(ref _exitedRunners, 0);
			_runners = null;
		}
	}
}
