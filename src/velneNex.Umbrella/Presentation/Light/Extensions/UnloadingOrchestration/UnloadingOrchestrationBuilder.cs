/*
 * Shows or hides a view model's named child view inside a multi-view host, following a strategy
 * that signals whether that view should be visible. Build subscribes to the owner's view and
 * initializes the strategy for each view that arrives. For a multi-view, it passes each visibility
 * change to the control unloading provider along with the matching child view context. The default
 * provider toggles child visibility. The loading-based strategy reuses the loading strategy's
 * can-load signal as visibility. Subscriptions are disposed with the owner's subscriptions.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration;

namespace velneNex.Umbrella.Presentation.Light.Extensions.UnloadingOrchestration
{
	public class ChangeVisibilityControlUnloadingProvider : IControlUnloadingProvider
	{
		/// <summary>
		/// If the context's view target is null or is not a multi-view, nothing changes and an
		/// immediate unit value is returned on the default scheduler.
		/// </summary>
		public IAsyncValue<Unit> SetControlVisibility(ViewContext viewContext, bool visible)
		{
			var view = viewContext.View.Target;

			if (view != null)
			{
				var vp = view as IMultiView;
				if (vp != null)
				{
					return vp.SetChildViewVisibility(viewContext.ViewName, visible);
				}
			}
			return AsyncValue.Return(Unit.Default, Schedulers.Default);
		}
	}

	public class UnloadBasedOnLoadingOrchestrationStrategy : IUnloadingOrchestrationStrategy, IDisposable
	{
		private readonly Func<ILoadingOrchestrationStrategy> _loadingStrategyProvider;

		public UnloadBasedOnLoadingOrchestrationStrategy(Func<ILoadingOrchestrationStrategy> loadingStrategyProvider)
		{
			_loadingStrategyProvider = loadingStrategyProvider;
		}

		public void Initialize(IView view)
		{
			view.Validation().NotNull("view");
		}

		public IObservable<bool> ObserveShouldBeVisible(string viewName)
		{
			// The provider is called on every observation, so the loading strategy current at that
			// moment is used.
			return _loadingStrategyProvider().ObserveCanLoad(viewName);
		}

		public void Dispose()
		{
			// empty
		}
	}

	class UnloadingOrchestrationBuilder : IUnloadingOrchestrationBuilder, IUnloadingOrchestrationBuilderInternal
	{
		private readonly IViewModelBuilder _viewModelBuilder;

		public UnloadingOrchestrationBuilder(IViewModelBuilder viewModelBuilder)
		{
			_viewModelBuilder = viewModelBuilder;
			// This visibility-changing provider is the default, and
			// ConfigureControlUnloadingProvider can replace it.
			ControlUnloadingProvider = new ChangeVisibilityControlUnloadingProvider();
		}

		public IViewModelBuilder ParentBuilder
		{
			get { return _viewModelBuilder; }
		}

		public IUnloadingOrchestrationStrategy UnloadingStrategy { get; set; }

		public IControlUnloadingProvider ControlUnloadingProvider { get; set; }

		internal void Build()
		{
			// Without a strategy, Build subscribes to nothing, so unloading stays inactive unless
			// a strategy was set before building.
			if (UnloadingStrategy != null)
			{
				ParentBuilder.Owner.View.ToObservableWithCurrentSynchronizationContext()
					.Subscribe(view =>
					{
						// Initialize runs for every view the owner publishes, including views that
						// are not multi-views.
						UnloadingStrategy.Initialize(view);

						var multiView = view as IMultiView;
						if (multiView != null)
						{
							ApplyUnloadingStrategy(multiView);
						}
					},
					exc => LogExtensionPoint.Log(this).Error("Initializing unloading strategy based on view", exc))
					.DisposeWith(ParentBuilder.Owner.Subscriptions);
			}
		}

		private void ApplyUnloadingStrategy(IMultiView multiView)
		{
			// Uses the owner's name, falling back to the builder's name. If neither has a value,
			// no visibility tracking is set up.
			var viewName = ParentBuilder.Owner.Name.HasValue() ? ParentBuilder.Owner.Name : ParentBuilder.Name;
			if (viewName.HasValue() == false) return;

			// DistinctUntilChanged drops repeated signals, so true, true, false yields only true
			// and then false. For each change, the child views are read and the one whose name
			// matches ordinally is handed to the provider. When no child matches, an immediate
			// unit value is returned instead. Errors are logged, and the subscription is disposed
			// with the owner.
			UnloadingStrategy.ObserveShouldBeVisible(viewName)
				.DistinctUntilChanged()
				.SelectMany(visible =>
					multiView.GetChildViews()
						.Select(views => views.FirstOrDefault(viewContext => string.CompareOrdinal(viewContext.ViewName, viewName) == 0))
						.AsAsyncValue()
						.SelectValue(viewContext =>
						viewContext == null ? 
						AsyncValue.Return(Unit.Default, Schedulers.Default) : 
						ControlUnloadingProvider.SetControlVisibility(viewContext, visible)))
				.Subscribe(_ => { }, exc => LogExtensionPoint.Log(this).Error("Error unloading view", exc))
				.DisposeWith(ParentBuilder.Owner.Subscriptions);
		}
	}
}
