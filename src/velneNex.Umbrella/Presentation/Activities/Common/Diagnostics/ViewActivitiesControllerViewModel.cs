/*
 * Builds a diagnostic view model over the view activity controller, exposing its registry, a Start
 * command and a live projection of its activity stack. Each stack snapshot is turned into
 * per-instance view models, which are reused from the previous snapshot where possible, while
 * leftovers are disposed. These are then grouped by window into window view models ordered by
 * title. Each instance view model carries visible and active flags pushed at snapshot time,
 * commands that act on the instance or its context, and a nested view model for the instance's
 * observed view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Activities.Common.Diagnostics
{
	public class ViewActivitiesControllerViewModel : ViewModelBase
	{
		/// <summary>
		/// Keyed by activity instance and replaced wholesale on every snapshot, so it only ever
		/// holds the view models of the latest stack.
		/// </summary>
		private IDictionary<IViewActivityInstance, ActivityInstanceViewModel> _viewModelsCache = new Dictionary<IViewActivityInstance, ActivityInstanceViewModel>();

		public ViewActivitiesControllerViewModel()
		{
			Build(vmb => vmb
				.Properties(pb => pb
				    .Attach("Stack", GetAndObserveStack)
					.Attach("ActivitesRegistry", () => ServiceLocator.GetInstance<IViewActivitiesController>().ActivityRegistry)
					.AttachCommand<ViewActivityInfos>("Start", b => b.Execute((infos, ct) => ServiceLocator.GetInstance<IViewActivitiesController>().Start(ct, new ViewActivityRequest(infos.Activity.Name, null))).Error(async e => this.Log().Error("Start failed", e)))
				));
		}

		private IObservable<IEnumerable<WindowViewModel>> GetAndObserveStack()
		{
			// Every emitted stack becomes an array of window view models, one per distinct
			// WindowId, sorted by title; ToArray makes the grouping run once per snapshot rather
			// than on each enumeration.
			return ServiceLocator.GetInstance<IViewActivitiesController>().GetAndObserveStack(200)
				.Select(stack => ToInstanceViewModels(stack).GroupBy(vm => vm.Instance.View.WindowId).Select(activities => this.CreateItemViewModel(() => new WindowViewModel(activities,stack.DefaultWindow))).OrderBy(vm => vm.Title).ToArray());
		}

	    private IEnumerable<ActivityInstanceViewModel> ToInstanceViewModels(IViewActivityStack stack)
	    {
	        // The previous cache is kept so matching view models can be reused; whatever remains
	        // in it afterwards belongs to instances gone from the stack.
	        var cached = _viewModelsCache;
            // Distinct collapses an instance listed in several collections, e.g. one in both
            // GlobalStack and GlobalVisibles, into a single view model. A view model found in the
            // old cache is reused instead of being recreated.
            _viewModelsCache = stack.GlobalStack
				.Concat(stack.GlobalVisibles)
				.Concat(stack.GlobalActives)
				.Concat(stack.Stack)
				.Concat(stack.Actives)
				.Concat(stack.Visibles)
				.Distinct() // We feed multiple collections from the stack (instance is more visible than actives, but might be in the stack)
				.Select(instance => cached.GetValueOrDefaultAndRemove(instance) ?? this.CreateItemViewModel(() => new ActivityInstanceViewModel(instance)))
				.Do(vm =>
				{
					// ViewModels are not observable (yet ...) and that's why we set their state in one time
					vm.IsVisible.Value.OnNext(stack.GlobalVisibles.Contains(vm.Instance));
					// The flags come only from the global collections, so an instance present only
					// in stack.Visibles is still marked not visible.
					vm.IsActive.Value.OnNext(stack.GlobalActives.Contains(vm.Instance));
				})
				.ToDictionary(vm => vm.Instance);

            // This must run after ToDictionary, because the lazy Select and Do only pull view
            // models out of the old cache while the dictionary is built.
            cached.Values.DisposeAllOrLog("Failed to dispose old instance view model (the instance may leak).");
            return _viewModelsCache.Values.ToArray();
	    }

	    public class WindowViewModel : ViewModelBase
	    {
			public string Title { get; }
			public IEnumerable<ActivityInstanceViewModel> Activities { get; }

			/// <summary>
			/// windowId is captured by the Back command, so it always restores the window this
			/// group was built for.
			/// </summary>
			public WindowViewModel(IGrouping<int, ActivityInstanceViewModel> activities, int? defaultWindowId)
			{
				var windowId = activities.Key;

				Build(vmb => vmb
					.Properties(pb => pb
						.AttachCommand("Back", b => b.Execute(async (_, ct) => await ServiceLocator.GetInstance<IViewActivitiesController>().RestorePrevious(ct, windowId)).Error(async e => this.Log().Error("Back failed", e)))
					));

				// A null default window compares as 0, so with no default window, window 0 is
				// titled "MAIN WINDOW 0"; with default 3, window 3 is titled "MAIN WINDOW 3".
				Title = (defaultWindowId.GetValueOrDefault() == windowId ? "MAIN WINDOW " : "WINDOW ") + windowId.ToString(System.Globalization.CultureInfo.InvariantCulture);
				Activities = activities.ToArray();
			}
	    }

	    public class ActivityInstanceViewModel : ViewModelBase
		{
			public IViewActivityInstance Instance { get; }
			public IDynamicProperty<bool> IsVisible => this.GetProperty<bool>();
			public IDynamicProperty<bool> IsActive => this.GetProperty<bool>();

			private IDynamicProperty<object> Layoutable => this.GetProperty<object>();
			private IDynamicProperty<LayoutedViewViewModel> Layouted => this.GetProperty<LayoutedViewViewModel>();

			public ActivityInstanceViewModel(IViewActivityInstance instance)
			{
				Instance = instance;

				// Every command logs its failure through Error instead of letting the exception
				// escape.
				Build(vmb => vmb
					.Properties(pb => pb
						.AttachCommand("Stop", b => b.Execute(async (_, ct) => await instance.Stop(ct)).Error(async e => this.Log().Error("Stop failed", e)))
						.AttachCommand("ForceStop", b => b.Execute(async (_, ct) => await ForceStop(ct)).Error(async e => this.Log().Error("ForceStop failed", e)))
						.AttachCommand("AbortContext", b => b.Execute(async (_, ct) => await instance.Context.Abort(ct)).Error(async e => this.Log().Error("AbortContext failed", e)))
						.AttachCommand("CompleteContext", b => b.Execute(async (_, ct) => await instance.Context.Complete(ct, null)).Error(async e => this.Log().Error("CompleteContext failed", e)))
						.Attach(IsVisible, () => false)
						.Attach(IsActive, () => false)
						.Attach(Layoutable, GetAndObserveLayoutable)
						.Attach(Layouted, () => instance.GetAndObserveView().Select(v => this.CreateItemViewModel(() => new LayoutedViewViewModel(v))))
					));
			}

			private IObservable<object> GetAndObserveLayoutable()
			{
				// Emits one constant string on the default scheduler, then completes.
				return Observable.Return<object>("--Unkown--", Schedulers.Default);
			}

			private async Task ForceStop(CancellationToken ct)
			{
				// The dynamic call binds at runtime to a Stop overload taking a force argument on
				// the concrete instance type; if none exists, the binder throws, and the ForceStop
				// command's Error handler logs it.
				await ((dynamic)Instance).Stop(ct, force: true);
			}
		}

		public class LayoutedViewViewModel : ViewModelBase
		{
			public ILayoutedView LayoutedView { get; }
			/// <summary>
			/// The null check covers only LayoutedView; a null Content would still throw.
			/// </summary>
			public string ContentType => LayoutedView?.Content.GetType().Name;

			public LayoutedViewViewModel(ILayoutedView view)
			{
				LayoutedView = view;
				// When no view is given, State shows a fixed placeholder text instead of observing
				// state changes.
				Build(vmb => vmb
					.Properties(pb => pb
						.Attach("State", () => view?.GetAndObserveState().Select(state => state.ToString()) ?? Observable.Return("-- NO VIEW --", Schedulers.Default))
					));
			}
		}
	}
}
