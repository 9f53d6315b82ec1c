using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace velneNex.Umbrella.Client.Commands
{
	/// <summary>
	///	Defines an asynchronoous command builder.
	/// </summary>
	public interface IAsyncCommandBuilder2<TParam, TResult> 
	{
		/// <summary>
		/// Gets the Name for this command
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Define the source for this async command
		/// <remarks>
		/// Way to set the source both syncronously and asynchronously
		/// </remarks>
		/// </summary>
		/// <example>
		/// <code source="..\samples\velneNex.Umbrella.Sample\Commands\dox\AsyncSource.Naive.cs" region="Doc.AsyncSource.Naive" lang="C#"/>
		/// <code source="..\samples\velneNex.Umbrella.Sample\Commands\dox\AsyncSource.WithSynchronous.cs" region="Doc.AsyncSource.WithSynchronous" lang="C#"/>
		/// <code source="..\samples\velneNex.Umbrella.Sample\Commands\dox\AsyncSource.WithCancellation.cs" region="Doc.AsyncSource.WithCancellation" lang="C#"/>
		/// </example>
        Func<TParam, CancellationToken, Task<TResult>> Source { get; set; }

		/// <summary>
		/// Define the action to execute when this command is wrote
		/// </summary>
        Action<TResult> ExecuteMethod { get; set; }

		/// <summary>
		/// Define the action to execute when an error occurred (optional)
		/// </summary>
        Action<Exception> ErrorMethod { get; set; }

		/// <summary>
		/// Define dependencies of this command
		/// </summary>
        IList<ICommand> Dependencies { get; set; }

		/// <summary>
		/// Define the observable used to notify the current command about its can execute update.
		/// </summary>
        IObservable<bool> CanExecuteProperty { get; set; }
        /// <summary>
        /// Each value only asks for CanExecute to be evaluated again; the value itself carries no
        /// state.
        /// </summary>
        IObservable<Unit> RaiseCanExecute { get; set; }
        /// <summary>
        /// Evaluated together with the parameter; returning false disables the command for that
        /// parameter.
        /// </summary>
        Func<TParam, bool> CanExecutePredicate { get; set; }

		/// <summary>
		/// Gets the decorators already assigned to this instance.
		/// </summary>
        IList<Func<IAsyncCommand2, IAsyncCommand2>> Decorators { get; set; }

		/// <summary>
		/// Receives the error and the token of the run that failed; errors from a cancelled run are
		/// not passed to it.
		/// </summary>
		Func<Exception, CancellationToken, Task> AsyncErrorHandlerFactory { get; set; }

		bool GlobalExecutionNotification { get; set; }

		/// <summary>
		/// Build the ReactiveCommand with the informations contained in this builder.
		/// </summary>
		/// <remarks>
		/// All decorators will be decorated to the final built ICommand from the current command.
		/// </remarks>
		/// <returns>A new ReactiveCommand</returns>
		IAsyncCommand2 Build();
	}
}
