/*
 * Wraps a view's content for a window and exposes its layouted state as an observable. The content
 * is fetched from the view provider at construction and handed back on disposal. SetState connects
 * one source to a replay-one subject whose values go out on the propagation scheduler, so late
 * observers still get the latest state. Disposal, explicit or from the finalizer, runs once: it
 * ends the source subscription, completes and disposes the subject, disposes linked disposables
 * and releases the content.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities
{
	internal class LayoutableView : ILayoutableView, ILayoutedView
	{
		private readonly ReplayOneSubject<LayoutedState> _state;
		private readonly LayoutViewInfos _viewInfos;
		private readonly IViewProvider _viewProvider;
		private readonly IScheduler _statePropagationScheduler;

		/// <summary>
		/// 0 while alive, 1 once disposal has started.
		/// </summary>
		private int _isDisposed;
		private readonly CompositeDisposable _linkedSubscriptions = new CompositeDisposable();
		/// <summary>
		/// Single assignment: a second SetState call throws, and assigning after disposal disposes
		/// the new subscription at once.
		/// </summary>
		private readonly SingleAssignmentDisposable _stateSubscription = new SingleAssignmentDisposable();

		public LayoutableView(LayoutViewInfos viewInfos, LayoutingInfos layoutingInfos, int windowId, IViewProvider viewProvider, IScheduler dispatcher, IScheduler statePropagationScheduler)
		{
			LayoutingInfos = layoutingInfos;
			WindowId = windowId;
			Dispatcher = dispatcher;

			_viewInfos = viewInfos;
			_viewProvider = viewProvider;
			_statePropagationScheduler = statePropagationScheduler;
			_state = new ReplayOneSubject<LayoutedState>(statePropagationScheduler);

			// Released later with the WindowId current at disposal, not necessarily this one.
			Content = viewProvider.Get(viewInfos, windowId);
		}

		public FrameworkElement Content { get; }

		public LayoutingInfos LayoutingInfos { get; set; }

		public int WindowId { get; set; }

		public IScheduler Dispatcher { get; set; }

		/// <summary>
		/// Consecutive equal states are not re-emitted.
		/// </summary>
		public IObservable<LayoutedState> GetAndObserveState() => _state.DistinctUntilChanged();

		public void SetState(IObservable<LayoutedState> getAndObserveState)
			=> _stateSubscription.Disposable = getAndObserveState
				.SubscribeOn(_statePropagationScheduler)
				.Subscribe(_state);

		/// <inheritdoc />
		public IDisposable LinkDisposable(IDisposable disposable)
		{
			_linkedSubscriptions.Add(disposable);
			// Removing from the composite also disposes the item, so this handle disposes it
			// early.
			return Disposable.Create(() => _linkedSubscriptions.Remove(disposable));
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~LayoutableView()
		{
			Dispose(false);
		}

		private void Dispose(bool isDisposing)
		{
			// We use an Interlocked to make sure we will really release the references to _state and _viewProvider once.
			if (Interlocked.CompareExchange(ref _isDisposed, 1, 0) == 0)
			{
				// The source is cut first so no value reaches the subject after it completes.
				_stateSubscription.Dispose();
				try
				{
					// Failures here are ignored so the remaining cleanup still runs.
					_state.OnCompleted();
				}
				catch (Exception)
				{

				}
				
				_linkedSubscriptions.Dispose();
				_state.Dispose();
				_viewProvider.Release(_viewInfos, WindowId, Content);
			}
		}
	}
}
