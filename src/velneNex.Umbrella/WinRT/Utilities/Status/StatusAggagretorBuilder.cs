/*
 * Adapts three progress sources to IProgressSource by mapping each one's waiting or executing
 * signal to ProgressState. Only the async-value adapter forwards real errors; the other two supply
 * an error stream that is always empty. StatusAggregatorBuilder holds error-reporting settings:
 * functions that map exceptions to a title and message, exception types excluded from message
 * boxes, a generic fallback message, and a display window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light.Extensions;

namespace velneNex.Umbrella.WinRT.Utilities.Status
{
    public class ErrorMessageText
    {
        public string Title { get; set; }

        public string Message { get; set; }

    }

	public class AsyncValueViewModelProgressSourceDecorator : IProgressSource
	{
		private global::velneNex.Umbrella.Presentation.Light.Extensions.IAsyncValueViewModel _avvm;
		/// <summary>
		/// The state reported while the view model is waiting, Busy unless the caller chooses
		/// otherwise.
		/// </summary>
		private readonly ProgressState _fetchingState;

		public AsyncValueViewModelProgressSourceDecorator(global::velneNex.Umbrella.Presentation.Light.Extensions.IAsyncValueViewModel avvm, ProgressState fetchingState = ProgressState.Busy)
		{
			if (avvm == null)
			{
				throw new ArgumentNullException("avvm");
			}
			_avvm = avvm;

			_fetchingState = fetchingState;
		}

		/// <summary>
		/// For example, a waiting state maps to _fetchingState (Busy by default), and anything else
		/// maps to Idle. StartWith emits Idle first, so a subscriber has a value before the source
		/// produces one. Finally drops the view-model reference when the sequence ends or the
		/// subscription is disposed.
		/// </summary>
		public IObservable<ProgressState> StateChanged => _avvm.State
			.Select(x => x.IsWaiting() ? _fetchingState : ProgressState.Idle)
			.StartWith(Concurrency.Schedulers.Default, ProgressState.Idle)
			.Finally(() => _avvm = null);

		public IObservable<Exception> Errors => _avvm.Error;

		public override string ToString()
		{
			return "AVVM:" + _avvm.Name + ":" + _avvm.GetType().Name;
		}
	}

	public class CommandProgressSourceDecorator : IProgressSource
	{
		private readonly Client.Commands.IAsyncCommand2 _command;

		public CommandProgressSourceDecorator(Client.Commands.IAsyncCommand2 command)
		{
			_command = command;
		}

		public IObservable<ProgressState> StateChanged
		{
			get
			{
				// true maps to Busy and false maps to Idle.
				return _command.ObserveIsExecuting(Concurrency.Schedulers.Default).Select(value => value ? ProgressState.Busy : ProgressState.Idle);
			}
		}

		public IObservable<Exception> Errors
		{
			get
			{
				// Completes at once on the default scheduler without producing an error.
				return global::System.Reactive.Linq.Observable.Empty<Exception>(Concurrency.Schedulers.Default);
			}
		}

		public override string ToString()
		{
			return string.Format("ProgressDecorator({0})", _command);
		}
	}
	
	public class PagedViewModelProgressSourceDecorator : IProgressSource
	{
		private global::velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging.IAsyncPagingCollectionView _view;

		public PagedViewModelProgressSourceDecorator(global::velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging.IAsyncPagingCollectionView view)
		{
			_view = view;
		}

		public IObservable<ProgressState> StateChanged
		{
			get
			{
				// StartWith sits before Select, so the initial false becomes Idle. Finally
				// releases the view once the subscription ends.
				return _view.Executing
					.StartWith(Concurrency.Schedulers.Default, false)
					.Select(value => value ? ProgressState.Busy : ProgressState.Idle)
					.Finally(() => _view = null);
			}
		}

		public IObservable<Exception> Errors
		{
			get
			{
				return global::System.Reactive.Linq.Observable.Empty<Exception>(Concurrency.Schedulers.Default);
			}
		}

		public override string ToString()
		{
			return string.Format("PageViewModel({0})", _view);
		}
	}


	public class StatusAggregatorBuilder : IStatusAggregatorBuilder
	{
        public StatusAggregatorBuilder()
        {
            // Both collections are created here and have private setters, so callers add to them
            // rather than replace them.
            ErrorActions = new List<Func<Exception, ErrorMessageText>>();
            NoMessageBoxExceptions = new List<Type>();
            // Errors are shown for 45 seconds unless the caller sets another value.
            DefaultErrorDisplayWindow = TimeSpan.FromSeconds(45);
        }

        #region IStatusAggregatorBuilder implementation

        public ICollection<Func<Exception, ErrorMessageText>> ErrorActions { get; private set; }
        public ICollection<Type> NoMessageBoxExceptions { get; private set; }

        public ErrorMessageText GenericMessage { get; set; }

        public TimeSpan DefaultErrorDisplayWindow { get; set; }
        #endregion
    }
}
