using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Services
{
	/// <summary>
	/// A view of a presenter: the view is created on the first <see cref="BringIntoView"/> (by the
	/// given provider), added to the presenter and activated; <see cref="Destroy"/> deactivates and
	/// removes it. Its state is Hidden until the view exists, then the one the presenter gives for
	/// the view, and Destroyed at the end.
	/// </summary>
	public class ViewReference<TView> : IViewReference<TView>
		where TView : FrameworkElement
	{
		private readonly FuncAsync<TView> _viewProvider;
		private readonly Func<TView, IObservable<ViewState>> _viewStateChanged;
		private readonly IScheduler _viewStateScheduler;
		private readonly ActionAsync<TView> _add;
		private readonly ActionAsync<TView> _activate;
		private readonly ActionAsync<TView> _deActivate;
		private readonly ActionAsync<TView> _remove;
		private readonly BehaviorSubject<IObservable<ViewState>> _stateSources;
		private readonly IObservable<ViewState> _state;
		private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);

		private TView _view;
		private bool _isDestroyed;

		/// <param name="id">The id of the view.</param>
		/// <param name="viewProvider">Creates the view.</param>
		/// <param name="viewStateChanged">Gives the state of the view in the presenter.</param>
		/// <param name="viewStateScheduler">The scheduler (dispatcher) the view is created, added and removed on.</param>
		/// <param name="add">Adds the view to the presenter (or brings it forward).</param>
		/// <param name="activate">Activates the view once added (optional).</param>
		/// <param name="deActivate">Deactivates the view before it is removed (optional).</param>
		/// <param name="remove">Removes the view from the presenter (optional).</param>
		public ViewReference(
			IViewId id,
			FuncAsync<TView> viewProvider,
			Func<TView, IObservable<ViewState>> viewStateChanged,
			IScheduler viewStateScheduler,
			ActionAsync<TView> add,
			ActionAsync<TView> activate,
			ActionAsync<TView> deActivate,
			ActionAsync<TView> remove)
		{
			if (viewProvider == null) throw new ArgumentNullException(nameof(viewProvider));
			if (viewStateChanged == null) throw new ArgumentNullException(nameof(viewStateChanged));
			if (viewStateScheduler == null) throw new ArgumentNullException(nameof(viewStateScheduler));

			Id = id;
			_viewProvider = viewProvider;
			_viewStateChanged = viewStateChanged;
			_viewStateScheduler = viewStateScheduler;
			_add = add;
			_activate = activate;
			_deActivate = deActivate;
			_remove = remove;

			_stateSources = new BehaviorSubject<IObservable<ViewState>>(Observable.Return(ViewState.Hidden));
			_state = _stateSources.Switch().DistinctUntilChanged();
		}

		public IViewId Id { get; }

		public IObservable<ViewState> GetAndObserveState() => _state;

		public async Task BringIntoView(CancellationToken ct, FuncAsync<TView, ActionAsync> onBringingIntoView = null)
		{
			await _gate.WaitAsync(ct);
			try
			{
				if (_isDestroyed)
				{
					throw new ObjectDisposedException(Id?.Value ?? "view", "The view was destroyed.");
				}

				var view = _view;
				if (view == null)
				{
					view = await RunOnViewScheduler(ct, _viewProvider);
					_view = view;
					_stateSources.OnNext(Observable.Defer(() => _viewStateChanged(view)));
				}

				var afterBringingIntoView = onBringingIntoView == null ? null : await onBringingIntoView(ct, view);

				if (_add != null)
				{
					await RunOnViewScheduler(ct, async ct2 => { await _add(ct2, view); return view; });
				}

				if (_activate != null)
				{
					await RunOnViewScheduler(ct, async ct2 => { await _activate(ct2, view); return view; });
				}

				if (afterBringingIntoView != null)
				{
					await afterBringingIntoView(ct);
				}
			}
			finally
			{
				_gate.Release();
			}
		}

		/// <summary>
		/// Does nothing once the view is destroyed. The page transitions, when asked, are the
		/// presenter's (in its remove action).
		/// </summary>
		public async Task Destroy(CancellationToken ct, FuncAsync<TView, ActionAsync> onRemoving = null, bool usePageTransitions = true)
		{
			await _gate.WaitAsync(ct);
			try
			{
				if (_isDestroyed)
				{
					return;
				}
				_isDestroyed = true;

				var view = _view;
				if (view != null)
				{
					var afterRemoving = onRemoving == null ? null : await onRemoving(ct, view);

					if (_deActivate != null)
					{
						await RunOnViewScheduler(ct, async ct2 => { await _deActivate(ct2, view); return view; });
					}

					if (_remove != null)
					{
						await RunOnViewScheduler(ct, async ct2 => { await _remove(ct2, view); return view; });
					}

					if (afterRemoving != null)
					{
						await afterRemoving(ct);
					}
				}

				_stateSources.OnNext(Observable.Return(ViewState.Destroyed));
				_stateSources.OnCompleted();
			}
			finally
			{
				_gate.Release();
			}
		}

		private Task<T> RunOnViewScheduler<T>(CancellationToken ct, FuncAsync<T> action)
		{
			var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

			var work = _viewStateScheduler.Schedule(() =>
			{
				Task<T> task;
				try
				{
					task = action(ct);
				}
				catch (Exception e)
				{
					result.TrySetException(e);
					return;
				}

				task.ContinueWith(
					t =>
					{
						if (t.IsCanceled) result.TrySetCanceled();
						else if (t.IsFaulted) result.TrySetException(t.Exception.InnerExceptions);
						else result.TrySetResult(t.Result);
					},
					TaskContinuationOptions.ExecuteSynchronously);
			});

			ct.Register(() =>
			{
				work.Dispose();
				result.TrySetCanceled();
			});

			return result.Task;
		}
	}
}
