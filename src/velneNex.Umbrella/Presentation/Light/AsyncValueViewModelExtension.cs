using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Web.Query.Cache;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.UI.Core;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Extension methods to work with <see cref="IAsyncValueViewModel{TValue}"/>.
	/// </summary>
	public static class AsyncValueViewModelExtension
	{
		/// <summary>
		/// Gets the provider of <see cref="IAsyncValueViewModel{TValue}"/>. <see cref="AsyncValueViewModelProvider" /> instance will be created if it does not already exist.
		/// </summary>
		public static AsyncValueViewModelProvider AsyncValueViewModelProvider(this ViewModelBase viewModel)
		{
			// The cast exposes the extension store, so each view model gets at most one provider,
			// built lazily on first access.
			return ((IViewModelExtensionProvider)viewModel).FindOrCreateExtension(() => BuildProvider(viewModel));
		}

		/// <summary>
		/// Declares a dynamic property named <paramref name="name"/> which contains a <see cref="IAsyncValueViewModel{TValue}"/>  configured by <paramref name="build"/> that handles a value of type <typeparamref name="TValue" />.
		/// </summary>
		[Legacy("NV0039")]
		public static void DeclareAsyncValueViewModel<TValue>(this ViewModelBase viewModel, string name, Func<IAsyncValueViewModelBuilder<TValue, TValue>, IAsyncValueViewModelBuilder<TValue, TValue>> build)
			where TValue : class
		{
			// The factory is deferred, so the provider is created only when the property value is
			// first requested.
			viewModel.Build(vmb => vmb
				.Properties(pb => pb
					.Attach<IAsyncValueViewModel<TValue>>(name, () => viewModel.AsyncValueViewModelProvider().Get<TValue>(name, build))));
		}

		/// <summary>
		/// Declares a dynamic property whose name is defined by <paramref name="dynamicProperty"/> which contains a <see cref="IAsyncValueViewModel{TValue}"/>  configured by <paramref name="build"/> that handles a value of type <typeparamref name="TValue" />.
		/// </summary>
		[Legacy("NV0039")]
		public static void DeclareAsyncValueViewModel<TValue>(this ViewModelBase viewModel, Func<IDynamicProperty> dynamicProperty, Func<IAsyncValueViewModelBuilder<TValue, TValue>, IAsyncValueViewModelBuilder<TValue, TValue>> build)
			where TValue : class
		{
			viewModel.Build(vmb => vmb
				.Properties(pb =>
					{
						// The property name is read inside the properties callback, so the
						// delegate runs when the builder applies properties, not at declaration.
						var name = dynamicProperty().Name;
						return pb.Attach<IAsyncValueViewModel<TValue>>(name, () => viewModel.AsyncValueViewModelProvider().Get<TValue>(name, build));
					}));
		}

		/// <summary>
		/// Static and shared by every view model, so subscribers see providers from all view models
		/// created after they subscribe.
		/// </summary>
		private static readonly Subject<AsyncValueViewModelProvider> _createdProviders = new Subject<AsyncValueViewModelProvider>();

		public static IObservable<AsyncValueViewModelProvider> CreatedProviders
		{
			get { return _createdProviders; }
		}

		private static AsyncValueViewModelProvider BuildProvider(ViewModelBase viewModel)
		{
			var result = new AsyncValueViewModelProvider(viewModel);
			// Schedulers are assigned before the provider is published, so subscribers to
			// CreatedProviders always see them set.
			result.DefaultSchedulers = viewModel.ServiceLocator.GetInstance<ISchedulers>();
			// Ties the provider's lifetime to the view model's subscriptions, so it is disposed
			// together with the view model.
			result.DisposeWith(viewModel.Subscriptions);

			_createdProviders.OnNext(result);

			return result;
		}

		/// <summary>
		/// Observes the values of a <see cref="IAsyncValueViewModel{T}"/>, which is stored in a dynamic property;
		/// every time a new value is available, it is sent by the returned <see cref="IObservable{T}"/>;
		/// if the instance of <see cref="IAsyncValueViewModel{T}"/> changes, the new instance values are observed instead of those of the previous instance.
		/// </summary>
		/// <param name="avvmProperty">The property containining the actual <see cref="IAsyncValueViewModel{T}"/> to observe the values of.</param>
		/// <param name="policyFilter"><see cref="CachePolicy"/> to assert before sending the value.</param>
		public static IObservable<T> ObserveValues<T>(this IDynamicProperty<IAsyncValueViewModel<T>> avvmProperty, Func<CachePolicy, bool> policyFilter = null)
			where T : class
		{
			// Trim drops repeated instances, so an unchanged view model does not restart the inner
			// subscription.
			var viewModelChanges = avvmProperty.Value.Trim();

			// Switching to a new instance disposes the subscription to the previous one, so stale
			// values never arrive.
			return viewModelChanges.SelectManyDisposePrevious(avvm => avvm.ObserveValues(policyFilter));
		}

		/// <summary>
		/// Observes the values of a <see cref="IAsyncValueViewModel{T}"/>, which is stored in a dynamic property;
		/// every time a new value is available, it is sent by the returned <see cref="IObservable{T}"/>;
		/// if the instance of <see cref="IAsyncValueViewModel{T}"/> changes, the new instance values are observed instead of those of the previous instance.
		/// </summary>
		/// <param name="avvmProperty">The property containining the actual <see cref="IAsyncValueViewModel{T}"/> to observe the values of.</param>
		/// <param name="policyFilter"><see cref="CachePolicy"/> to assert before sending the value.</param>
		/// <remarks>The value sent are the inner values of the <see cref="IAsyncValueViewModel{T}"/>'s <see cref="IAsyncValueViewModel{T}.ValueContext"/>.</remarks>
		public static IObservable<T> ObserveValues<T>(this IAsyncValueViewModel<T> avvm, Func<CachePolicy, bool> policyFilter = null)
			where T : class
		{
			if (policyFilter == null)
			{
				// Without a filter, a state with no value context yields null rather than being
				// skipped.
				return avvm
					.FullState
					.Select(state => state.ValueContext?.Value as T)
					.Trim();
			}
			else
			{
				// With a filter, states lacking a value context are dropped, so the filter never
				// sees a null context and no null is sent for them.
				return avvm
					.FullState
					.Where(state => state.ValueContext != null
					                && policyFilter(state.ValueContext.CachePolicy))
					.Select(state => state.ValueContext?.Value as T)
					.Trim();
			}
		}
	}
}
