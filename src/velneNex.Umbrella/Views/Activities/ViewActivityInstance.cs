using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Threading;
using AsyncLock = velneNex.Umbrella.Threading.AsyncLock;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities
{
	/// <summary>
	/// One running instance of a view activity in a group instance. It launches the activity
	/// (prerequisites and parameters), creates its view model, and is the layoutable that the
	/// layouts show: the layout asks it for its view (<see cref="CreateView"/>), and the view model
	/// is bound to that view.
	/// </summary>
	internal sealed class ViewActivityInstance : IViewActivityInstance, ILayoutable, IDisposable
	{
		private readonly AsyncLock _startGate = new AsyncLock();
		private readonly ViewActivitiesController _controller;
		private readonly ViewActivityInfos _infos;
		private readonly LayoutViewInfos _layoutView;
		private readonly IActivityLauncher _launcher;
		private readonly IViewModelFactory _factory;
		private readonly IScheduler _scheduler;
		private readonly ReplaySubject<ILayoutedView> _view = new ReplaySubject<ILayoutedView>(1);
		private readonly TaskCompletionSource<FrameworkElement> _viewContent = new TaskCompletionSource<FrameworkElement>(TaskCreationOptions.RunContinuationsAsynchronously);
		private readonly object _viewModelGate = new object();

		private ActivityInstance _activityInstance;
		private Task<ViewModelBase> _viewModel;
		private LayoutableView _layoutableView;
		private int _isDisposed;

		public ViewActivityInstance(
			ViewActivitiesController controller,
			ViewActivitiesGroupInstance group,
			ViewActivityInfos infos,
			LayoutViewInfos layoutView,
			InstanceActivationMode mode,
			IActivityLauncher launcher,
			IViewModelFactory factory,
			IScheduler scheduler)
		{
			_controller = controller;
			_infos = infos;
			_layoutView = layoutView;
			_launcher = launcher;
			_factory = factory;
			_scheduler = scheduler;

			Group = group;
			Mode = mode;
			Id = Guid.NewGuid();
			ViewId = new InstanceViewId(Id, infos, scheduler.Now);
		}

		public Guid Id { get; }

		public InstanceActivationMode Mode { get; }

		public IViewActivity Activity => _infos.Activity;

		public ViewActivitiesGroupInstance Group { get; }

		public IViewActivitiesGroupInstance Context => Group;

		/// <summary>
		/// Depth of the activity in its group: 0 for the root of a navigation, 1 for the screens it
		/// opens, and so on.
		/// </summary>
		public int Depth => _infos.Depth;

		public InstanceViewId ViewId { get; }

		IViewId ILayoutable.ViewId => ViewId;

		/// <summary>
		/// The region of the layout that shows this instance, if the layout has several.
		/// </summary>
		public string TargetRegionName => _layoutView.Region;

		/// <summary>
		/// The view of this instance, once the layout has created it; null before.
		/// </summary>
		public IViewActivityView View => _layoutableView == null ? null : new ViewInfos(_layoutableView);

		/// <summary>
		/// The parameters the activity was started with (empty before it is started).
		/// </summary>
		public IReadOnlyDictionary<string, object> Parameters => _activityInstance?.Parameters ?? (IReadOnlyDictionary<string, object>)new Dictionary<string, object>();

		public IObservable<ILayoutedView> GetAndObserveView() => _view;

		/// <summary>
		/// Starts the activity of this instance with the given parameters. The first start launches
		/// the activity (its prerequisites may abort it) and reports <see cref="ViewActivityStartingResult.Created"/>;
		/// later starts compare the parameters with those the activity runs with.
		/// </summary>
		public async Task<ViewActivityStartingResult> TryStart(CancellationToken ct, IDictionary<string, object> parameters)
		{
			using (await _startGate.LockAsync(ct))
			{
				if (_activityInstance == null)
				{
					var instance = await _launcher.Start(ct, Activity, parameters);
					if (instance == ActivityInstance.Aborted)
					{
						return ViewActivityStartingResult.Aborted;
					}

					_activityInstance = instance;
					return ViewActivityStartingResult.Created;
				}

				return HaveSameParameters(_activityInstance.Parameters, parameters)
					? ViewActivityStartingResult.AlreadyRunningWithSameParameters
					: ViewActivityStartingResult.AlreadyRunningWithDifferentParameters;
			}
		}

		/// <summary>
		/// Parameters are compared by name (case ignored) and by value.
		/// </summary>
		private static bool HaveSameParameters(IReadOnlyDictionary<string, object> current, IDictionary<string, object> requested)
		{
			var other = new Dictionary<string, object>(requested ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);

			return current.Count == other.Count
				&& current.All(kvp => other.TryGetValue(kvp.Key, out var value) && Equals(kvp.Value, value));
		}

		/// <summary>
		/// Instances are equivalent when they show the same activity of the same group instance.
		/// </summary>
		public bool IsEquivalentTo(ViewActivityInstance other)
		{
			return other != null
				&& ReferenceEquals(Group, other.Group)
				&& Activity.Name.Equals(other.Activity.Name, StringComparison.OrdinalIgnoreCase);
		}

		public Task<ViewModelBase> GetViewModel(CancellationToken ct) => GetViewModel(ct, null);

		/// <summary>
		/// Gets the view model of this instance, creating it on the first call: the activity is
		/// started first if it was not yet (with the given parameters), then the view model is
		/// created and will be bound to the view once the layout has created it.
		/// </summary>
		public async Task<ViewModelBase> GetViewModel(CancellationToken ct, IEnumerable<KeyValuePair<string, object>> parameters)
		{
			if (_activityInstance == null)
			{
				var result = await TryStart(ct, parameters?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.OrdinalIgnoreCase));
				if (result == ViewActivityStartingResult.Aborted)
				{
					throw new OperationCanceledException("The activity '{0}' was aborted by one of its prerequisites.".InvariantCultureFormat(Activity.Name));
				}
			}

			Task<ViewModelBase> viewModel;
			lock (_viewModelGate)
			{
				// The view model is created once, whatever the token of the first caller; a
				// cancelled creation is retried by the next caller.
				if (_viewModel == null || _viewModel.IsCanceled || _viewModel.IsFaulted)
				{
					_viewModel = CreateViewModel(CancellationToken.None);
				}
				viewModel = _viewModel;
			}

			return await viewModel;
		}

		private async Task<ViewModelBase> CreateViewModel(CancellationToken ct)
		{
			var activityInstance = _activityInstance;
			var serviceLocator = ((IServiceLocatorProvider)activityInstance).ServiceLocator;

			var viewModel = await _factory.CreateAndBind(
				ct,
				Activity.ViewModel,
				WaitForViewContent,
				serviceLocator,
				new Dictionary<string, object>(activityInstance.Parameters.ToDictionary(kvp => kvp.Key, kvp => kvp.Value), StringComparer.OrdinalIgnoreCase),
				builder => Group.Group.Build(builder, activityInstance));

			viewModel.SetInstance(this);

			return viewModel;
		}

		private async Task<FrameworkElement> WaitForViewContent(CancellationToken ct)
		{
			using (ct.Register(() => _viewContent.TrySetCanceled()))
			{
				return await _viewContent.Task;
			}
		}

		/// <summary>
		/// Called by the layout to get the view of this instance: the view is created by the view
		/// provider of the controller, on the window of the controller, and gets the view model as
		/// its data context once it is laid out.
		/// </summary>
		public async Task<ILayoutableView> CreateView(CancellationToken ct, LayoutingInfos layoutingInfos)
		{
			var viewModel = GetViewModel(ct);

			// Views are created on the dispatcher of the window.
			var view = await RunOn(_controller.Dispatcher, ct, () => new LayoutableView(
				_layoutView,
				layoutingInfos,
				_controller.WindowId,
				_controller.ViewProvider,
				_controller.Dispatcher,
				_scheduler));

			view.EnforceDataContext(() => viewModel.Status == TaskStatus.RanToCompletion ? viewModel.Result : null);

			_layoutableView = view;
			_viewContent.TrySetResult(view.Content);
			_view.OnNext(view);

			return view;
		}

		private static Task<T> RunOn<T>(IScheduler scheduler, CancellationToken ct, Func<T> action)
		{
			var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			var work = scheduler.Schedule(() =>
			{
				try
				{
					result.TrySetResult(action());
				}
				catch (Exception e)
				{
					result.TrySetException(e);
				}
			});
			ct.Register(() =>
			{
				work.Dispose();
				result.TrySetCanceled();
			});
			return result.Task;
		}

		/// <summary>
		/// Valid while the conditions of the activity hold; once one is lost, the view is shown
		/// obfuscated.
		/// </summary>
		public IObservable<LayoutableState> GetAndObserveState()
		{
			return Observable.Defer(() =>
			{
				var instance = _activityInstance;
				if (instance == null)
				{
					return Observable.Return(LayoutableState.Valid, _scheduler);
				}

				return instance
					.GetAndObserveConditionSummary()
					.Select(summary => summary.GlobalState < ConditionValidationState.Lost ? LayoutableState.Valid : (LayoutableState)0)
					.StartWith(_scheduler, LayoutableState.Valid)
					.DistinctUntilChanged();
			});
		}

		public Task Stop(CancellationToken ct) => Group.Stop(ct, this);

		/// <summary>
		/// Releases the view model, the view and the activity of this instance.
		/// </summary>
		public void Dispose()
		{
			if (Interlocked.Exchange(ref _isDisposed, 1) != 0)
			{
				return;
			}

			_viewContent.TrySetCanceled();

			var viewModel = _viewModel;
			if (viewModel != null)
			{
				viewModel.ContinueWith(
					t => t.Result.Dispose(),
					CancellationToken.None,
					TaskContinuationOptions.OnlyOnRanToCompletion,
					TaskScheduler.Default);
			}

			var view = _layoutableView;
			if (view != null)
			{
				_controller.Dispatcher.Schedule(view.Dispose);
			}

			_view.OnCompleted();
			_view.Dispose();
			_activityInstance?.Dispose();
		}

		public override string ToString() => "{0} ({1})".InvariantCultureFormat(Activity.Name, Id);

		/// <summary>
		/// Where and how the view of the instance is shown.
		/// </summary>
		private sealed class ViewInfos : IViewActivityView
		{
			private readonly ILayoutedView _view;

			public ViewInfos(ILayoutedView view)
			{
				_view = view;
			}

			public int WindowId => _view.WindowId;

			public IScheduler Dispatcher => _view.Dispatcher;

			public LayoutingInfos LayoutingInfos => _view.LayoutingInfos;
		}
	}
}
