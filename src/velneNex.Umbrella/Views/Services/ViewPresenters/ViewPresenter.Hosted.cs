using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
	/// <summary>
	/// A presenter whose views are shown in a panel of a host view (<typeparamref name="THost"/>),
	/// the host being itself a view of a parent presenter: the host is created and brought into
	/// view in the parent the first time a view is added. The view on top of the panel is visible,
	/// the others are covered; the entrance, exit and transition animations run when views come
	/// and go.
	/// </summary>
	public class ViewPresenter<THost> : IViewPresenter
		where THost : FrameworkElement
	{
		private readonly IViewPresenter _parent;
		private readonly IViewId _hostId;
		private readonly FuncAsync<ViewPresenter<THost>, THost> _hostProvider;
		private readonly Func<THost, Panel> _panelSelector;
		private readonly IScheduler _stateScheduler;
		private readonly SemaphoreSlim _hostGate = new SemaphoreSlim(1, 1);
		private readonly SemaphoreSlim _viewsGate = new SemaphoreSlim(1, 1);
		private readonly Subject<Unit> _childrenChanged = new Subject<Unit>();
		private readonly List<Func<THost, IDisposable>> _behaviors = new List<Func<THost, IDisposable>>();
		private readonly CompositeDisposable _behaviorsSubscriptions = new CompositeDisposable();
		private readonly HashSet<FrameworkElement> _leaving = new HashSet<FrameworkElement>();

		private IViewReference<THost> _hostReference;
		private THost _host;

		/// <param name="parent">The presenter that shows the host.</param>
		/// <param name="hostId">The id of the host in the parent presenter (its name is the name of this presenter).</param>
		/// <param name="hostProvider">Creates the host.</param>
		/// <param name="panelSelector">Gives the panel of the host that holds the views.</param>
		/// <param name="stateScheduler">The scheduler the states of the views are sent on.</param>
		public ViewPresenter(IViewPresenter parent, IViewId hostId, FuncAsync<ViewPresenter<THost>, THost> hostProvider, Func<THost, Panel> panelSelector, IScheduler stateScheduler)
		{
			_parent = parent.Validation().NotNull("parent");
			_hostId = hostId.Validation().NotNull("hostId");
			_hostProvider = hostProvider.Validation().NotNull("hostProvider");
			_panelSelector = panelSelector.Validation().NotNull("panelSelector");
			_stateScheduler = stateScheduler.Validation().NotNull("stateScheduler");

			Name = hostId.Value;
		}

		/// <summary>
		/// A presenter whose host is a new <typeparamref name="TView"/>, shown by the parent
		/// presenter under the given name.
		/// </summary>
		public static ViewPresenter<TView> Create<TView>(IViewPresenter parent, Func<TView, Panel> panelSelector, string name = null)
			where TView : FrameworkElement, new()
		{
			return new ViewPresenter<TView>(
				parent,
				new ViewId(name ?? global::velneNex.Umbrella.Views.Services.ViewPresenters.ViewPresenter.GetAnonymousName(), 0),
				(ct, presenter) => Task.FromResult(new TView()),
				panelSelector,
				Schedulers.Default);
		}

		public string Name { get; }

		/// <summary>
		/// Animation of the first view shown in an empty panel.
		/// </summary>
		public EntranceAnimationFactory<THost> Entrance { get; set; }

		/// <summary>
		/// Animation of the last view removed from the panel.
		/// </summary>
		public ExitAnimationFactory<THost> Exit { get; set; }

		/// <summary>
		/// Animation from the view on top to the next one (forward when a view is added on top,
		/// backward when the top one is removed or an older one is brought back on top).
		/// </summary>
		public TransitionAnimationFactory<THost> Transition { get; set; }

		/// <summary>
		/// Adds a behavior to the host: it is given the host once created (at once if it already
		/// is), and what it returns is disposed with the presenter's behaviors.
		/// </summary>
		public ViewPresenter<THost> AddBehavior(Func<THost, IDisposable> behavior)
		{
			THost host;
			lock (_behaviors)
			{
				_behaviors.Add(behavior);
				host = _host;
			}

			if (host != null)
			{
				_behaviorsSubscriptions.Add(behavior(host) ?? Disposable.Empty);
			}

			return this;
		}

		public async Task<IViewReference<TView>> Create<TView>(CancellationToken ct, IViewId identifier, FuncAsync<TView> viewProvider)
			where TView : FrameworkElement
		{
			var host = await GetHost(ct);
			var dispatcher = host.GetDispatcherScheduler();

			return new ViewReference<TView>(
				identifier,
				viewProvider,
				GetAndObserveState,
				dispatcher,
				(ct2, view) => OneAtATime(ct2, () => Add(ct2, view)),
				null,
				null,
				(ct2, view) => OneAtATime(ct2, () => Remove(ct2, view)));
		}

		/// <summary>
		/// Views come and go one after the other: a view removed while the one on top runs its
		/// transition would otherwise leave the view below that transition's target uncovered but
		/// never shown.
		/// </summary>
		private async Task OneAtATime(CancellationToken ct, Func<Task> change)
		{
			await _viewsGate.WaitAsync(ct);
			try
			{
				await change();
			}
			finally
			{
				_viewsGate.Release();
			}
		}

		private async Task<THost> GetHost(CancellationToken ct)
		{
			await _hostGate.WaitAsync(ct);
			try
			{
				if (_hostReference == null)
				{
					_hostReference = await _parent.Create<THost>(ct, _hostId, async ct2 =>
					{
						var host = await _hostProvider(ct2, this);

						Func<THost, IDisposable>[] behaviors;
						lock (_behaviors)
						{
							_host = host;
							behaviors = _behaviors.ToArray();
						}

						foreach (var behavior in behaviors)
						{
							_behaviorsSubscriptions.Add(behavior(host) ?? Disposable.Empty);
						}

						return host;
					});
				}

				await _hostReference.BringIntoView(ct);

				return _host;
			}
			finally
			{
				_hostGate.Release();
			}
		}

		private Panel Panel => _panelSelector(_host);

		private async Task Add<TView>(CancellationToken ct, TView view)
			where TView : FrameworkElement
		{
			var panel = Panel;
			var children = panel.Children;
			var oldIndex = children.IndexOf(view);
			var previousTop = children.Count > 0 ? children[children.Count - 1] as FrameworkElement : null;

			if (oldIndex == children.Count - 1 && oldIndex >= 0)
			{
				// Already on top.
				return;
			}

			// The children change under the lock that the state readers (off the UI thread) take.
			lock (_leaving)
			{
				if (oldIndex < 0)
				{
					children.Add(view);
				}
				else
				{
					children.Move((uint)oldIndex, (uint)(children.Count - 1));
				}
			}

			_childrenChanged.OnNext(Unit.Default);

			if (previousTop == null)
			{
				await Run(ct, Entrance?.Invoke(_host, panel, view));
			}
			else
			{
				await Run(ct, Transition?.Invoke(_host, panel, previousTop, view, oldIndex < 0 ? TransitionDirection.Forward : TransitionDirection.Backward));
			}
		}

		private async Task Remove<TView>(CancellationToken ct, TView view)
			where TView : FrameworkElement
		{
			var panel = Panel;
			var children = panel.Children;
			var index = children.IndexOf(view);
			if (index < 0)
			{
				return;
			}

			// A view leaving (its exit transition running) no longer covers the ones below.
			lock (_leaving) _leaving.Add(view);
			_childrenChanged.OnNext(Unit.Default);

			if (index == children.Count - 1)
			{
				var below = index > 0 ? children[index - 1] as FrameworkElement : null;

				await Run(ct, below == null
					? Exit?.Invoke(_host, panel, view)
					: Transition?.Invoke(_host, panel, view, below, TransitionDirection.Backward));
			}

			lock (_leaving)
			{
				children.Remove(view);
				_leaving.Remove(view);
			}
			_childrenChanged.OnNext(Unit.Default);
		}

		private static async Task Run(CancellationToken ct, ActionAsync animation)
		{
			if (animation != null)
			{
				await animation(ct);
			}
		}

		/// <summary>
		/// The view on top of the panel is visible and the others are covered, but never more
		/// visible than the host is in the parent presenter.
		/// </summary>
		private IObservable<ViewState> GetAndObserveState<TView>(TView view)
			where TView : FrameworkElement
		{
			// The changes are observed before the first state is read, so a view added meanwhile
			// is not missed.
			var viewState = _childrenChanged
				.Merge(Observable.Return(Unit.Default, _stateScheduler))
				.Select(_ =>
				{
					List<FrameworkElement> children;
					lock (_leaving) children = Panel.Children.Cast<FrameworkElement>().Where(child => child == view || !_leaving.Contains(child)).ToList();
					var index = children.IndexOf(view);
					return index < 0
						? ViewState.Hidden
						: index == children.Count - 1 ? ViewState.Visible : ViewState.Covered;
				});

			var hostState = _hostReference?.GetAndObserveState() ?? Observable.Return(ViewState.Visible);

			return viewState
				.CombineLatest(hostState, (self, host) => (ViewState)Math.Min((int)self, (int)host))
				.DistinctUntilChanged();
		}
	}
}
