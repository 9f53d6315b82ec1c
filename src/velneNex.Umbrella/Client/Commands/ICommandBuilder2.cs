using System;
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;

namespace velneNex.Umbrella.Client.Commands
{
	/// <summary>
	/// Define a command builder
	/// </summary>
	public interface ICommandBuilder2<TParam> 
	{
		/// <summary>
		/// Gets the Name for this command
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Define the action to execute when this command is wrote
		/// </summary>
        Action<TParam> ExecuteMethod { get; set; }

		/// <summary>
		/// Define the action to execute when an error occurred (optional)
		/// </summary>
        Action<Exception> ErrorMethod { get; set; }

		/// <summary>
		/// Defines the dependencies that will be considered for the can execute evaluation.
		/// </summary>
		/// <remarks>
		///	Manipulate this instance within a builder to enhance the can execute evaluation.
		/// </remarks>
        IList<ICommand> Dependencies { get; set; }

		/// <summary>
		/// Gets or sets the observable sequence that is used to get the can execute value from.
		/// </summary>
		/// <remarks>
		///	The value got in the sequence will have an impact on the evaluation of CanExecute.
		/// In most of the case, prefer using RaiseCanExecute if you don't have access to a "state".
		/// </remarks>
        IObservable<bool> CanExecuteProperty { get; set; }

		/// <summary>
		/// Gets or sets the observable sequence that will notify a change to can execute.
		/// </summary>
		/// <remarks>
		///	This observable is useful when you data availability checks to consider in can execute.
		/// </remarks>
        IObservable<Unit> RaiseCanExecute { get; set; }

		/// <summary>
		/// Defines the predicate used to evaluate can execute and a given parameter.
		/// This delegate will be evaluated after the underlying dependencies and observables.
		/// </summary>
        Func<TParam, bool> CanExecutePredicate { get; set; }

		/// <summary>
		/// Gets the decorators already assigned to this instance.
		/// </summary>
        IList<Func<ICommand, ICommand>> Decorators { get; set; }

		/// <summary>
		/// Build the ReactiveCommand with the informations contained in this builder.
		/// </summary>
		/// <remarks>
		/// All decorators will be decorated to the final built ICommand from the current command.
		/// </remarks>
		/// <returns>A new ReactiveCommand</returns>
        ICommand Build();
	}
}
