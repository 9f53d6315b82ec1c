/*
 * Builds commands from a CommandProvider2 whose InlineSchedulers run dispatcher, pool and
 * new-thread work at once on the calling thread. Because of that, most effects are visible
 * straight after Execute. Continuations of awaited tasks can still arrive later, which WaitUntil
 * polls for. Every command sends its errors to _errors, so tests can assert that none or exactly
 * one occurred.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The commands (001) behind every button of the app: the provider's cache by name, can-execute
	/// rules, running, errors, cancellation of a replaced run, and chained commands.
	/// </summary>
	public sealed class CommandTests : IDisposable
	{
		/// <summary>
		/// Each test instance has its own provider, disposed after the test.
		/// </summary>
		private readonly CommandProvider2 _provider = new CommandProvider2(new InlineSchedulers());
		private readonly List<Exception> _errors = new List<Exception>();

		public CommandTests()
		{
			AppStart.Schedulers();
		}

		public void Dispose()
		{
			_provider.Dispose();
		}

		/// <summary>
		/// Builds an async command with a no-op callback by default, the given chained commands and
		/// errors collected in _errors. The cast to IAsyncCommand3 gives access to
		/// ObserveIsExecuting.
		/// </summary>
		private IAsyncCommand3 Async<TParam, TResult>(string name, Func<TParam, CancellationToken, Task<TResult>> source, Action<TResult> callback = null, params ICommand[] then) =>
			(IAsyncCommand3)_provider.GetAsync<TParam, TResult>(name, b => b.Execute(source).Callback(callback ?? (_ => { })).Callback(then).Error(_errors.Add));

		[Fact]
		public void Get_SameName_ReturnsTheFirstCommandWithoutRunningTheFactoryAgain()
		{
			var built = 0;
			// Counting factory calls shows that the second Get returns the cached command without
			// building it again.
			Func<ICommandBuilder2<object>, ICommandBuilder2<object>> factory = b => { built++; return b.Execute(_ => { }).Error(_errors.Add); };

			var first = _provider.Get("refresh", factory);

			Assert.Same(first, _provider.Get("refresh", factory));
			Assert.Equal(1, built);
		}

		[Fact]
		public void Build_NeedsExactlyOneErrorHandler()
		{
			// The test expects a missing Error handler to throw ArgumentNullException and both
			// Error and ErrorAsync together to throw InvalidOperationException.
			Assert.Throws<ArgumentNullException>(() => _provider.Get("a", b => b.Execute(_ => { })));
			Assert.Throws<InvalidOperationException>(() => _provider.GetAsync<object, int>("b", b => b
				.Execute(async (p, ct) => 1).Error(_errors.Add).ErrorAsync(async e => { })));
		}

		[Fact]
		public void Execute_PassesTheParameter_AndAThrowingActionReachesTheErrorHandler()
		{
			var seen = new List<string>();
			var command = _provider.Get<string>("open", b => b.Execute(p =>
			{
				seen.Add(p);
				if (p == "bad") throw new FormatException(p);
			}).Error(_errors.Add));

			command.Execute("story");
			// The FormatException ends up in _errors instead of escaping Execute, and the earlier
			// run still counted.
			command.Execute("bad");

			Assert.Equal(new[] { "story", "bad" }, seen);
			Assert.IsType<FormatException>(Assert.Single(_errors));
		}

		[Theory]
		[InlineData("ok", true)]
		[InlineData("no", false)]
		[InlineData(5, false)]
		public void CanExecute_AsksThePredicate_AndRefusesOtherParameterTypes(object parameter, bool expected)
		{
			var command = _provider.Get<string>("vote", b => b.CanExecute(p => p != "no").Execute(_ => { }).Error(_errors.Add));

			Assert.Equal(expected, command.CanExecute(parameter));
		}

		[Fact]
		public async Task AsyncCommand_IsExecutingUntilItsTaskEnds_ThenCallsBack()
		{
			var done = new TaskCompletionSource<int>();
			var results = new List<int>();
			var states = new List<bool>();
			// Returning done.Task lets the test decide when the run ends.
			var command = Async<object, int>("load", (p, ct) => done.Task, results.Add);
			command.ObserveIsExecuting().Subscribe(states.Add);

			command.Execute(null);
			Assert.True(command.IsExecuting);
			// A command that is running reports that it cannot execute.
			Assert.False(command.CanExecute(null));

			done.SetResult(42);
			await WaitUntil(() => !command.IsExecuting);

			Assert.Equal(new[] { 42 }, results);
			// Although the subscription came before Execute, only the start and the end of the run
			// are expected, with no value pushed on subscribe.
			Assert.Equal(new[] { true, false }, states);
			Assert.True(command.CanExecute(null));
		}

		[Fact]
		public async Task Execute_WhileRunning_CancelsThePreviousRunAndDropsItsError()
		{
			var tokens = new List<CancellationToken>();
			var results = new List<string>();
			var command = Async<string, string>("search", async (p, ct) =>
			{
				tokens.Add(ct);
				// Only "slow" waits, and it waits until its token is cancelled, which the second
				// Execute is expected to do.
				if (p == "slow") await Task.Delay(Timeout.Infinite, ct);
				return p;
			}, results.Add);

			command.Execute("slow");
			command.Execute("fast");
			await WaitUntil(() => !command.IsExecuting);

			Assert.True(tokens[0].IsCancellationRequested);
			Assert.Equal(new[] { "fast" }, results);
			// The cancelled run's OperationCanceledException is expected not to reach the error
			// handler.
			Assert.Empty(_errors);
		}

		[Fact]
		public async Task ChainedCommand_GatesCanExecute_AndRunsWithTheResult()
		{
			var enabled = false;
			var received = new List<string>();
			var next = _provider.Get<string>("show", b => b.CanExecute(p => enabled).Execute(received.Add).Error(_errors.Add));
			var command = Async<object, string>("fetch", async (p, ct) => "story-101", then: next);

			// The chained command's CanExecute also decides the first command's CanExecute, so
			// this is false while enabled is false.
			Assert.False(command.CanExecute(null));
			enabled = true;
			command.Execute(null);
			await WaitUntil(() => !command.IsExecuting);

			// The first command's result is passed as the parameter of the chained command.
			Assert.Equal(new[] { "story-101" }, received);
		}

		[Fact]
		public void CanExecuteObservable_LatestValueDecides_AndAnErrorDisablesForGood()
		{
			var canExecute = new Subject<bool>();
			var changes = 0;
			var command = _provider.GetAsync<object, int>("send", b => b.CanExecute(canExecute).Execute(async (p, ct) => 1).Error(_errors.Add));
			command.CanExecuteChanged += (s, e) => changes++;

			// Before the observable sends any value, the command can execute.
			Assert.True(command.CanExecute(null));
			canExecute.OnNext(false);
			Assert.False(command.CanExecute(null));
			canExecute.OnNext(true);
			Assert.True(command.CanExecute(null));
			canExecute.OnError(new InvalidOperationException());
			Assert.False(command.CanExecute(null));
			// The three changes are false, true and the error. The starting state raises nothing.
			Assert.Equal(3, changes);
		}

		[Fact]
		public void Decorators_WrapInTheOrderAdded()
		{
			var order = new List<string>();
			// The first decorator wraps the built command in Named. The second decorator receives
			// that Named, so the recorded order shows the wrapping order.
			_provider.Get("d", b => b.Execute(_ => { }).Error(_errors.Add).Decorator(
				c => { order.Add("first"); return new Named(c, "first"); },
				c => { order.Add(((Named)c).Name + ">second"); return c; }));

			Assert.Equal(new[] { "first", "first>second" }, order);
		}

		[Fact]
		public async Task DisposingTheProvider_CancelsRunningCommandsAndEndsTheAnnouncements()
		{
			var provider = new CommandProvider2(new InlineSchedulers());
			var token = CancellationToken.None;
			var announced = new List<IAsyncCommand2>();
			var completed = false;
			provider.NewRegisteredCommands.Subscribe(announced.Add, () => completed = true);
			// The test expects a command built with GlobalExecutionNotification(true) to be
			// announced exactly once on NewRegisteredCommands.
			var command = provider.GetAsync<object, int>("long", b => b.GlobalExecutionNotification(true)
				.Execute(async (p, ct) => { token = ct; await Task.Delay(Timeout.Infinite, ct); return 0; }).Error(_errors.Add));

			command.Execute(null);
			provider.Dispose();
			// The wait is on the token rather than on IsExecuting, so it proves that disposing the
			// provider cancels the run.
			await WaitUntil(() => token.IsCancellationRequested);

			Assert.False(command.IsExecuting);
			Assert.Same(command, Assert.Single(announced));
			Assert.True(completed);
		}

		/// <summary>
		/// Polls up to 200 times at 10 ms, about 2 seconds in all. It then asserts, so a condition
		/// that never holds fails the test instead of hanging it.
		/// </summary>
		private static async Task WaitUntil(Func<bool> condition)
		{
			for (var i = 0; i < 200 && !condition(); i++)
			{
				await Task.Delay(10);
			}

			Assert.True(condition());
		}

		/// <summary>
		/// Forwards CanExecute and Execute to the wrapped command and keeps a name that a later
		/// decorator can read. CanExecuteChanged subscriptions are dropped.
		/// </summary>
		private sealed class Named : ICommand
		{
			private readonly ICommand _inner;

			public Named(ICommand inner, string name)
			{
				_inner = inner;
				Name = name;
			}

			public string Name { get; }

			public event EventHandler CanExecuteChanged { add { } remove { } }

			public bool CanExecute(object parameter) => _inner.CanExecute(parameter);

			public void Execute(object parameter) => _inner.Execute(parameter);
		}

		private sealed class InlineSchedulers : ISchedulers
		{
			public IScheduler Dispatcher => Scheduler.Immediate;

			public IScheduler ThreadPool => Scheduler.Immediate;

			public IScheduler NewThread => Scheduler.Immediate;

			/// <summary>
			/// CurrentThread stays on the queuing Scheduler.CurrentThread, unlike the other
			/// schedulers, which run immediately.
			/// </summary>
			public IScheduler CurrentThread => Scheduler.CurrentThread;

			public IScheduler Immediate => Scheduler.Immediate;

			/// <summary>
			/// The tests need no event loop, so asking for one throws.
			/// </summary>
			public IDisposableScheduler CreateEventLoop(Action<Exception> onUnhandledException = null, string name = null) => throw new NotSupportedException();
		}
	}
}
