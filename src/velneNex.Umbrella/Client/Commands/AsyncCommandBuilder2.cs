/*
 * Collects the pieces of an asynchronous command through properties, turns them into a
 * ReactiveAsyncCommand<TParam, TResult> in Build, and wraps that command in each registered
 * decorator. The setters only log when a value is overwritten or when CanExecuteProperty and
 * RaiseCanExecute are both set, and they still store the value. All real validation happens in
 * Build. Build requires a Source, non-null Dependencies and Decorators lists, and exactly one
 * error handler, then picks a constructor overload according to which can-execute inputs are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive;
using System.Windows.Input;

namespace velneNex.Umbrella.Client.Commands
{
	public class AsyncCommandBuilder2<TParam, TResult> : IAsyncCommandBuilder2<TParam, TResult>
	{
		private Action<TResult> _executeMethod;
		private Func<TParam, CancellationToken, Task<TResult>> _source;
		private Action<System.Exception> _errorMethod;

		private IObservable<Boolean> _canExecuteProperty;
		private IObservable<Unit> _raiseCanExecute;

		private Func<System.Exception, CancellationToken, Task> _asyncErrorHandlerFactory;



		/// <summary>
		/// Starts with an always-true CanExecutePredicate and empty Dependencies and Decorators
		/// lists, so a builder given only a Source and an error handler passes Build's validation
		/// checks.
		/// </summary>
		public AsyncCommandBuilder2(String name, ISchedulers schedulers)
		{
			this.Name = name;

			this.Schedulers = schedulers;

			this.CanExecuteProperty = null;
			this.RaiseCanExecute = null;
			this.CanExecutePredicate = (param => true);

			this.Dependencies = new List<ICommand>();
			this.Decorators = new List<Func<IAsyncCommand2, IAsyncCommand2>>();
			this.GlobalExecutionNotification = true;
		}

		public String Name { get; private set; }
		
		public IObservable<Boolean> CanExecuteProperty
		{
			get { return _canExecuteProperty; }
			// Assigning null never logs, so clearing is silent; a non-null value replaces the
			// previous one even after the error is logged.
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
			// Follows the same overwrite-and-log rule as CanExecuteProperty; the conflict check
			// reads the other property's current value, so the error is logged by whichever of the
			// two is set second.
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

		/// <summary>
		/// Defaults to always true, and while it is non-null Build uses it and ignores
		/// CanExecuteProperty, so CanExecuteProperty only takes effect once this is set to null.
		/// </summary>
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
		
		public ISchedulers Schedulers { get; set; }

		public Func<TParam, CancellationToken, Task<TResult>> Source
		{
			get { return _source; }
			set
			{
				if (_source != null && value != null)
				{
					this.Log().Error("Double assignation of 'Source', previous is lost.");
				}
				_source = value;
			}
		}

		public Action<TResult> ExecuteMethod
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

		
		public IList<Func<IAsyncCommand2, IAsyncCommand2>> Decorators { get; set; }

		/// <summary>
		/// Unlike the other handler setters, replacing this value logs nothing; Build throws if
		/// both this and ErrorMethod are set.
		/// </summary>
		public Func<System.Exception, CancellationToken, Task> AsyncErrorHandlerFactory
		{
			get { return _asyncErrorHandlerFactory; }
			set
			{
				_asyncErrorHandlerFactory = value;
			}
		}

		public Boolean GlobalExecutionNotification { get; set; }

		public IAsyncCommand2 Build()
		{
			// Having no error handler throws ArgumentNullException, and having both throws
			// InvalidOperationException.
			if (this.ErrorMethod == null && this.AsyncErrorHandlerFactory == null)
			{
				throw new ArgumentNullException("OnError", "You cannot create command without error handler. For convenience compatibility, you can define CommandProvider2.DefaultErrorHandler.");
			}
			if (this.ErrorMethod != null && this.AsyncErrorHandlerFactory != null)
			{
				throw new InvalidOperationException("Cannot both 'AsyncErrorHandlerFactory' and 'ErrorMethod' on the same builder.");
			}
			if (this.Dependencies == null)
			{
				throw new ArgumentNullException("Dependencies");
			}
			if (this.Decorators == null)
			{
				throw new ArgumentNullException("Decorators");
			}
			if (this._source == null)
			{
				throw new ArgumentNullException("Source");
			}

			var primaryCommand = default(IAsyncCommand2);

			// The predicate path takes priority; within it, a set RaiseCanExecute selects the
			// overload that also receives that observable, otherwise the predicate-only overload
			// is used.
			if (this.CanExecutePredicate != null)
			{
				if (this.CanExecuteProperty != null)
				{
					this.Log().Warn("CanExecuteProperty is defined but won't be used, overriden be CanExecutePredicate.");
				}

				if (AsyncErrorHandlerFactory != null)
				{
					// Dependencies.ToArray() copies the list, so commands added to the builder
					// after Build are not passed to this command.
					primaryCommand = this.RaiseCanExecute != null
						? new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.RaiseCanExecute, this.CanExecutePredicate, this.Source, this.ExecuteMethod, this.AsyncErrorHandlerFactory, this.Dependencies.ToArray())
						: new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.CanExecutePredicate, this.Source, this.ExecuteMethod, this.AsyncErrorHandlerFactory, this.Dependencies.ToArray());
				}
				else
				{
					// ErrorMethod is adapted to the Func<Exception, CancellationToken, Task>
					// shape; the lambda reads this.ErrorMethod when an error occurs, so a later
					// reassignment on the builder changes the built command's handler, and the
					// token is ignored.
					primaryCommand = this.RaiseCanExecute != null
						? new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.RaiseCanExecute, this.CanExecutePredicate, this.Source, this.ExecuteMethod, async (err, ct) => this.ErrorMethod(err), this.Dependencies.ToArray())
						: new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.CanExecutePredicate, this.Source, this.ExecuteMethod, async (err, ct) => this.ErrorMethod(err), this.Dependencies.ToArray());
				}
			}
			else if (this.CanExecuteProperty != null)
			{
				// Reached only when CanExecutePredicate was set to null; RaiseCanExecute is not
				// passed on this path.
				if (AsyncErrorHandlerFactory != null)
				{
					primaryCommand = new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.CanExecuteProperty, this.Source, this.ExecuteMethod, this.AsyncErrorHandlerFactory, this.Dependencies.ToArray());
				}
				else
				{
					primaryCommand = new ReactiveAsyncCommand<TParam, TResult>(this.Name, this.Schedulers.ThreadPool, this.Schedulers.Dispatcher, this.CanExecuteProperty, this.Source, this.ExecuteMethod, async (err, ct) => this.ErrorMethod(err), this.Dependencies.ToArray());
				}
			}
			else
			{
				// If you are here, on the condition that we didn't add a default 'canExecute' predicate.
				throw new InvalidOperationException("Default CanExecute predicate was removed, but not replaced by another CanExecute methodology (CanExecuteProperty).");
			}

			// Decorators are applied in list order, each wrapping the previous result: with [A, B]
			// the returned command is B(A(primaryCommand)), and an empty list returns
			// primaryCommand itself.
			return this.Decorators.Aggregate(primaryCommand, (c, decorator) => decorator(c));
		}

	}
}
