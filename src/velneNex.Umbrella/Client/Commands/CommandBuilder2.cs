/*
 * Builds a synchronous ICommand by adapting a plain Action<TParam> into the asynchronous shape
 * that ReactiveAsyncCommand<TParam, Unit> expects, then wrapping the result in the registered
 * decorators. The property setters only log overwrites and conflicts. Build checks that
 * ErrorMethod and both lists are present, fills in a missing ExecuteMethod, and chooses the
 * constructor overload from the can-execute inputs, with the predicate taking priority over
 * CanExecuteProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive;

namespace velneNex.Umbrella.Client.Commands
{
	public class CommandBuilder2<TParam> : ICommandBuilder2<TParam>
	{
		private Action<TParam> _executeMethod;
		private IObservable<Boolean> _canExecuteProperty;
		private IObservable<Unit> _raiseCanExecute;
		private Action<System.Exception> _errorMethod;

		/// <summary>
		/// CanExecutePredicate defaults to always true, so CanExecuteProperty only takes effect
		/// once the predicate is cleared, as the CanExecute extension overload taking an observable
		/// does.
		/// </summary>
		public CommandBuilder2(String name, ISchedulers schedulers)
		{
			this.Name = name;

			this.Schedulers = schedulers;
			this.ExecuteMethod = null;

			this.CanExecuteProperty = null;
			this.RaiseCanExecute = null;
			this.CanExecutePredicate = param => true;

			this.Dependencies = new List<ICommand>();
			this.Decorators = new List<Func<ICommand, ICommand>>();
		}

		public String Name { get; private set; }

		public IObservable<Boolean> CanExecuteProperty
		{
			get { return _canExecuteProperty; }
			set
			{
				if (_canExecuteProperty != null && value != null)
				{
					this.Log().Error("Double assignation of 'CanExecuteProperty', previous is lost.");
				}

				if (this.RaiseCanExecute != null && value != null)
				{
					this.Log().Error("Cannot assign both 'CanExecuteProperty' and 'RaiseCanExecute', 'CanExecuteProperty' will be ignored.");
				}

				_canExecuteProperty = value;
			}
		}

		public IObservable<Unit> RaiseCanExecute
		{
			get { return _raiseCanExecute; }
			set
			{
				if (_raiseCanExecute != null && value != null)
				{
					this.Log().Error("Double assignation of 'RaiseCanExecute', previous is lost.");
				}
				
				if (this.CanExecuteProperty != null && value != null)
				{
					this.Log().Error("Cannot assign both 'CanExecuteProperty' and 'RaiseCanExecute', 'CanExecuteProperty' will be ignored.");
				}
				
				_raiseCanExecute = value;
			}
		}

		public Func<TParam, Boolean> CanExecutePredicate { get; set; }

		public Action<System.Exception> ErrorMethod
		{
			get { return _errorMethod; }
			set
			{
				if (_errorMethod != null && value != null)
				{
					this.Log().Warn("Double assignation of 'ErrorMethod', previous is lost.");
				}
				_errorMethod = value;
			}
		}

		public IList<ICommand> Dependencies { get; set; }
		public IList<Func<ICommand, ICommand>> Decorators { get; set; }
		public ISchedulers Schedulers { get; set; }

		public Action<TParam> ExecuteMethod
		{
			get { return _executeMethod; }
			set
			{
				if (_executeMethod != null && value != null)
				{
					this.Log().Error("Double assignation of 'ExecuteMethod', previous is lost.");
				}
				_executeMethod = value;
			}
		}

		public ICommand Build()
		{
			if (this.ErrorMethod == null)
			{
				throw new ArgumentNullException("OnError", "You cannot create command without error handler. For convenience compatibility, you can define CommandProvider2.DefaultErrorHandler.");
			}
			if (this.Dependencies == null)
			{
				throw new ArgumentNullException("Dependencies");
			}
			if (this.Decorators == null)
			{
				throw new ArgumentNullException("Decorators");
			}

			// A missing ExecuteMethod is not an error; it is replaced on the builder itself with
			// Actions<TParam>.Null, so a second Build call finds it set and does not warn again.
			if (this.ExecuteMethod == null)
			{
				this.Log().Warn("ExecuteMethod not set. Will be set to empty action as crash prevention.  To fix, you should add a .Execute() to the CommandBuilder.");
				this.ExecuteMethod = Actions<TParam>.Null;
			}


			ICommand innerCommand;

			// Wraps the synchronous action as an async source returning Unit.Default; it reads
			// this.ExecuteMethod on each run, so later changes to the builder's ExecuteMethod
			// reach the built command.
			Func<TParam, CancellationToken, Task<Unit>> source = async (param, ct) =>
				{
					this.ExecuteMethod(param);
					return Unit.Default;
				};

			// Adapts ErrorMethod to the async error-handler shape; the cancellation token is not
			// used.
			Func<System.Exception, CancellationToken, Task> errorHandler = async (err, ct) =>
				{
					this.ErrorMethod(err);
				};

			
			// Schedulers.Immediate is passed as the first scheduler here, and Actions<Unit>.Null
			// serves as the result callback because the source only yields Unit.
			if (this.CanExecutePredicate != null)
			{
				innerCommand = this.RaiseCanExecute != null
					? new ReactiveAsyncCommand<TParam, Unit>(this.Name, this.Schedulers.Immediate, this.Schedulers.Dispatcher, this.RaiseCanExecute, this.CanExecutePredicate, source, Actions<Unit>.Null, errorHandler, this.Dependencies.ToArray())
					: new ReactiveAsyncCommand<TParam, Unit>(this.Name, this.Schedulers.Immediate, this.Schedulers.Dispatcher, this.CanExecutePredicate, source, Actions<Unit>.Null, errorHandler, this.Dependencies.ToArray());
			}
			else if (this.CanExecuteProperty != null)
			{
				innerCommand = new ReactiveAsyncCommand<TParam, Unit>(this.Name, this.Schedulers.Immediate, this.Schedulers.Dispatcher, this.CanExecuteProperty, source, Actions<Unit>.Null, errorHandler, this.Dependencies.ToArray());
			}
			else
			{
				// If you are here, on the condition that we didn't add a default 'canExecute' predicate.
				throw new InvalidOperationException("Default CanExecute predicate was removed, but not replaced by another CanExecute methodology (CanExecuteProperty).");
			}



			// Decorators are applied in list order, with the last one added outermost; an empty
			// list returns innerCommand.
			return this.Decorators.Aggregate(innerCommand, (c, decorator) => decorator(c));
		}
	}
}
