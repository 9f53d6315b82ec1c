using velneNex.Umbrella.Concurrency;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Navigation;
using velneNex.Umbrella.Services.Diagnostics;
using CommonServiceLocator;
using System.Threading.Tasks;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Diagnostics;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// This class holds the definition of the truct relationship between views and view models
	/// </summary>
	/// <typeparam name="T">The enumeration type used to navigate</typeparam>
	public class ViewModelRegistry<T> : Injectable, IViewModelRegistry<T>
	{
		private readonly INavigationController<T> _navigationController;
		private Dictionary<string, Registration> _registrations = new Dictionary<string, Registration>();
		private readonly List<Func<ViewModelBase, IViewModelExtension>> _extensionBuilders = new List<Func<ViewModelBase, IViewModelExtension>>();
		private readonly Dictionary<T, List<string>> _history = new Dictionary<T, List<string>>();
		private Func<IViewModelBuilder, IViewModelBuilder> _builderSelector = b => b;
		private Func<string, Func<ViewModelBase>> _getInstanceBuilder;
		private readonly string _viewAssembly;
		private IScheduler _backgroundScheduler;
		private IScheduler _dispatcherScheduler;
		private readonly Func<FrameworkElement, IView> _viewBuilder;

		/// <summary>
		/// Create a new instance of the related VM and set it as context. Also bind this new instance to the navigation controller.
		/// </summary>
		/// <param name="navigationController">The navigation controller that hold info of current page</param>
		/// <param name="viewAssembly">The name of the assembly of this app, used to locate views by name rather by type.</param>
		[Obsolete("This ctor is used for legacy creation of view models on the Dispatcher. Use the ctor with schedulers instead.")]
		public ViewModelRegistry(INavigationController<T> navigationController, string viewAssembly) : this(navigationController, viewAssembly, null, null, null)
		{
		}

		/// <summary>
		/// Create a new instance of the related VM and set it as context. Also bind this new instance to the navigation controller.
		/// </summary>
		/// <param name="navigationController">The navigation controller that hold info of current page</param>
		/// <param name="viewAssembly">The name of the assembly of this app, used to locate views by name rather by type.</param>
		/// <param name="backgroundScheduler">The background scheduler used to perform the ViewModel initialization.</param>
		/// <param name="dispatcherScheduler">The dispatcher scheduler to assign the ViewModel to the view.</param>
		/// <param name="viewBuilder">Builds a view instance from the framework element.</param>
		public ViewModelRegistry(INavigationController<T> navigationController, string viewAssembly, IScheduler backgroundScheduler, IScheduler dispatcherScheduler, Func<FrameworkElement, IView> viewBuilder)
		{
			_navigationController = navigationController;
			_viewAssembly = viewAssembly;
			_getInstanceBuilder = GetInstanceBuilder;
			_backgroundScheduler = backgroundScheduler;
			_dispatcherScheduler = dispatcherScheduler;
			_viewBuilder = viewBuilder;

			// The instance builder is memoized per type name under a lock, so each type is looked
			// up once and its Activator factory is reused.
			_getInstanceBuilder = _getInstanceBuilder.AsLockedMemoized();
			RegisterNavigationEvents();
		}

		protected override void OnInjected()
		{
			base.OnInjected();
            // Schedulers that the constructor left null are resolved here from ISchedulers,
            // because the service locator can only be used after injection.
            if (_backgroundScheduler == null)
            {
                this.Log().Warn("****** VIEWMODELREGISTRY IS USING LEGACY BACKGROUND SCHEDULER. ******");
                _backgroundScheduler = ServiceLocator.GetInstance<ISchedulers>().ThreadPool;
            }
            
            if (_dispatcherScheduler == null)
            {
                this.Log().Warn("****** VIEWMODELREGISTRY IS USING LEGACY DISPATCHER SCHEDULER. ******");
                _dispatcherScheduler = ServiceLocator.GetInstance<ISchedulers>().Dispatcher;
            }
		}

	    /// <summary>
		/// Adds a custom ViewModelBuilder to the pipeline using the appropriate FluentBuilder helper methods
		/// </summary>
		/// <param name="builderSelector">The builder to add</param>
		public void AppendViewModelBuilder(Func<IViewModelBuilder, IViewModelBuilder> builderSelector)
		{
			var existingSelector = _builderSelector;
			// Each new selector wraps the chain built so far, so builders run in the order they
			// were appended.
			_builderSelector = b => builderSelector(existingSelector(b));
		}

		/// <summary>
		/// Register a new couple view model/view
		/// </summary>
		/// <param name="viewModel">The type of view model to register</param>
		/// <param name="view">The related view</param>
		/// <param name="page">The related page on the Navigation Enum</param>
		public void Register(string viewModel, string view, T page, string uri)
		{
			_navigationController.Register(page, uri);

			// Type names are checked only while a debugger is attached; a wrong view model name
			// otherwise shows up only when GetInstanceBuilder throws on first use.
			if (Debugger.IsAttached)
			{
				Type.GetType(viewModel, true);
				Type.GetType(view + ", " + _viewAssembly, true);
			}

			// Dictionary.Add throws if the same view is registered twice.
			_registrations.Add(view, new Registration { ViewModel = viewModel, Page = page });
		}

	    public void RegisterExtension(Func<ViewModelBase, IViewModelExtension> extensionBuilder)
        {
            _extensionBuilders.Add(extensionBuilder);
        }

        /// <summary>
		/// Retrieve the view model corresponding to the view
		/// </summary>
		/// <param name="viewTypeFullName">The full type name of the view containing the viewModel</param>
		/// <param name="view">The view that should receive the view model</param>
		/// <param name="serviceLocator">The service locator to use. For legacy only, this parameter should not be used. Default is to use the global service locator.</param>
		/// <returns>The instance of the view model</returns>
		public object GetViewModel(string viewTypeFullName, IView view, IServiceLocator serviceLocator = null)
		{
			return GetViewModel(viewTypeFullName, view, null, serviceLocator);
		}

		/// <summary>
		/// Retrieve the view model corresponding to the view
		/// </summary>
		/// <param name="viewTypeFullName">The full type name of the view containing the viewModel</param>
		/// <param name="view">The view that should receive the view model</param>
		/// <param name="navigationRequest">The navigation request to pass through navigation parameters.</param>
		/// <param name="serviceLocator">The service locator to use. For legacy only, this parameter should not be used. Default is to use the global service locator.</param>
		/// <returns>The instance of the view model</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Should be refactored")]
		private object GetViewModel(string viewTypeFullName, IView view, NavigationRequest navigationRequest, IServiceLocator serviceLocator = null)
		{
			const string diagnosticContext = "ViewModelRegistry<T>.GetViewModel";
			var diagnosticContextName = "{0}<{1}>".InvariantCultureFormat(diagnosticContext, viewTypeFullName);

			using (Performance.Measure(diagnosticContextName))
			{
				var registration = _registrations.GetValueOrDefault(viewTypeFullName);
				if (registration != null)
				{
					ViewModelBase viewModel = null;
					// The measured steps run in this order: create, attach navigation parameters,
					// register extensions, build, inject the service locator.
					Performance.Measure(diagnosticContextName + ".GetInstance", () => viewModel = _getInstanceBuilder(registration.ViewModel)());
					Performance.Measure(diagnosticContextName + ".AttachNavigationParameters", () => viewModel.AttachNavigationParameters(navigationRequest));
					Performance.Measure(diagnosticContextName + ".RegisterExtBuilder", () => viewModel.RegisterExtensionBuilder(RegisterExtensions));
					Performance.Measure(diagnosticContextName + ".AppendBuilder", () => viewModel.Build(_builderSelector));
					Performance.Measure(diagnosticContextName + ".Inject", () => viewModel.ServiceLocator = serviceLocator ?? ServiceLocator);

					// Bindings of the viewModel to the view is optional
					if (view != null)
					{
						Performance.Measure(diagnosticContextName + ".SetView", () => viewModel.SetView(view));
					}

					// Discard the viewModel when we have left the page
					Performance.Measure(diagnosticContextName + ".AsPageLeft",
						() => _navigationController.History.ObserveHistoryChanged()
							.Where(r => r == navigationRequest)
							.Take(1)
							.ObserveOn(_backgroundScheduler)
							.Subscribe(_ => viewModel.Dispose(), ex => this.Log().Error(".AsPageLeft", ex)));

					return viewModel;
				}

				// An unknown view is an error only when a view was passed in. Without a view, the
				// method returns null and logs the miss at debug level.
				if (view != null)
				{
					throw new KeyNotFoundException("The view [{0}] has not been registered".InvariantCultureFormat(viewTypeFullName));
				}

				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("The view {0} is not known, skipping DataContext initialization.", viewTypeFullName);
				}

				return null;
			}
		}

		/// <summary>
		/// Print a report about the navigation that have been processed
		/// </summary>
		/// <returns>A string containing the visited pages and the missing pages.</returns>
		public string GenerateNavigationReport()
		{
			var report = new StringBuilder();

			// The report is produced only at debug level, because _history is filled only when
			// debug logging is enabled; otherwise the result is an empty string.
			if (_history.Count > 0 && this.Log().IsDebugEnabled)
			{
				report.AppendLineInvariant("Navigation report :");

				report.AppendLineInvariant("Visited pages : {0}", string.Join(", ", _history.Keys));
				// Lists the registered pages that have no entry in the history.
				var notVisitedPages = _navigationController.Registrations.Select(r => r.Page).Except(_history.Keys).Select(a => a.ToString());

				report.AppendLineInvariant("Missing pages : {0}", string.Join(", ", notVisitedPages));
			}

			return report.ToString();
		}

		private void RegisterExtensions(ViewModelBase viewModel)
		{
			_extensionBuilders.ForEach(builder => builder(viewModel));
		}

		private object GetContext(FrameworkElement element)
		{
			return element.DataContext;
		}

		private void SetContext(FrameworkElement element, object context)
		{
			element.DataContext = context;
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Fire and forget pattern")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Should be refactored")]
		private void RegisterNavigationEvents()
		{
			Task<System.Tuple<ViewModelBase, NavigationRequest>> pendingViewModel = null;

			_navigationController.ObserveNavigating.Subscribe(e =>
			{
				pendingViewModel = _backgroundScheduler.Run(async () =>
				{
					// Only forward navigations build a view model ahead of time; Back and Refresh
					// give null, so NavigatedTo builds the view model itself.
					if (e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.New)
					{
						return null;
					}

					// Yields, so the code below runs as a continuation and not inline with the
					// Navigating callback.
					await Task.Yield();

					var request = _navigationController.CurrentRequest;
					// Pages are compared by their ToString text, so two enum members with the same
					// name would match each other.
					var viewType = _registrations
						.FirstOrDefault(r => r.Value.Page.ToString() == e.Page.ToString())
						.SelectOrDefault(r => r.Key);

					if (viewType.HasValue())
					{
						// The view model is built with no view and is attached to the view later,
						// in NavigatedTo.
						var fakeViewModel = GetViewModel(viewType, null, request) as ViewModelBase;
						return Tuple.Create(fakeViewModel, _navigationController.CurrentRequest);
					}

					return null;
				});
			}, e =>
			{
				this.Log().Error("ObserveNavigating Failed", e);
			});

			_navigationController.NavigatedTo += (s, e) =>
			{
				if (_viewBuilder != null)
				{
					var element = e.Content as FrameworkElement;
					var type = e.Content.SelectOrDefault(src => src.GetType().FullName);
					var currentRequest = _navigationController.CurrentRequest;

					// A view model is attached only when the page content has a type and no
					// DataContext yet, so a page coming back with its context intact keeps its
					// existing view model.
					if (type != null && GetContext(element) == null)
					{
						var view = _viewBuilder(element);
						IDisposable pageLeftHistoryScheduler = null;
						IDisposable creationDisposable = null;

						async Task<ViewModelBase> GetViewModelAsync()
						{
							ViewModelBase vm = null;
							// Waits for the view model started at the Navigating event; with no
							// Navigating event yet, pendingViewModel is null and awaiting it
							// throws NullReferenceException.
							var p = await pendingViewModel;
							if (p != null && p.Item2 != null)
							{
								// The view model built ahead of time is reused only if it was
								// built for the request that this NavigatedTo belongs to.
								if (p.Item2 == currentRequest)
								{
									// Fake is good
									vm = p.Item1;
								}
								else
								{
									// The view model built ahead of time is dropped, and its
									// request becomes the one that the new view model is built for
									// and disposed on.
									currentRequest = p.Item2; // Keep track of current state
								}
							}

							if (vm == null)
							{
								vm = GetViewModel(type, null, currentRequest) as ViewModelBase;
							}

							(view as IDisposable)
								.Maybe(d => d.DisposeWith(vm.Subscriptions));

							if (vm != null)
							{
								// Disposes the view model once the history reports that
								// currentRequest has changed; Take(1) ends the subscription after
								// the first match.
								_navigationController.History.ObserveHistoryChanged()
									.Where(r => r == currentRequest)
									.Take(1)
									.ObserveOn(_backgroundScheduler)
									.Subscribe(_ => vm.Dispose(), ex => this.Log().Error(".AsPageLeft", ex));

								Performance.Measure(".SetView", () => vm.SetView(view));
							}

							return vm;
						}

						async Task GetTrueViewModelAsync()
						{
							var vm = await _backgroundScheduler.Run(() => GetViewModelAsync());

							if (vm != null)
							{
								SetContext(element, vm);
								// Once the context is set, this cancels the scheduled watch for
								// page leave, so a later leave no longer disposes
								// creationDisposable.
								pageLeftHistoryScheduler.Dispose();
							}
						}

						async Task AfterCreationAsync()
						{
							await _navigationController.AsPageLeftHistory(e.Page).Take(1);

							// The page has been left, stop the creation of the view model.
							creationDisposable.Dispose();
						}

						// Both work items go on the dispatcher scheduler. The creation and the
						// page-leave watch each keep the other's handle, so either one can cancel
						// the other.
						creationDisposable = _dispatcherScheduler.Schedule(() =>
							GetTrueViewModelAsync());
						pageLeftHistoryScheduler = _dispatcherScheduler.Schedule(() =>
							AfterCreationAsync());
					}
				}

				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("Navigated from:{0} to:{1} Mode:{2} ({3})", e.Source, e.Page, e.NavigationMode, _navigationController.CurrentRequest.SelectOrDefault(r => r.AsUri()));
					// Records the page as visited; the list is only a marker for the report.
					_history.FindOrCreate(e.Page, () => new List<string>());
				}
			};
		}

		private static Func<ViewModelBase> GetInstanceBuilder(string type)
		{
			var typeInstance = Type.GetType(type);
			if (typeInstance == null)
			{
				throw new InvalidOperationException("The type [{0}] cannot be found.".InvariantCultureFormat(type));
			}

			return () =>
			{
				// Needs a public parameterless constructor; a type that is not a ViewModelBase
				// yields null.
				return Activator.CreateInstance(typeInstance) as ViewModelBase;
			};
		}

		private class Registration
		{
			public string ViewModel { get; set; }
			public T Page { get; set; }
		}
	}
}
