/*
 * Bridges ICommand to Rx by exposing CanExecuteChanged as a Unit stream, and runs a command only
 * when it is non-null and reports it can execute.
 */
namespace velneNex.Umbrella.Client
{
	using System;
	using System.Windows.Input;
	
	public static class ICommandExtensions
	{
		public static IObservable<System.Reactive.Unit> ObserveCanExecute(this ICommand command)
		{
			// Subscribing attaches a CanExecuteChanged handler and disposing detaches it; each
			// event becomes one Unit.
			return System.Reactive.Linq.Observable.Select(System.Reactive.Linq.Observable.FromEventPattern(
				h => { command.CanExecuteChanged += h; },
				h => { command.CanExecuteChanged -= h; },
				System.Reactive.Concurrency.Scheduler.Immediate
				), // EventPattern<object>
				_ => System.Reactive.Unit.Default);
		}

		public static void ExecuteIfPossible(this ICommand command, object parameter = null)
		{
			if (command != null && command.CanExecute(parameter))
			{
				command.Execute(parameter);
			}
		}
	}
}
