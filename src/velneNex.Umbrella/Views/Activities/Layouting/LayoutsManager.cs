/*
 * Keeps the live layout instances and merges their activity stacks into one observable stack.
 * Update finds or creates the layout for the incoming activity and groups the removals by the
 * layout that handles each one, all under a lock on _instances. It then runs the per-layout
 * updates concurrently outside the lock. The stack observable re-combines the layouts' stacks
 * whenever _instancesChanged signals a new instance list. HideCurrentViews reads the current
 * merged stack to find the layout owning the top active view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	internal class LayoutsManager : IDisposable
	{
		private readonly IObservable<ViewActivitiesStack> _observeStack;
		private readonly List<LayoutInstance> _instances = new List<LayoutInstance>();
		private readonly ViewActivitiesController _parentController;
		private readonly IScheduler _stackScheduler;
		private readonly Subject<LayoutInstance[]> _instancesChanged = new Subject<LayoutInstance[]>();
		/// <summary>
		/// Set from the first stack's DefaultWindow during a merge and used afterwards as the
		/// fallback window in HideCurrentViews.
		/// </summary>
		private int? _mainWindowId;

		public LayoutsManager(ViewActivitiesController parentController, IScheduler stackScheduler)
		{
			_parentController = parentController;
			_stackScheduler = stackScheduler;
			_observeStack = CreateStackObservable();
		}

		public IObservable<ViewActivitiesStack> GetAndObserveStack()
		{
			return _observeStack;
		}

		public async Task Update(CancellationToken ct, ViewActivityInstance instance, IViewActivity[] additionals, ViewActivityInstance[] toRemove)
		{
			LayoutInstance mainLayout = null;
			// Transitions are turned off as soon as any removed activity belongs to a different
			// group than the incoming one.
			var usePageTransisitions = true;

			IDictionary<LayoutInstance, ViewActivityInstance[]> layoutsGroups;
			lock (_instances)
			{
				// This count is compared after the lookup so that _instancesChanged only fires
				// when a new layout was added.
				var instancesCountBefore = _instances.Count;

				if (instance != null)
				{
					// Reuses the first layout that can handle the activity, otherwise builds one
					// from the registry; GetLayout throws if the activity has no registered
					// layout.
					mainLayout = _instances.FindOrCreate(
						l => l.CanHandle(instance),
						() => new LayoutInstance(_parentController.LayoutRegistry.GetLayout(instance.Activity.Name), _stackScheduler)
					);

					if (toRemove.Safe().Any(t => t.Group != instance.Group))
					{
						usePageTransisitions = false;
					}
				}

				// Removals that no existing layout can handle are dropped, and the rest are
				// grouped by their handling layout.
				var removallayouts = toRemove
					.Safe()
					.Select(activity => new {activity, layout = _instances.FirstOrDefault(l => l.CanHandle(activity))})
					.Where(x => x.layout != null)
					.GroupBy(x => x.layout);

				layoutsGroups = removallayouts
					.ToDictionary(group => group.Key, group => group.Select(x => x.activity).ToArray());

				if (instancesCountBefore != _instances.Count)
				{
					_instancesChanged.OnNext(_instances.ToArray());
				}
			}

			if (mainLayout == null)
			{
				// With no incoming activity, only the removal groups run, one update per layout,
				// all concurrently.
				await Task.WhenAll(layoutsGroups.Select(kvp => kvp.Key.Update(ct, null, null, kvp.Value, usePageTransisitions)));
			}
			else
			{
				// The main layout receives only the additional activities it is a layout of, along
				// with its own removal group.
				var mainTask = mainLayout.Update(
					ct,
					instance,
					additionals.Safe().Where(mainLayout.IsALayoutOf).ToArray(),
					layoutsGroups.GetValueOrDefaultAndRemove(mainLayout),
					usePageTransisitions
				);

				var tasks = layoutsGroups
					.Select(kvp => kvp.Key.Update(ct, null, null, kvp.Value, usePageTransisitions))
					.ToArray();

				// The main update and the other layouts' removals run together, and this completes
				// when all of them finish.
				await Task.WhenAll(tasks.Concat(mainTask));
			}
		}

		private IObservable<ViewActivitiesStack> CreateStackObservable()
		{
			return _instancesChanged
				.StartWith(() => _instances.ToArray(), _stackScheduler)
				.SelectManyDisposePrevious(layouts =>
				{
					if (!layouts.Any())
					{
						// An empty list yields an explicit empty stack rather than combining no
						// sources.
						return Observable.Return(ViewActivitiesStack.Empty, _stackScheduler);
					}
					return layouts
						.Select(layout => layout.GetAndObserveStack())
						.CombineLatest(MergeStacks);
				})
				.DistinctUntilChanged()
				.ReplayOneRefCount(_stackScheduler);
		}

		private ViewActivitiesStack MergeStacks(IList<ViewActivitiesStack> stacks)
		{
			if (!_mainWindowId.HasValue)
			{
				// If the first stack has no DefaultWindow, the field stays empty and is tried
				// again on the next merge.
				_mainWindowId = stacks.FirstOrDefault()?.DefaultWindow;
			}

			if (stacks.Count == 0)
			{
				return ViewActivitiesStack.Empty;
			}
			// The stacks are concatenated in the order of the layout list.
			var stack = stacks.SelectMany(s => s.GlobalStack).ToArray();
			var visibles = stacks.SelectMany(s => s.GlobalVisibles).ToArray();
			var actives = stacks.SelectMany(s => s.GlobalActives).ToArray();
			return new ViewActivitiesStack(stack, visibles, actives, _mainWindowId);
		}

		public void Dispose()
		{
			_instances.ForEach(instance => instance.Dispose());
			_instancesChanged.Dispose();
		}

		public async Task HideCurrentViews(CancellationToken ct, int? windowId)
		{
			var stack = await _observeStack.FirstAsync(ct);

			// An explicit windowId wins, then the remembered main window, then the stack default;
			// for example, null, null and null resolves to window 0.
			var window = windowId ?? _mainWindowId ?? (stack.DefaultWindow ?? 0);

			var topView = stack.GetActives(window).LastOrDefault();
			if (topView == null)
			{
				this.Log().WarnFormat("Nothing to hide: their is no views currenlty visible for window '{0}'.", window);
				return;
			}

			LayoutInstance layout;
			lock (_instances)
			{
				// The top view is cast to ViewActivityInstance so the same CanHandle test used in
				// Update can match it.
				layout = _instances.FirstOrDefault(l => l.CanHandle((ViewActivityInstance)topView));
			}
			if (layout == null)
			{
				throw new InvalidOperationException("The internal state is incoherant with the stack.");
			}

			await layout.HideCurrentViews(ct);
		}
	}
}
