using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The priority scheduler of the framework's core that the program
	/// runs its background work on (Module.InitializeSchedulers).
	/// </summary>
	public class PrioritySchedulerTests
	{
		/// <summary>
		/// Work scheduled at one priority while the runner is busy runs in the order it was
		/// scheduled (PriorityEventLoopSchedulerBeta.FillQueue).
		/// </summary>
		[Fact]
		public async Task PriorityScheduler_SamePriorityWorkQueuedWhileBusy_RunsInScheduleOrder()
		{
			var scheduler = new TaskPriorityEventLoopSchedulerBeta(e => { }, null, null, 1);
			var busy = new TaskCompletionSource<bool>();
			var release = new ManualResetEventSlim();
			var order = new List<int>();
			var done = new TaskCompletionSource<bool>();
			try
			{
				var normal = scheduler.CreatePriorityScheduler(5);
				normal.Schedule(() => { busy.SetResult(true); release.Wait(); });
				await busy.Task;

				for (var i = 1; i <= 5; i++)
				{
					var index = i;
					normal.Schedule(() =>
					{
						order.Add(index);
						if (index == 5) done.SetResult(true);
					});
				}
				release.Set();

				await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, order);
			}
			finally
			{
				release.Set();
				scheduler.Dispose();
			}
		}
	}
}
