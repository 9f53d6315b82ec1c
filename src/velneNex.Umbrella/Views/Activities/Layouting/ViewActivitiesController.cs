using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Views.Activities.Plugins;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	/// <summary>
	/// Starts view activities and shows them: a start launches the activity in an instance of its
	/// group, lets the plugins change the resulting view update, then asks the layouts of the
	/// activities to show and remove the views. The stack of the view is observed through
	/// <see cref="GetAndObserveStack"/>.
	/// </summary>
	public class ViewActivitiesController : IViewActivitiesController, IDisposable
	{
		private readonly ConcurrentDictionary<IViewActivitiesGroup, GroupInstanceCollection> _groups = new ConcurrentDictionary<IViewActivitiesGroup, GroupInstanceCollection>();
		private readonly List<IControllerPlugin> _plugins = new List<IControllerPlugin>();
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
		private readonly SemaphoreSlim _updateGate = new SemaphoreSlim(1, 1);
		private readonly IActivityLauncher _launcher;
		private readonly IViewModelFactory _viewModelFactory;
		private readonly IScheduler _backgroundScheduler;
		private readonly LayoutsManager _layouts;

		/// <param name="activityRegistry">The registered activities.</param>
		/// <param name="layoutRegistry">The layouts that show them.</param>
		/// <param name="launcher">Launches the activities (runs their prerequisites).</param>
		/// <param name="viewModelFactory">Creates the view models of the activities and binds them to their views.</param>
		/// <param name="dispatcher">The dispatcher of the window the views are created on.</param>
		/// <param name="backgroundScheduler">The scheduler of the controller's own work.</param>
		/// <param name="viewProvider">Creates the views; by default a view is a new instance of the view type of its layout.</param>
		/// <param name="windowId">The id of the window the views are shown on.</param>
		public ViewActivitiesController(
			IViewActivityRegistry activityRegistry,
			ILayoutRegistry layoutRegistry,
			IActivityLauncher launcher,
			IViewModelFactory viewModelFactory,
			IScheduler dispatcher,
			IScheduler backgroundScheduler,
			IViewProvider viewProvider = null,
			int windowId = 0)
		{
			ActivityRegistry = activityRegistry.Validation().NotNull("activityRegistry");
			LayoutRegistry = layoutRegistry.Validation().NotNull("layoutRegistry");
			_launcher = launcher.Validation().NotNull("launcher");
			_viewModelFactory = viewModelFactory.Validation().NotNull("viewModelFactory");
			Dispatcher = dispatcher.Validation().NotNull("dispatcher");
			_backgroundScheduler = backgroundScheduler.Validation().NotNull("backgroundScheduler");
			ViewProvider = viewProvider ?? new TypeViewProvider();
			WindowId = windowId;

			ActivitiesManager = new InstancesManager(this);
			_layouts = new LayoutsManager(this, _backgroundScheduler);

			// Groups that have been shown and have no active instance left are destroyed, unless
			// they are still in the stack.
			_layouts
				.GetAndObserveStack()
				.Select(stack => stack.GlobalStack.Concat(stack.GlobalVisibles).OfType<ViewActivityInstance>().ToArray())
				.Do(instances =>
				{
					foreach (var instance in instances)
					{
						instance.Group.HasBeenVisible = true;
					}
				})
				.Select(instances => Observable.FromAsync(ct => Clean(ct, instances.Select(instance => instance.Group).Distinct().ToArray())))
				.Concat()
				.Subscribe(_ => { }, e => this.Log().Error("Cleaning of the groups failed", e))
				.DisposeWith(_subscriptions);
		}

		public IViewActivityRegistry ActivityRegistry { get; }

		public ILayoutRegistry LayoutRegistry { get; }

		internal IScheduler Dispatcher { get; }

		internal IViewProvider ViewProvider { get; }

		internal int WindowId { get; }

		internal InstancesManager ActivitiesManager { get; }

		/// <summary>
		/// Attaches a plugin; plugins change the view updates in the order they were added.
		/// </summary>
		public ViewActivitiesController AddPlugin(IControllerPlugin plugin)
		{
			if (plugin == null) throw new ArgumentNullException(nameof(plugin));

			lock (_plugins)
			{
				_plugins.Add(plugin);
			}

			plugin.Attach(new PluginContext(this)).DisposeWith(_subscriptions);

			return this;
		}

		public async Task<IViewActivityInstance> Start(CancellationToken ct, ViewActivityRequest request)
		{
			var update = await Launch(ct, request);
			if (update == null)
			{
				// Aborted by a prerequisite of the activity.
				return null;
			}

			var applied = await Apply(ct, update);
			if (applied == null && IsStopped(update.Instance))
			{
				// Stopped by the update applied before this one (its page was still leaving when
				// it was asked for again): the activity is launched anew.
				return await Start(ct, request);
			}

			return applied?.Instance;
		}

		/// <summary>
		/// Hides the views shown on top of the window, showing again the ones below, and stops the
		/// activities of the hidden views.
		/// </summary>
		public async Task RestorePrevious(CancellationToken ct, int? windowId = null)
		{
			await _updateGate.WaitAsync(ct);
			try
			{
				var before = await GetStack(ct);
				var window = windowId ?? before.DefaultWindow ?? WindowId;

				await _layouts.HideCurrentViews(ct, window);

				var after = await GetStack(ct);
				var removed = before.GetActives(window).Except(after.GlobalStack).ToArray();

				await Task.WhenAll(removed.OfType<ViewActivityInstance>().Select(instance => StopSafe(ct, instance)));
				await NotifyUpdated(ct, removed, after);
			}
			finally
			{
				_updateGate.Release();
			}
		}

		public IObservable<IViewActivityStack> GetAndObserveStack(int throttling = 200)
		{
			var stack = _layouts.GetAndObserveStack();

			return throttling > 0
				? stack.Throttle(TimeSpan.FromMilliseconds(throttling), _backgroundScheduler)
				: stack;
		}

		/// <summary>
		/// Stops a group instance with all its activities.
		/// </summary>
		public Task Stop(CancellationToken ct, IViewActivitiesGroupInstance group, bool force = true)
		{
			var groupInstance = group as ViewActivitiesGroupInstance;
			if (groupInstance == null)
			{
				throw new ArgumentException("The group was not started by this controller.", nameof(group));
			}

			return groupInstance.Abort(ct, force);
		}

		/// <summary>
		/// Stops one activity instance (the whole group if it was its last active instance).
		/// </summary>
		public Task Stop(CancellationToken ct, IViewActivityInstance instance, bool force = true)
		{
			var activityInstance = instance as ViewActivityInstance;
			if (activityInstance == null)
			{
				throw new ArgumentException("The activity instance was not started by this controller.", nameof(instance));
			}

			return activityInstance.Group.Stop(ct, activityInstance, force);
		}

		/// <summary>
		/// Launches the requested activity, without changing the view: the result is the view
		/// update that would show it, or null if the activity was aborted.
		/// </summary>
		private async Task<IViewUpdate> Launch(CancellationToken ct, ViewActivityRequest request)
		{
			var infos = ActivityRegistry.GetActivity(request.Activity);

			var groupInstances = _groups.GetOrAdd(
				infos.Group,
				group => new GroupInstanceCollection(group, g => new ViewActivitiesGroupInstance(this, g, _launcher, _viewModelFactory, _backgroundScheduler)));

			var result = await groupInstances.Launch(ct, infos, request);
			if (result == null || result == ActivityLaunchResult.Aborted || result.Instance == null)
			{
				return null;
			}

			var instance = result.Instance;

			// The view model is created now; it is bound to the view once the layout creates it.
			await instance.GetViewModel(ct);

			// The other activities of the group that are now outdated leave the view, unless the
			// launched activity is shown with them.
			var stack = await GetStack(ct);
			var dependencies = instance.Activity.Dependencies.Safe().ToArray();
			var outdated = stack.GlobalStack
				.OfType<ViewActivityInstance>()
				.Where(running => ReferenceEquals(running.Group, instance.Group)
					&& running != instance
					&& result.OutdatedActivities.Any(a => a.Name.Equals(running.Activity.Name, StringComparison.OrdinalIgnoreCase))
					&& dependencies.None(a => a.Name.Equals(running.Activity.Name, StringComparison.OrdinalIgnoreCase)));

			return new ViewUpdate(
				instance,
				dependencies,
				result.RemovedInstances.Where(i => i != null).Concat(outdated).Distinct().ToArray());
		}

		/// <summary>
		/// Lets the plugins change the update, then shows it. Updates are applied one at a time;
		/// null if a plugin aborted it or its instance was stopped while it waited.
		/// </summary>
		private async Task<IViewUpdate> Apply(CancellationToken ct, IViewUpdate update)
		{
			await _updateGate.WaitAsync(ct);
			try
			{
				if (IsStopped(update.Instance))
				{
					return null;
				}

				var stack = await GetStack(ct);

				foreach (var plugin in GetPlugins())
				{
					update = await plugin.OnUpdating(ct, update, stack);
					if (update == null)
					{
						// A plugin aborted the update.
						return null;
					}
				}

				var toRemove = update.ToRemove.Safe().OfType<ViewActivityInstance>().Where(i => i != update.Instance).Distinct().ToArray();

				// Once the views change, the update is applied whole: a start cancelled meanwhile
				// still gives its caller the instance shown, to stop it.
				ct = CancellationToken.None;

				await _layouts.Update(
					ct,
					update.Instance as ViewActivityInstance,
					update.Additionals.Safe().ToArray(),
					toRemove);

				// The instances removed from the view are stopped (their group is stopped with the
				// last of them).
				await Task.WhenAll(toRemove.Select(instance => StopSafe(ct, instance)));

				// The layouts publish their stacks on the background scheduler once the view is
				// shown: the update is applied (and a back may follow) when the stack holds the
				// instance, or has settled without it (the instance already left).
				await NotifyUpdated(ct, toRemove, await Observable.Amb<IViewActivityStack>(
					_layouts.GetAndObserveStack().Where(s => s.GlobalStack.Contains(update.Instance)),
					GetAndObserveStack()).FirstAsync().ToTask(ct));

				return update;
			}
			finally
			{
				_updateGate.Release();
			}
		}

		private static bool IsStopped(IViewActivityInstance instance)
			=> (instance as ViewActivityInstance)?.Group.Completion.IsFinished == true;

		private async Task StopSafe(CancellationToken ct, ViewActivityInstance instance)
		{
			try
			{
				await instance.Group.Stop(ct, instance, true);
			}
			catch (Exception e)
			{
				this.Log().Error("Failed to stop an activity removed from the view.", e);
			}
		}

		private async Task NotifyUpdated(CancellationToken ct, IViewActivityInstance[] removed, IViewActivityStack stack)
		{
			foreach (var plugin in GetPlugins())
			{
				await plugin.OnUpdated(ct, removed, stack);
			}
		}

		private IControllerPlugin[] GetPlugins()
		{
			lock (_plugins)
			{
				return _plugins.ToArray();
			}
		}

		private Task<ViewActivitiesStack> GetStack(CancellationToken ct)
			=> _layouts.GetAndObserveStack().FirstAsync().ToTask(ct);

		private async Task Clean(CancellationToken ct, ViewActivitiesGroupInstance[] aliveGroups)
		{
			foreach (var groupInstances in _groups.Values)
			{
				await groupInstances.Clean(ct, aliveGroups);
			}
		}

		public void Dispose()
		{
			_subscriptions.Dispose();
			_layouts.Dispose();
		}

		/// <summary>
		/// Destroys the instances that their group released: their views leave the layouts, then
		/// the instances are disposed.
		/// </summary>
		internal sealed class InstancesManager
		{
			private readonly ViewActivitiesController _owner;

			public InstancesManager(ViewActivitiesController owner)
			{
				_owner = owner;
			}

			public void RequestDestroy(IEnumerable<ViewActivityInstance> instances)
			{
				var toDestroy = instances.Safe().Where(instance => instance != null).Distinct().ToArray();
				if (toDestroy.None())
				{
					return;
				}

				_owner._backgroundScheduler.Schedule(() => { var _ = Destroy(toDestroy); });
			}

			private async Task Destroy(ViewActivityInstance[] instances)
			{
				try
				{
					await _owner._layouts.Update(CancellationToken.None, null, null, instances);
				}
				catch (Exception e)
				{
					_owner.Log().Error("Failed to remove destroyed activities from the view.", e);
				}
				finally
				{
					foreach (var instance in instances)
					{
						instance.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// The context given to the plugins.
		/// </summary>
		private sealed class PluginContext : IControllerPluginContext
		{
			private readonly ViewActivitiesController _owner;

			public PluginContext(ViewActivitiesController owner)
			{
				_owner = owner;
			}

			public IViewActivitiesController Controller => _owner;

			/// <summary>
			/// Launches the activity without its parameters; the view is left to the plugin, which
			/// gets the update that would show it (an empty update if it was aborted).
			/// </summary>
			public async Task<IViewUpdate> Start(CancellationToken ct, IViewActivity activity)
			{
				return await _owner.Launch(ct, new ViewActivityRequest(activity.Name))
					?? new ViewUpdate(null, null, null);
			}

			public Task Stop(CancellationToken ct, IViewActivityInstance activity, bool force = true)
				=> _owner.Stop(ct, activity, force);

			public Task Stop(CancellationToken ct, IViewActivitiesGroupInstance group, bool force = true)
				=> _owner.Stop(ct, group, force);
		}

		/// <summary>
		/// The default view provider: a view is a new instance of the view type of the layout.
		/// </summary>
		private sealed class TypeViewProvider : IViewProvider
		{
			public FrameworkElement Get(LayoutViewInfos infos, int windowId)
			{
				return (FrameworkElement)Activator.CreateInstance(infos.ViewType);
			}

			public void Release(LayoutViewInfos infos, int windowId, FrameworkElement view)
			{
				view.DataContext = null;
			}

			public void Dispose()
			{
			}
		}
	}
}
