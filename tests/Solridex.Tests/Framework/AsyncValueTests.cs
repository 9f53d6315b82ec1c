/*
 * Checks the AsyncValue factories and operators by counting how often each delegate runs,
 * recording what subscribers receive, and awaiting or subscribing in a chosen order. Each test
 * builds its own values and shares no state with the others. A HistoricalScheduler makes scheduled
 * work run only on Start(), and a five-second WaitAsync keeps a missing cancellation from hanging
 * the run.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The async values (006) that the view models and the shell's start load their data with:
	/// lazy start, the value and error paths, cancellation, and the chaining operators.
	/// </summary>
	public class AsyncValueTests
	{
		/// <summary>
		/// Nothing runs before the first await, which completes as "story 1". A later Subscribe
		/// starts a second run, so runs is 2 before that subscription is disposed, and disposing it
		/// must cancel that run's token.
		/// </summary>
		[Fact]
		public async Task FromTask_RunsPerSubscription_AndDisposingCancelsItsToken()
		{
			var runs = 0;
			var cancelled = new TaskCompletionSource<bool>();
			var value = AsyncValue.FromTask(async ct =>
			{
				runs++;
				ct.Register(() => cancelled.TrySetResult(true));
				// The first run finishes at once; every later run can only end when its token is
				// cancelled.
				await Task.Delay(runs == 1 ? 0 : Timeout.Infinite, ct);
				return "story " + runs;
			});

			Assert.Equal(0, runs);
			Assert.Equal("story 1", await value);
			var subscription = value.Subscribe(_ => { });
			Assert.Equal(2, runs);
			subscription.Dispose();
			Assert.True(await cancelled.Task.WaitAsync(TimeSpan.FromSeconds(5)));
		}

		[Fact]
		public async Task Errors_ReachTheAwaiterAndTheSubscriber()
		{
			var faulted = AsyncValue.FromTask<int>(async ct =>
			{
				await Task.Yield();
				throw new InvalidOperationException("story gone");
			});
			Exception seen = null;
			var done = new TaskCompletionSource<bool>();

			// The subscriber is attached before the await, so both the subscriber and the awaiter
			// must see the same failure.
			faulted.Subscribe(_ => done.TrySetResult(false), e => { seen = e; done.TrySetResult(true); });

			Assert.Equal("story gone", (await Assert.ThrowsAsync<InvalidOperationException>(async () => await faulted)).Message);
			Assert.True(await done.Task);
			Assert.Equal("story gone", seen.Message);
			// The DeferredStart delegate throws at once, and the exception must come out of the
			// await. Awaiting Empty must throw because it never yields a value.
			await Assert.ThrowsAsync<FormatException>(async () => await AsyncValue.DeferredStart<int>(() => throw new FormatException()));
			await Assert.ThrowsAsync<InvalidOperationException>(async () => await AsyncValue.Empty<int>());
		}

		[Fact]
		public void DeferredStart_RunsOnlyWhenSubscribed_OnItsScheduler()
		{
			var scheduler = new HistoricalScheduler();
			var runs = 0;
			var values = new List<string>();
			var value = AsyncValue.DeferredStart(() => "shell " + ++runs, scheduler);

			scheduler.Start();
			Assert.Equal(0, runs);

			// Subscribing only schedules the delegate, so runs stays 0 until the scheduler is
			// started.
			value.Subscribe(values.Add);
			Assert.Equal(0, runs);
			scheduler.Start();
			Assert.Equal(new[] { "shell 1" }, values);

			// This subscription is disposed before the scheduler runs its work, so runs stays at
			// 1.
			value.Subscribe(values.Add).Dispose();
			scheduler.Start();
			Assert.Equal(1, runs);
		}

		[Fact]
		public async Task Chaining_CarriesValuesAndErrors_AndProcessingStateEndsEitherWay()
		{
			var states = new List<bool>();
			var processing = Observer.Create<bool>(states.Add);

			// Traced: 2 becomes 20 through the Task selector, then "parts: 20" through the
			// AsyncValue selector.
			var chained = AsyncValue.Return(2)
				.SelectValue(async n => { await Task.Yield(); return n * 10; })
				.SelectValue(n => AsyncValue.Return("parts: " + n))
				.ProcessingState(processing);
			Assert.Equal("parts: 20", await chained);

			var failing = AsyncValue.Return(2)
				.SelectValue(new Func<int, Task<int>>(async n => { await Task.Yield(); throw new TimeoutException(); }))
				.ProcessingState(processing);
			await Assert.ThrowsAsync<TimeoutException>(async () => await failing);

			// Each chain reports true when it starts and false when it ends, whether with a value
			// or an error. CombineLatest keeps input order even though its first value arrives 20
			// ms later, and an empty input gives an empty array.
			Assert.Equal(new[] { true, false, true, false }, states);
			Assert.Equal(new[] { 1, 2 }, await AsyncValueExtensions.CombineLatest(new[] { AsyncValue.FromTask(async () => { await Task.Delay(20); return 1; }), AsyncValue.Return(2) }));
			Assert.Empty(await AsyncValueExtensions.CombineLatest(new IAsyncValue<int>[0]));
		}
	}
}
