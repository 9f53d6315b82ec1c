/*
 * Wires a loading strategy into a view-model builder. Setting LoadingStrategy right away adds
 * gates to the parent builder's properties and child builds, and each gate waits for the strategy
 * to report true for a view name. Build, run later, finishes the wiring once a strategy exists. It
 * gates the owner's async values, initializes the strategy with the owner's view, and feeds every
 * registered can-load subject. Subscriptions made here are tied to the owner's Subscriptions.
 */
using velneNex.Umbrella.Extensions;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	internal class LoadingOrchestrationBuilder : ILoadingOrchestrationBuilder, ILoadingOrchestrationBuilderInternal
	{
		private IViewModelBuilder _viewModelBuilder;
		private ILoadingOrchestrationStrategy _loadingStrategy;

		public LoadingOrchestrationBuilder(IViewModelBuilder viewModelBuilder)
		{
			_viewModelBuilder = viewModelBuilder;
			CanLoadObservers = new List<ISubject<bool>>();
		}

		public IViewModelBuilder ParentBuilder { get { return _viewModelBuilder; } }
		public ILoadingOrchestrationStrategy LoadingStrategy
		{
			get { return _loadingStrategy; }
			set
			{
				_loadingStrategy = value;
				// Configuration runs on every assignment, not in Build, and the closures capture
				// the passed value, not the field.
				ApplyLoadingStrategy(value);
			}
		}

		private void ApplyLoadingStrategy(ILoadingOrchestrationStrategy loadingOrchestration)
		{
			ConfigureDynamicPropertiesViewLoadedOrchestration(loadingOrchestration);
			ConfigureViewModelCreationOrchestration(loadingOrchestration);
		}
		/// <summary>
		/// These subjects are read only in Build, where each is subscribed to the strategy's
		/// can-load stream.
		/// </summary>
		public List<ISubject<bool>> CanLoadObservers { get; set; }


		private void ConfigureDynamicPropertiesViewLoadedOrchestration(ILoadingOrchestrationStrategy loadingOrchestration)
		{
			ParentBuilder.Properties(b => b.ConfigureViewLoadedProvider(viewName =>
			{
				// The check runs when the provider is invoked, not when it is configured, so the
				// view only has to be set by then.
				if (ParentBuilder.Owner.View == null) throw new InvalidOperationException("View has not been set");

				// A null or empty name falls back to NotSpecified; false values are dropped and
				// each true becomes a unit signal.
				return loadingOrchestration.ObserveCanLoad(viewName.HasValue() ? viewName : ViewName.NotSpecified)
					.WhereTrue()
					.SelectUnit();

			}));
		}

		private void ConfigureViewModelCreationOrchestration(ILoadingOrchestrationStrategy loadingOrchestration)
		{
			ParentBuilder.Children(c => c.Internal().ConfigureChildViewModelBuildOrchestration(viewName =>
				loadingOrchestration.ObserveCanLoad(viewName)
					.WhereTrue()
					.SelectValueUnit()));
		}

		private void ConfigureAsyncValueViewModelGate(ILoadingOrchestrationStrategy value)
		{
			var viewModel = ParentBuilder.Owner;

			// The gate follows the latest can-load value: true opens it, false closes it.
			var gate = new BasicInitializationGate();


			// The owner's name is tried first, then the builder's name, then NotSpecified.
			var viewModelName = viewModel.Name.HasValue() ? viewModel.Name
				: ParentBuilder.Name.HasValue() ? ParentBuilder.Name
				: ViewName.NotSpecified;
			value.ObserveCanLoad(viewModelName)
				.Subscribe(canLoad =>
				{
					if (canLoad) gate.Open();
					else gate.Close();
				}
				, e => this.Log().Error("Failed to observe orcherstrator"))
				.DisposeWith(viewModel.Subscriptions);

			viewModel.AsyncValueViewModelProvider().Gate = gate;
		}

		internal void Build()
		{
			// Without a strategy, Build adds no gate, no initialization and no observer wiring.
			if (_loadingStrategy != null)
			{
				ConfigureAsyncValueViewModelGate(LoadingStrategy);

				// Initialize runs for each view value the owner's View stream produces, on the
				// current synchronization context.
				ParentBuilder.Owner.View.ToObservableWithCurrentSynchronizationContext()
					.Subscribe(view => _loadingStrategy.Initialize(view)
							, exc => this.Log().Error("Initializing loading strategy based on view", exc))
					.DisposeWith(ParentBuilder.Owner.Subscriptions);


				foreach (var subject in CanLoadObservers)
				{
					// Here the final fallback is "*" (ViewName.Any), not NotSpecified as in the
					// gate above.
					_loadingStrategy.ObserveCanLoad(ParentBuilder.Owner.Name.HasValue() ? ParentBuilder.Owner.Name
						: ParentBuilder.Name.HasValue() ? ParentBuilder.Name
						: "*")
						.Subscribe(subject);
				}
			}
		}
	}
}
