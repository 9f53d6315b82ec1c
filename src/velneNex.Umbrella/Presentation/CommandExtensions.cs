using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella.Client.Commands;

namespace velneNex.Umbrella.Presentation
{
	/// <summary>
	/// Extensions to observe commands.
	/// </summary>
	public static class CommandExtensions
	{
		/// <summary>
		/// Sends whether the command is executing: its current state at subscription, then each
		/// change, on the given scheduler if any.
		/// </summary>
		public static IObservable<bool> ObserveIsExecuting(this IAsyncCommand2 command, IScheduler scheduler = null)
		{
			if (command == null) throw new ArgumentNullException(nameof(command));

			var isExecuting = Observable
				.Create<bool>(observer =>
				{
					PropertyChangedEventHandler handler = (snd, e) =>
					{
						if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IAsyncCommand2.IsExecuting))
						{
							observer.OnNext(command.IsExecuting);
						}
					};

					command.PropertyChanged += handler;
					observer.OnNext(command.IsExecuting);

					return () => command.PropertyChanged -= handler;
				})
				.DistinctUntilChanged();

			return scheduler == null ? isExecuting : isExecuting.ObserveOn(scheduler);
		}

		/// <summary>
		/// Sends whether the current command of the source is executing; a command that is not an
		/// <see cref="IAsyncCommand2"/> (or none) never is.
		/// </summary>
		public static IObservable<bool> ObserveIsExecuting(this IObservable<ICommand> commands, IScheduler scheduler = null)
		{
			if (commands == null) throw new ArgumentNullException(nameof(commands));

			return commands
				.Select(command => command is IAsyncCommand2 asyncCommand
					? asyncCommand.ObserveIsExecuting(scheduler)
					: Observable.Return(false))
				.Switch()
				.DistinctUntilChanged();
		}
	}
}
