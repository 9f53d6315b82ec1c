/*
 * Creates view models by type, runs the registered extension and builder steps on them, gives them
 * a service locator, and binds them to a view in the background. CreateAndBind returns the view
 * model at once, while BindView runs on the default scheduler to get the root element, wrap it
 * with the view factory and set its DataContext. Appended builder selectors are composed into one
 * function that later creations share. An extension method caches one memoized function per name
 * in a view model's store.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Diagnostics;

namespace velneNex.Umbrella.Presentation.Light
{
	public class ViewModelFactory : IViewModelFactory
	{
		private readonly IServiceLocator _defaultServiceLocator;
		private readonly Func<FrameworkElement, ViewModelBase, IView> _viewFactory;
		private readonly List<Func<ViewModelBase, IViewModelExtension>> _extensionBuilders = new List<Func<ViewModelBase, IViewModelExtension>>();
		/// <summary>
		/// Starts as identity and is wrapped by each AppendViewModelBuilder call.
		/// </summary>
		private Func<IViewModelBuilder, IViewModelBuilder> _builderSelector = b => b;

		public ViewModelFactory(
			IServiceLocator defaultServiceLocator,
			Func<FrameworkElement, ViewModelBase, IView> viewFactory
		)
		{
			_defaultServiceLocator = defaultServiceLocator;
			_viewFactory = viewFactory.Validation().NotNull("viewFactory");
		}

		public async Task<ViewModelBase> CreateAndBind(
			CancellationToken ct,
			Type type,
			FuncAsync<FrameworkElement> viewProvider,
			IServiceLocator serviceLocator = null,
			IDictionary<string, object> parameters = null,
			Action<IViewModelBuilder> extraBuildAction = null)
		{
			// The type needs a public parameterless constructor and must derive from
			// ViewModelBase, or this throws.
			var viewModel = (ViewModelBase)Activator.CreateInstance(type);

			Performance.Measure("AttachNavigationParameters", () => viewModel.AttachParameters(parameters));
			// Passes RegisterExtensions as a callback, so the view model applies this factory's
			// extension builders through it.
			Performance.Measure("RegisterExtBuilder", () => viewModel.RegisterExtensionBuilder(RegisterExtensions));
			Performance.Measure("AppendBuilder", () => viewModel.Build(_builderSelector));
			Performance.Measure("ExtraBuilder", () => viewModel.Build(b =>
			{
				extraBuildAction?.Invoke(b);

				return b;
			}));
			// A null serviceLocator falls back to the locator given to the constructor.
			Performance.Measure("Inject", () => viewModel.ServiceLocator = serviceLocator ?? _defaultServiceLocator);

			// Binding is not awaited: the caller gets the view model before its view exists, and
			// the scheduled work is tied to the view model's Subscriptions.
			Schedulers.Default.ScheduleTask((ct2, scheduler) => this.BindView(ct2, viewModel, viewProvider))
				.DisposeWith(viewModel.Subscriptions);

			return viewModel;
		}

		public void RegisterExtension(Func<ViewModelBase, IViewModelExtension> extensionBuilder)
		{
			_extensionBuilders.Add(extensionBuilder);
		}

		public void AppendViewModelBuilder(Func<IViewModelBuilder, IViewModelBuilder> builderSelector)
		{
			var existingSelector = _builderSelector;
			// Captures the previous selector, so appending A then B gives b => B(A(b)) and earlier
			// selectors see the builder first.
			_builderSelector = b => builderSelector(existingSelector(b));
		}

		private void RegisterExtensions(ViewModelBase viewModel)
		{
			_extensionBuilders.ForEach(builder => builder(viewModel));
		}

		private async Task BindView(CancellationToken ct, ViewModelBase viewModel, FuncAsync<FrameworkElement> viewProvider)
		{
			var element = await viewProvider(ct);

			if (element == null)
			{
				throw new InvalidOperationException(
					"Root element of view for ViewModel'{0}' must be an {1} (actual: '{2}')".InvariantCultureFormat(
						new object[] { viewModel.GetType().Name, "_FrameworkElement", "null" }));
			}

			var view = _viewFactory(element, viewModel);
			// The view is set on the view model before DataContext is assigned on the view's
			// dispatcher.
			viewModel.SetView(view);

			await view.Dispatcher.Run(
				ct2 =>
				{
					element.DataContext = viewModel;

					return Task.FromResult<object>(null);
				},
				ct);
		}
	}

	public static class ViewModelExtensionSourceExtensions
	{
		public static TResult MemoizedFunctionProperty<TResult>(
			this IViewModelExtensionSource viewModel,
			string name,
			Func<TResult> source)
		{
			return viewModel
				.VolatileStore.Lock
				.Write(d =>
				{
					// A missing entry, or one stored under this name with another result type,
					// gives null and is replaced.
					var function = d.GetValueOrDefault(name) as Func<TResult>;
					if (function == null)
					{
						d[name] = function = source.AsMemoized();
					}

					// The function is invoked while the write lock is still held.
					return function();
				});
		}
	}
}
