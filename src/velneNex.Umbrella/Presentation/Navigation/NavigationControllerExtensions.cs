using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// Extensions for the INavigationController
	/// </summary>
	public static class NavigationControllerExtensions
	{
	    /// <summary>
	    /// Decides whether a parameter's text counts as present. The default Legacy rule accepts
	    /// any non-null string, so an empty value is still converted rather than replaced by the
	    /// default.
	    /// </summary>
	    private static Func<String, Boolean> _navigationParameterHasValueStrategy = NavigationParameterHasValueStrategies.Legacy;

        private static readonly KeyValuePair<string, IAsyncValue<string>>[]
	            _emptyParameters = new KeyValuePair<string, IAsyncValue<string>>[0];

        /// <summary>
        /// Sets the navigation strategy. By default, the Legacy strategy is set.
        /// </summary>
        /// <param name="strategy">The method to check whther there exists a meaningful value.</param>
        public static void SetNavigationParameterHasValueStrategy(Func<String, Boolean> strategy)
        {
            // A null strategy is rejected here, because every parameter lookup calls it without a
            // check. The setting is static and shared by all controllers.
            strategy.Validation().NotNull("strategy");
            _navigationParameterHasValueStrategy = strategy;
        }

	    /// <summary>
		/// Returns An observable that is tied to the <see cref="INavigationController.NavigatedTo" /> event, filtered on the provided
		/// <paramref name="page" />.
		/// </summary>
		/// <typeparam name="T">The view type</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="page">The page to filter on</param>
		/// <returns>An observable of the navigated to events of the page.</returns>
		/// <remarks>
		/// In some case, this observable might have no value: If we arrive on a page using back navigation, this observable might not be triggered.
		/// </remarks>
		public static IObservable<NavigatedToEventArgs<T>> AsNavigatedTo<T>(this INavigationController<T> controller, T page)
		{
			// NOTE: Force it to immediate scheduling.
			// A scheduling task was causing some trouble with navigation to the search page on the first call, so I'm forcing it here until we revise the implementation.
			return Observable.FromEventPattern<NavigatedToEventArgs<T>>(h => controller.NavigatedTo += h, h => controller.NavigatedTo -= h, Scheduler.Immediate) // NOTE: Force it to immediate scheduling.
				.Where(e => e.EventArgs.Page.Equals(page))
				.Select(e => e.EventArgs);
		}

		/// <summary>
		/// Navigate to a pageinstance with a dicitionnary of parameters
		/// </summary>
		/// <typeparam name="T">The view type</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="page">The page to navigate to</param>
		/// <param name="entity">Parameter allowing to transfer entities</param>
		/// <param name="parameters">Parameters to pass</param>
		[Legacy("NV0032")]
		public static void NavigateTo<T>(
			this INavigationController<T> controller,
			T page,
			Object entity,
			Dictionary<string,string> parameters)
		{
			// Goes through the overload that takes key/value pairs; a Dictionary gives no set
			// order for its entries.
			controller.NavigateTo(page, entity, parameters.ToArray());
		}

		/// <summary>
		/// Navigate to a pageinstance with a parameter key value pair
		/// </summary>
		/// <typeparam name="T">The view type</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="page">The page to navigate to</param>
		/// <param name="entity">Parameter allowing to transfer entities</param>
		/// <param name="parameter">Name of the parameter</param>
		/// <param name="value">Value of the parameter</param>
		[Legacy("NV0032")]
		public static void NavigateTo<T>(this INavigationController<T> controller, T page, Object entity, string parameter, string value)
		{
			// The single pair is handed on as a one-item parameter list.
			controller.NavigateTo(page, entity, new KeyValuePair<string, string>(parameter, value));
		}

		/// <summary>
		/// Returns a value for a parameter of the current navigation request.
		/// It creates a delegate to get the value from the parameter and TryParse it to the given type
		/// </summary>
		/// <param name="controller">The extended controller</param>
		/// <param name="parameter">The navigation request parameter name to get data from</param>
		/// <typeparam name="TPage">The type of the navigation page used by the extended controller</typeparam>
		/// <typeparam name="TOutput">The generic type returned. Can be nullable.</typeparam>
		/// <param name="defaultValueFactory">An optional default value delegate.</param>
		/// <returns></returns>
		public static TOutput GetCurrentRequestParameter<TPage, TOutput>(
			this INavigationController<TPage> controller,
			string parameter,
            Func<TOutput> defaultValueFactory = null)
		{
			// Reads from the current request. With no current request, the default applies.
			return GetRequestParameter(controller.CurrentRequest, parameter, defaultValueFactory);
		}

	    /// <summary>
		/// Returns a value for a parameter of the previous navigation request.
		/// It creates a delegate to get the value from the parameter and TryParse it to the given type
		/// </summary>
		/// <param name="controller">The extended controller</param>
		/// <param name="parameter">The navigation request parameter name to get data from</param>
		/// <typeparam name="TPage">The type of the navigation page used by the extended controller</typeparam>
		/// <typeparam name="TOutput">The generic type returned. Can be nullable.</typeparam>
        /// <param name="defaultValueFactory">An optional default value delegate.</param>
        /// <returns></returns>
        public static TOutput GetPreviousRequestParameter<TPage, TOutput>(
			this INavigationController<TPage> controller,
			string parameter,
            Func<TOutput> defaultValueFactory = null)
		{
			// Reads from the request under the current one. With no earlier page in history, the
			// default applies.
			return GetRequestParameter(controller.PreviousRequest, parameter, defaultValueFactory);
		}

		/// <summary>
		/// Returns a value for a parameter of the current navigation request.
		/// It creates a delegate to get the value from the parameter and TryParse it to the given type
		/// </summary>
		/// <param name="controller">The extended controller</param>
		/// <param name="parameter">The navigation request parameter name to get data from</param>
		/// <typeparam name="TOutput">The generic type returned. Can be nullable.</typeparam>
        /// <param name="defaultValueFactory">An optional default value delegate.</param>
        /// <returns></returns>
        public static TOutput GetCurrentRequestParameter<TOutput>(
			this INavigationController controller,
			string parameter,
            Func<TOutput> defaultValueFactory = null)
		{
			return GetRequestParameter(controller.CurrentRequest, parameter, defaultValueFactory);
		}

		/// <summary>
		/// Returns a value for a parameter of the previous navigation request.
		/// It creates a delegate to get the value from the parameter and TryParse it to the given type
		/// </summary>
		/// <param name="controller">The extended controller</param>
		/// <param name="parameter">The navigation request parameter name to get data from</param>
		/// <typeparam name="TOutput">The generic type returned. Can be nullable.</typeparam>
        /// <param name="defaultValueFactory">An optional default value deletage.</param>
        /// <returns></returns>
        public static TOutput GetPreviousRequestParameter<TOutput>(
			this INavigationController controller,
			string parameter,
            Func<TOutput> defaultValueFactory = null)
		{
			return GetRequestParameter(controller.PreviousRequest, parameter, defaultValueFactory);
		}

        private static TOutput GetRequestParameter<TOutput>(
            NavigationRequest navigationRequest,
            string parameter,
            Func<TOutput> defaultValueFactory)
		{
			String value;

			// The default is used if there is no request, no parameter table, no such key, or the
			// strategy rejects the value; any of these alone is enough.
			if (navigationRequest != null
				&& navigationRequest.Parameters != null
				&& navigationRequest.Parameters.TryGetValue(parameter, out value)
				&& _navigationParameterHasValueStrategy(value))
			{
				// Conversion failures are not caught here; whatever the converter does with text
				// it cannot parse is what the caller gets.
				return value.Conversion()
							.To<TOutput>();
			}

			// The factory runs only when a default is needed, and each time it is. With no
			// factory, a missing value gives default(TOutput), such as 0 or null.
			return defaultValueFactory == null
					   ? default(TOutput)
					   : defaultValueFactory();
		}

	    /// <summary>
		/// Navigate to the provided URI
		/// </summary>
		/// <typeparam name="TPage">Type of the page pointed by the navigation controller</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="uri">Uri to navigate to.</param>
		/// <param name="backStrategy">Strategy to use when facing a back navigation building the stack</param>
		/// <param name="entity">Parameter allowing to transfer entities</param>
		/// <param name="parameters">Parameters to pass</param>
		public static IAsyncValue<Unit> NavigateToAsync<TPage>(
			 this INavigationController<TPage> controller,
			 Uri uri,
			 BackStrategy? backStrategy = null,
			 object entity = null,
			 params KeyValuePair<string, string>[] parameters)
		{
		    // A null parameter array, which params allows when null is passed directly, becomes
		    // the shared empty array rather than a null reference.
		    var asyncParameters = parameters?.Select(p =>
		                                             new KeyValuePair<string, IAsyncValue<string>>(p.Key, AsyncValue.Return(p.Value, Schedulers.Default)))
		                                    .ToArray()
		                          ?? _emptyParameters;

            // The cast picks the non-generic controller's address overload instead of this
            // extension calling itself again.
            return ((INavigationController) controller)
				.NavigateToAsync(uri,
								 backStrategy,
								 AsyncValue.Return(entity, Schedulers.Default),
                                 asyncParameters);
		}

		/// <summary>
		/// Asynchronously navigate to a page.
		/// </summary>
		/// <typeparam name="TPage">Type of the view to which to navigate</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="page">The id of the page to which to navigate</param>
		/// <param name="strategy">Strategy to use when facing a back navigation building the stack</param>
		/// <param name="entity">Entity to pass to the page</param>
		/// <param name="parameters">The set of parameters to bind on the request</param>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException">Raise an exception when navigation throw an exception</exception>
		public static IAsyncValue<Unit> NavigateToAsync<TPage>(
			this INavigationController<TPage> controller,
			TPage page,
			BackStrategy? strategy = null,
			Object entity = null,
            params KeyValuePair<string, string>[] parameters)
        {
            // Plain strings and the entity are wrapped as values that are already available, so
            // all these overloads reach one call on the controller.
            var asyncParameters = parameters?.Select(p =>
                                                     new KeyValuePair<string, IAsyncValue<string>>(p.Key, AsyncValue.Return(p.Value, Schedulers.Default)))
                                            .ToArray()
                                  ?? _emptyParameters;

            return controller.NavigateToAsync(page,
											  strategy,
											  AsyncValue.Return(entity, Schedulers.Default),
                                              asyncParameters);
		}

        /// <summary>
		/// Asynchronously navigate to a page.
		/// </summary>
		/// <typeparam name="TPage">Type of the view to which to navigate</typeparam>
		/// <param name="controller">The navigation controller to use</param>
		/// <param name="page">The id of the page to which to navigate</param>
		/// <param name="strategy">Strategy to use when facing a back navigation building the stack</param>
		/// <param name="entity">Entity to pass to the page</param>
		/// <param name="parameters">The set of parameters to bind on the request</param>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException">Raise an exception when navigation throw an exception</exception>
		public static async Task NavigateToAsync<TPage>(
			this INavigationController<TPage> controller,
			TPage page,
			BackStrategy? strategy = null,
			Task<Object> entity = null,
			params KeyValuePair<string, Task<string>>[] parameters)
		{
		    // Each task is wrapped without waiting on it here, so the controller decides when
		    // parameter values are awaited. A lambda returning a completed or null task is passed
		    // through unchanged.
		    var asyncParameters = parameters?.Select(p =>
		                                             new KeyValuePair<string, IAsyncValue<string>>(p.Key,
		                                                                                           AsyncValue.FromAsync(() => p.Value, Schedulers.Default)))
		                                    .ToArray()
		                          ?? _emptyParameters;

            await controller.NavigateToAsync(page,
											 strategy,
											 AsyncValue.FromAsync(() => entity),
                                             asyncParameters);
		}
	}
}
