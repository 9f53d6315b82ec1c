using System;
using System.Collections.Generic;
using System.ComponentModel;
using SysReactive = System.Reactive;

namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// Controller of the page navigation
	/// </summary>
	public interface INavigationController
	{
		/// <summary>
		/// Navigates to a page
		/// </summary>
		IAsyncValue<SysReactive.Unit> NavigateToAsync(Uri uri, BackStrategy? backStrategy = null, IAsyncValue<object> entity = null, params KeyValuePair<string, IAsyncValue<string>>[] parameters);

		/// <summary>
		/// Navigates back
		/// </summary>
		IAsyncValue<SysReactive.Unit> GoBackAsync();

		/// <summary>
		/// Removes the previous page
		/// </summary>
		IAsyncValue<bool> RemovePreviousAsync();

		/// <summary>
		/// The current request
		/// </summary>
		NavigationRequest CurrentRequest { get; }

		/// <summary>
		/// The previous request
		/// </summary>
		NavigationRequest PreviousRequest { get; }

		/// <summary>
		/// Observes when the request leaves the history
		/// </summary>
		IObservable<SysReactive.Unit> AsPageLeftHistory(NavigationRequest navigationRequest);

		/// <summary>
		/// Kept for existing subscribers; the attribute names the observable that replaces it, and
		/// any use raises a compiler warning.
		/// </summary>
		[Obsolete("Use ObserveNavigating")]
		event EventHandler<EventArgs> Navigating;

		/// <summary>
		/// Same as Navigating: obsolete in favor of ObserveNavigated, which is declared on the
		/// typed controller.
		/// </summary>
		[Obsolete("Use ObserveNavigated")]
		event EventHandler<EventArgs> Navigated;

		/// <summary>
		/// These three events pass plain EventArgs, so handlers get no details about the navigation
		/// from the arguments.
		/// </summary>
		event EventHandler<EventArgs> NavigationFailed;

		event EventHandler<EventArgs> FragmentNavigation;

		event EventHandler<EventArgs> NavigationStopped;

		/// <summary>
		/// The navigation history
		/// </summary>
		INavigationHistory History { get; }

		/// <summary>
		/// The four Legacy members are hidden from IntelliSense and return void, so unlike the
		/// async versions callers cannot await completion or observe a failure.
		/// </summary>
		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void NavigateTo(Uri uri);

		/// <summary>
		/// Takes the entity and parameter values directly, whereas NavigateToAsync takes them
		/// wrapped in IAsyncValue.
		/// </summary>
		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void NavigateTo(Uri uri, object entity, params KeyValuePair<string, string>[] parameters);

		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void GoBack();

		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void RemovePrevious();
	}

	/// <summary>
	/// Maps a navigation request to another one
	/// </summary>
	public interface INavigationControllerRequestMapper<TPage>
	{
		/// <summary>
		/// Maps the original request
		/// </summary>
		IAsyncValue<NavigationRequest> MapRequestAsync(INavigationController<TPage> controller, NavigationRequest originalRequest);
	}

	/// <summary>
	/// Controller of the navigation using named pages
	/// </summary>
	public interface INavigationController<TPage> : INavigationController
	{
		/// <summary>
		/// Registers a page
		/// </summary>
		void Register(TPage name, string pageUri);

		/// <summary>
		/// The registered pages
		/// </summary>
		IEnumerable<PageRegistration<TPage>> Registrations { get; }

		/// <summary>
		/// Navigates to a page
		/// </summary>
		IAsyncValue<SysReactive.Unit> NavigateToAsync(TPage name, BackStrategy? backStrategy = null, IAsyncValue<object> entity = null, params KeyValuePair<string, IAsyncValue<string>>[] parameters);

		/// <summary>
		/// Observable sequence of the navigating events
		/// </summary>
		IObservable<NavigatingToEventArgs<TPage>> ObserveNavigating { get; }

		/// <summary>
		/// Observable sequence of the navigated events
		/// </summary>
		IObservable<NavigatedToEventArgs<TPage>> ObserveNavigated { get; }

		/// <summary>
		/// Observes when the page leaves the history
		/// </summary>
		IObservable<SysReactive.Unit> AsPageLeftHistory(TPage page);

		/// <summary>
		/// Creates a navigation request
		/// </summary>
		NavigationRequest CreateNavigationRequest(TPage name, params KeyValuePair<string, string>[] parameters);

		/// <summary>
		/// Creates a navigation request
		/// </summary>
		NavigationRequest CreateNavigationRequest(TPage name, object entity, params KeyValuePair<string, string>[] parameters);

		/// <summary>
		/// Obsolete in favor of ObserveNavigated, which carries the same NavigatedToEventArgs type.
		/// </summary>
		[Obsolete("Use ObserveNavigated")]
		event EventHandler<NavigatedToEventArgs<TPage>> NavigatedTo;

		/// <summary>
		/// Legacy synchronous form that returns void, so callers cannot await or observe the
		/// navigation.
		/// </summary>
		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void NavigateTo(TPage name, object entity, params KeyValuePair<string, string>[] parameters);

		/// <summary>
		/// Here BackStrategy must be given, whereas in NavigateToAsync it is nullable with a
		/// default of null.
		/// </summary>
		[Legacy("NV0032")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void NavigateTo(TPage name, BackStrategy backStrategy, object entity, params KeyValuePair<string, string>[] parameters);
	}
}
