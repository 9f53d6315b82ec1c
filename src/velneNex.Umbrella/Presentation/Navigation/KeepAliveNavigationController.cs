/*
 * Keeps live page elements in an in-memory stack (_navigationStack) that runs alongside a
 * KeepAliveNavigationHistory, and maps each TPage key to the type name given to Register.
 * NavigateToAsync first resolves the parameter values and the entity, and can pass the request
 * through a mapper. NavigateToInternal then either unwinds the history back to a matching earlier
 * entry or pushes a new page, created by reflection from the views assembly, to the
 * INavigationPresenter. Navigation notifications go both to Rx subjects and to events.
 * OnNavigating stores a NavigationHelper that OnNavigated reads for the previous page and the
 * mode. When reuse is enabled, page instances are pooled per key and refilled on the idle
 * scheduler, and hardware back presses are routed to GoBackAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive.Windows.Threading;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Services.Input;
using CommonServiceLocator;
using velneNex.Umbrella.Services.Contract;

namespace velneNex.Umbrella.Presentation.Navigation
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Framework-level code")]
	public class KeepAliveNavigationController<TPage> : Injectable, INavigationController<TPage>, INavigationController, IDisposable
	{
		/// <summary>
		/// Tags each page control created here with its TPage key under "PageType", so
		/// RecyclePageInstance can later find which pool the control belongs to.
		/// </summary>
		private static readonly UnsafeWeakAttachedDictionary<FrameworkElement, string> _pageProperties = new();

		private static readonly ILog _log = LogManager.GetLogger(typeof(KeepAliveNavigationController<TPage>));

		/// <summary>
		/// Fed from OnNavigating and OnNavigated, and exposed through ObserveNavigating and
		/// ObserveNavigated.
		/// </summary>
		private readonly ISubject<NavigatingToEventArgs<TPage>> _navigatingSubject = new Subject<NavigatingToEventArgs<TPage>>();
		private readonly ISubject<NavigatedToEventArgs<TPage>> _navigatedSubject = new Subject<NavigatedToEventArgs<TPage>>();

		private static void SetPageType(FrameworkElement control, TPage value)
		{
			_pageProperties.SetValue(control, "PageType", value);
		}

		private static TPage GetPageType(FrameworkElement control)
		{
			// An element that was never tagged yields default(TPage).
			return _pageProperties.GetValue<TPage>(control, "PageType", () => default);
		}

		public void Clear()
		{
			// The TPage keys are collected before the history is cleared, since the entries are
			// gone afterwards; a page name with no registration maps to default(TPage) through
			// FirstOrDefault(...).Key.
			var unvistedItems = History.Items
				.Select(historyItem => _pages.FirstOrDefault(x => x.Value == historyItem.PageName).Key)
				.ToArray();

			_pagesInstances.Clear();
			_navigationStack.Clear();
			_history.Clear();

			// Each key is emitted so that pending AsPageLeftHistory observables can re-check the
			// history and complete.
			foreach (var unvistedItem in unvistedItems)
			{
				_pageClearedFromStack.OnNext(unvistedItem);	
			}
		}

		public INavigationPresenter NavigationPresenter
		{
			get { return _navigationPresenter; }
		}

		/// <summary>
		/// The events start with empty handlers, so they can be invoked without a null check;
		/// NavigatedTo has none, which is why OnNavigated checks it.
		/// </summary>
		public event EventHandler<EventArgs> Navigating = (a, b) => { };

		// apis for UI navigation related events
		public event EventHandler<EventArgs> Navigated = (a, b) => { };

		public event EventHandler<NavigatedToEventArgs<TPage>> NavigatedTo;

		public event EventHandler<EventArgs> NavigationFailed = (a, b) => { };

		public event EventHandler<EventArgs> FragmentNavigation = (a, b) => { };

		public event EventHandler<EventArgs> NavigationStopped = (a, b) => { };

		/// <summary>
		/// If idleDispatcher is omitted, pool refills run on the main scheduler. If
		/// pageCachingSelector is omitted, every key may be pooled. A null backButtonService makes
		/// MonitorBackButton throw ArgumentNullException, so the constructor throws too.
		/// </summary>
		public KeepAliveNavigationController(INavigationPresenter navigationPresenter, IBackButtonService backButtonService, IScheduler dispatcher, string viewsAssembly, Action exit = null, bool reusePageInstances = false, IScheduler idleDispatcher = null, INavigationControllerRequestMapper<TPage> mapper = null, Func<TPage,bool> pageCachingSelector=null)
		{
			_navigationPresenter = navigationPresenter;
			_viewsAssembly = viewsAssembly;
			_exit = exit;
			_reusePageInstances = reusePageInstances;
			_history = new KeepAliveNavigationHistory();
			
			Scheduler = dispatcher;
			_idleDispatcher = idleDispatcher ?? Scheduler;
			_requestMapper = mapper;
			_pageRecyclingSelector = pageCachingSelector ?? (_ => true);

			// Registered so that Dispose also disposes whichever navigation is still in flight.
			_navigationDisposable.DisposeWith(_subscriptions);

			MonitorBackButton(backButtonService).DisposeWith(_subscriptions);
		}

		/// <summary>
		/// A snapshot array, so later Register calls don't change an enumeration already returned.
		/// </summary>
		public IEnumerable<PageRegistration<TPage>> Registrations =>
			_pages
				.Select(p => new PageRegistration<TPage>(p.Key, p.Value))
				.ToArray();

		public NavigationRequest CurrentRequest
		{
			get{ return History.Current;}
		}

		public NavigationRequest PreviousRequest
		{
			get { return History.Previous; }
		}

		internal KeepAliveNavigationHistory History
		{
			get { return _history; }
		}

		/// <summary>
		/// Emits once, on Scheduler, at the first NavigatedTo event or clearing of this page's key
		/// after which no history item is == to the request. The check runs only when one of these
		/// triggers fires, so a request that is already gone completes at the next trigger, not at
		/// once.
		/// </summary>
		public IObservable<Unit> AsPageLeftHistory(NavigationRequest navigationRequest)
		{
			var page = _pages
				.FirstOrDefault(x => x.Value == navigationRequest.PageName).Key;

			return Observable
				.Merge(
					// Navigation event
					Observable.FromEventPattern<NavigatedToEventArgs<TPage>>(h => NavigatedTo += h, h => NavigatedTo -= h, Scheduler)
						.SelectUnit(),
					// Page is cleared from the stack
					_pageClearedFromStack.Where(x => EqualityComparer<TPage>.Default.Equals(x, page)).SelectUnit()
				)
				.Where(_ => History.Items.None(i => i == navigationRequest))
				.Take(1, Scheduler);
		}
		
		/// <summary>
		/// Same as the request-based overload but matches by page name; _pages[page] throws
		/// KeyNotFoundException for an unregistered key when a trigger fires.
		/// </summary>
		public IObservable<Unit> AsPageLeftHistory(TPage page)
		{
			return Observable
				.Merge(
					// Navigation event
					Observable.FromEventPattern<NavigatedToEventArgs<TPage>>(h => NavigatedTo += h, h => NavigatedTo -= h, Scheduler)
						.SelectUnit(),
					// Page is cleared from the stack
					_pageClearedFromStack.Where(x => EqualityComparer<TPage>.Default.Equals(x, page)).SelectUnit()
				)
				.Where(_ => History.Items.None(i => i.PageName == _pages[page]))
				.Take(1, Scheduler);
		}

		public IScheduler Scheduler { get; private set; }

		public void Register(TPage name, string pageUri)
		{
			// Dictionary.Add throws on a key that is already registered.
			_pages.Add(name, pageUri);
			if (_reusePageInstances && _pageRecyclingSelector(name))
			{
				// Pre-warms the pool. One instance is created on the idle dispatcher, then
				// RecyclePageInstance queues it; because the selector accepted the key, that takes
				// its non-forced branch, which clears DataContext and enqueues on a second idle
				// pass.
				_idleDispatcher.Schedule(() =>
					RecyclePageInstance(GetPageInstance(name, pageUri, false), forceRecycle: false)
					);
			}
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Legacy code")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void RemovePrevious()
		{
			// The stack and history change synchronously; the presenter removal is fire-and-forget
			// and its errors are only logged.
			var pageToRemove = RemovePreviousFromStack();
			if (pageToRemove != null)
			{
				_navigationPresenter
					.RemovePage(pageToRemove, () => _navigationStack.ToArray())
					.Subscribe(
						_ => { },
						e => this.Log().Error("Failed to remove previous", e));
			}
		}

		/// <summary>
		/// Emits true once the presenter has removed the oldest page, or false when the history had
		/// nothing to remove.
		/// </summary>
		public IAsyncValue<bool> RemoveFirstAsync()
		{
			return AsyncValue
				.DeferredStart<FrameworkElement>(() => RemoveFirstFromStack(), Scheduler)
				.SelectValue(pageToRemove =>
				{
					if (pageToRemove != null)
					{
						return _navigationPresenter
							.RemovePage(pageToRemove, () => _navigationStack.ToArray())
							.Select(_ => true);
					}

					return AsyncValue.Return(false, Scheduler);
				});
		}

		/// <summary>
		/// Relies on history and stack staying in step, so the first history item matches
		/// _navigationStack[0].
		/// </summary>
		private FrameworkElement RemoveFirstFromStack()
		{
			if (_history.TryRemoveFirst(out var historyItem))
			{
				var pageToRemove = _navigationStack[0];
				_navigationStack.RemoveAt(0);
				var page = GetTPageForPageName(historyItem.PageName);
				_pageClearedFromStack.OnNext(page);

				return pageToRemove;
			}
			
			return null;
		}

		public IAsyncValue<bool> RemovePreviousAsync()
		{
			return AsyncValue
				.DeferredStart<FrameworkElement>(() => RemovePreviousFromStack(), Scheduler)
				.SelectValue(pageToRemove =>
				{
					if (pageToRemove != null)
					{
						return _navigationPresenter
							.RemovePage(pageToRemove, () => _navigationStack.ToArray())
							.Select(_ => true);
					}

					return AsyncValue.Return(false, Scheduler);
				});
		}

		private FrameworkElement RemovePreviousFromStack()
		{
			if (_history.TryRemovePrevious(out var historyItem))
			{
				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("Removing {0} from navigation stack.", historyItem.AsUri().OriginalString);
				}

				// The current page is last, so the previous one is at Count - 2; for a stack [A,
				// B, C] this removes B, leaving [A, C].
				var pageToRemove = _navigationStack[_navigationStack.Count - 2];
				_navigationStack.RemoveAt(_navigationStack.Count - 2);
				var page = GetTPageForPageName(historyItem.PageName);
				_pageClearedFromStack.OnNext(page);

				return pageToRemove;
			}
			
			return null;
		}

		private TPage GetTPageForPageName(string pageName)
		{
			// First throws InvalidOperationException when no registration has this page name.
			return _pages.First(kv => kv.Value == pageName).Key;
		}

		public IAsyncValue<Unit> NavigateToAsync(TPage name, BackStrategy? backStrategy = default(BackStrategy?), IAsyncValue<object> entity = null, params KeyValuePair<string, IAsyncValue<string>>[] parameters)
		{
			var nav = AsyncValue.FromTask(async ct =>
			{
				// Every parameter value is awaited and the pairs are collected in the order Merge
				// emits them, which follows arrival rather than argument order; no parameters give
				// an empty array.
				var pms = (await parameters.Select(p => p.Value.Select(v => new KeyValuePair<string, string>(p.Key, v))).Merge().ToArray().ToTask(ct));

				string pageName;
				if (_pages.TryGetValue(name, out pageName))
				{
					var mobject = entity == null ? null : await entity.FirstAsync(ct);
					var navRequest = CreateNavigationRequest(name, mobject, pms);
					if (mobject != null)
					{
						navRequest.SetEntity(mobject);
					}

					// The mapper may point the request at another page, so the page key is looked
					// up again from the mapped request's PageName.
					if (_requestMapper != null)
						navRequest = await _requestMapper.MapRequestAsync(this, navRequest).ToTask(ct);
					var page = GetTPageForPageName(navRequest.PageName);
					await NavigateToInternal(ct, navRequest, page, backStrategy ?? BackStrategy.Standard);
				}
				else
				{
					throw new Exception(velneNex.Umbrella.Extensions.StringExtensions.InvariantCultureFormat("Navigation failed to {0}: no registered page.", name));
				}
			}, Schedulers.Default);

			// Assigning to the SerialDisposable disposes the subscription of the previous
			// navigation, so a newer navigation replaces one still running.
			return Observable.Create<Unit>(observer =>
			{
				var subscription = nav.Subscribe(observer);
				_navigationDisposable.Disposable = subscription;
				return subscription;
			}).AsAsyncValue();
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Legacy code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Framework-level code")]
		private async Task NavigateToInternal(CancellationToken ct, NavigationRequest navRequest, TPage name, BackStrategy backStrategy)
		{
			var pageName = _pages.GetValueOrDefault(name);

			// Position of the most recent matching history entry counted back from the end: 0 is
			// the current page, 1 the previous one, -1 no match or NoBack. For history [A, B, C,
			// D] and a request for B, the reversed list [D, C, B, A] gives 2.
			var unwrapIndex = backStrategy == BackStrategy.NoBack
				? -1
				: _history.Items
					.Select(req => GetCompareNameForStrategy(req, backStrategy))
					.Reverse()
					.IndexOf(GetCompareNameForStrategy(navRequest, backStrategy));

			if (unwrapIndex > 1)
			{
				await Scheduler.Run(async innerCt =>
				{
					// Removes unwrapIndex - 1 entries below the current page, then goes back. With
					// index 2, C is removed and the back step leaves D for B.
					while (unwrapIndex > 1)
					{
						// Skip -1 and 0 because we also want to wrap the current page
						RemovePrevious();
						unwrapIndex--;
					}


					await InnerGoBackAsync();
				}, ct);
			}
			else if (unwrapIndex == 1)
			{
				await InnerGoBackAsync();
			}
			else
			{
				var newHistoryRequest = _history.Items.LastOrDefault();
				// A new page is pushed unless the last history entry equals the request ignoring
				// its fragment and the strategy isn't NoBack; in that case only NavigationStopped
				// is raised.
				if (newHistoryRequest == null || backStrategy == BackStrategy.NoBack || navRequest.CompareWithoutFragment(newHistoryRequest) != 0)
				{
					var finalUri = pageName;
					// The final request is rebuilt from the registered page name, so only the
					// entity and parameters of the requested (possibly mapped) URI carry over.
					var finalRequest = NavigationRequest.FromUri(new Uri("page:///" + finalUri));
					finalRequest.SetEntity(navRequest.GetEntity());
					finalRequest.Parameters.AddRange(navRequest.Parameters);

					// Added as pending before OnNavigating, which hands the navigating args to the
					// history.
					_history.AddPendingRequest(finalRequest);

					await Scheduler.Run(async innerCt =>
					{
						try
						{
							var srcPage = GetPageType(name, finalUri);
							OnNavigating(this, new PrivateNavigatingCancelEventArgs(srcPage, NavigationMode.New));

							var pageObject = GetPageInstance(name, finalUri);
							// Added before StackPage so the stack snapshot the presenter receives
							// already holds the new page.
							_navigationStack.Add(pageObject);
							await _navigationPresenter.StackPage(pageObject, () => _navigationStack.ToArray()).ToTask(innerCt);

							var args = new PrivateNavigationEventArgs(pageObject, null, pageObject.GetType(), null, NavigationMode.New);
							OnNavigated(this, args);
							pageObject = null;
						}
						catch (Exception e)
						{
							// Logs the failure, raises NavigationFailed and rethrows, so the
							// returned async value fails.
							_log.Error("Error navigating", e);
							EventExtensions.Raise(NavigationFailed, this, EventArgs.Empty);
							throw;
						}
					}, ct);
				}
				else
				{
					EventExtensions.Raise(NavigationStopped, this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Builds the key that history entries are compared on. With Standard, page "Views.Detail"
		/// with id=5 gives "Views.Detailid5". NoParameters uses the page name alone. Any other
		/// strategy, NoBack included, throws, which is why callers skip NoBack before calling this.
		/// </summary>
		private string GetCompareNameForStrategy(NavigationRequest request, BackStrategy strategy)
		{
            switch (strategy)
            {
                case BackStrategy.Standard:
                    return request.PageName + string.Join(", ", request.Parameters.Select(p => p.Key + p.Value).ToArray());

                case BackStrategy.NoParameters:
                    return request.PageName;
            }
            throw new ArgumentOutOfRangeException("request");
		}
		
		public NavigationRequest CreateNavigationRequest(TPage name, params KeyValuePair<string, string>[] parameters)
		{
			return CreateNavigationRequest(name, null, parameters);
		}

		/// <summary>
		/// The registered string is parsed as a relative or absolute URI; an unregistered key
		/// throws a plain Exception.
		/// </summary>
		public NavigationRequest CreateNavigationRequest(TPage name, object entity, params KeyValuePair<string, string>[] parameters)
		{
			string pageUri;

			if(_pages.TryGetValue(name, out pageUri))
			{
				var request = NavigationRequest.FromUri(new Uri(pageUri, UriKind.RelativeOrAbsolute));
				request.Parameters.AddRange(parameters);
				if (entity != null)
				{
					request.SetEntity(entity);
				}

				return request;
			}
			else
			{
				throw new Exception(velneNex.Umbrella.Extensions.StringExtensions.InvariantCultureFormat("Navigation fetch request failed to {0} (page not registered)", name));
			}
		}

		public IObservable<NavigatingToEventArgs<TPage>> ObserveNavigating
		{
			get { return _navigatingSubject; }
		}

		public IObservable<NavigatedToEventArgs<TPage>> ObserveNavigated
		{
			get { return _navigatedSubject; }
		}

		/// <summary>
		/// Schedules the back navigation on Scheduler without waiting for it to finish.
		/// </summary>
		public void GoBack()
		{
			Scheduler.Schedule(InnerGoBackAsync);
		}

		// Required by API
		public IAsyncValue<Unit> GoBackAsync()
		{
			return AsyncValue.FromTask(InnerGoBackAsync, Scheduler);
		}

		/// <summary>
		/// Works on a snapshot of the stack. With fewer than two pages it calls the exit action or,
		/// if there is none, throws InvalidOperationException.
		/// </summary>
		private async Task InnerGoBackAsync()
		{
			var navigationStack = _navigationStack.ToList();

			if (navigationStack.Count - 2 < 0)
			{
				if(_exit != null)
				{
					_exit();
					return;
				}
				else
				{
					throw new InvalidOperationException("Cannot navigate back : navigation stack is empty, and no exit action was defined");
				}
			}

			await Scheduler.Run(async () =>
			{
				// srcPageType is the page being returned to and dstPage is the page being left;
				// OnNavigating treats SourcePageType as the target.
				var srcPageType = navigationStack[navigationStack.Count - 2].GetType();
				var dstPage = navigationStack[navigationStack.Count - 1];

				// The history learns of a back step only here, through Frame_Navigating with
				// NavigationMode.Back.
				OnNavigating(this, new PrivateNavigatingCancelEventArgs(srcPageType, NavigationMode.Back));

				var current = navigationStack.Last();
				// A failed removal means the live stack changed after the snapshot, for example
				// through another navigation.
				if (!_navigationStack.Remove(current))
				{
					throw new InvalidOperationException("Unable to remove page from stack.  Concurrent navigation?");
				}
				var newNavigationStack = _navigationStack.ToArray();

				await _navigationPresenter.RemovePage(current, () => newNavigationStack).ToTask(CancellationToken.None);

				var back = newNavigationStack.LastOrDefault();
				OnNavigated(this, new PrivateNavigationEventArgs(back, null, srcPageType, null, NavigationMode.Back));
				
				// The page being left goes back to the pool when reuse is enabled.
				RecyclePageInstance(dstPage, false);
			});
		}

		/// <summary>
		/// Source and target pages are resolved from type full names, so lookups work only when
		/// registered URIs start with the type's full name. The cancel delegates read and write
		/// e.Cancel directly.
		/// </summary>
		private void OnNavigating(object s, PrivateNavigatingCancelEventArgs e)
		{
			_history.Frame_Navigating(e);

			var sourceUri = _navigationStack.LastOrDefault() == null ? null : new Uri("page://" + _navigationStack.Last().GetType().FullName);
			var sourcePage = FindPageByUri(sourceUri);

			var targetUri = new Uri("page://" + e.SourcePageType.FullName);
			var targetPage = FindPageByUri(targetUri);

			var evt = new NavigatingToEventArgs<TPage>(e.NavigationMode, sourcePage, targetPage, () => e.Cancel, value => e.Cancel = value);

			_navigatingSubject.OnNext(evt);
			Navigating(s, new Umbrella.Events.EventArgs<PrivateNavigatingCancelEventArgs>{ Value = e});

			// Saved for OnNavigated, which takes the previous page and the mode from it.
			_navigationHelper = new NavigationHelper
			{
				CurrentUri = sourceUri,
				TargetUri = targetUri,
				NavigationMode = e.NavigationMode,
			};
		}

		private void OnNavigated(object s, PrivateNavigationEventArgs navigationEventArgs)
		{
			var currentPage = FindPageByUri(new Uri("page://" + navigationEventArgs.SourcePageType.FullName));

			// With no helper or a null CurrentUri, the previous page is default(TPage).
			var previousPage = _navigationHelper.SelectOrDefault(h => h.CurrentUri.SelectOrDefault(u => FindPageByUri(u)));

			var args = new NavigatedToEventArgs<TPage>(
				navigationEventArgs,
				_navigationHelper.SelectOrDefault(h => h.NavigationMode),
				currentPage,
				previousPage,
				navigationEventArgs.Content);

			_navigatedSubject.OnNext(args);
			if (Navigated != null)
			{
				Navigated(this, new Umbrella.Events.EventArgs<PrivateNavigationEventArgs> { Value = navigationEventArgs });
			}

			if(NavigatedTo != null)
			{
				NavigatedTo(this, args);
			}
		}

		private TPage FindPageByUri(Uri uri)
		{
			var mappedUri = uri.SelectOrDefault(u => u.OriginalString, "");

			return _pages
				.Where(p => mappedUri.StartsWith("page://" + p.Value, StringComparison.Ordinal))
				.Select(p => p.Key)
				.SingleOrDefault();
		}

		private FrameworkElement GetPageInstance(TPage name, string typeName, bool forceNewInstance = false)
		{
			// The queue capacity of 3 is only an initial size, not a limit.
			var pages = _pagesInstances.FindOrCreate(name, () => new Queue<FrameworkElement>(3));
			
			FrameworkElement control = null;
			if (forceNewInstance || pages.Count == 0)
			{
				var pageType = GetPageType(name, typeName);

				// The page's constructor receives ServiceLocator when a constructor has exactly
				// one IServiceLocator parameter; otherwise the parameterless constructor is used.
				if (pageType.GetTypeInfo().GetConstructors().Any(c => c.GetParameters().Count(p => p.ParameterType == typeof (IServiceLocator)) == 1))
				{
					
					control = (FrameworkElement) Activator.CreateInstance(pageType, ServiceLocator);
				}
				else
				{
					control = (FrameworkElement) Activator.CreateInstance(pageType);
				}
				
				SetPageType(control, name);
			}
			else
			{
				// A pooled instance keeps the tag it was given when it was created.
				control = pages.Dequeue();
			}

			return control;
		}

		private Type GetPageType(TPage name, string typeName)
		{
			// Resolves the type by its assembly-qualified name "typeName, viewsAssembly"; if it
			// can't be found, InvalidOperationException is thrown.
			var srcType = Type.GetType(typeName + ", " + _viewsAssembly);

			if (srcType == null)
			{
				throw new InvalidOperationException("Failed to navigate to [{0}], the type [{1}, {2}] could not be found".InvariantCultureFormat(name, typeName, _viewsAssembly));
			}

			return srcType;
		}

		// This method must be called in UI Thread
		private void RecyclePageInstance(FrameworkElement control, bool forceRecycle)
		{
			// Does nothing unless reuse was enabled in the constructor.
			if (!_reusePageInstances)
			{
				return;
			}

			var name = GetPageType(control);

			// If recycling is forced or the selector rejects the key, the used control is dropped
			// and a fresh instance is queued in its place. Otherwise the same control is queued
			// after its DataContext is cleared. Both run on the idle dispatcher.
			if (forceRecycle || !_pageRecyclingSelector(name))
			{
				_idleDispatcher.Schedule(() =>
				{
					control = GetPageInstance(name, control.GetType().FullName, true);
					_pagesInstances.FindOrCreate(name, () => new Queue<FrameworkElement>(3)).Enqueue(control);
				});
			}
			else
			{
				_idleDispatcher.Schedule(() =>
				{
					control.DataContext = null;
					_pagesInstances.FindOrCreate(name, () => new Queue<FrameworkElement>(3)).Enqueue(control);	
				});
			}
		}
		
		public string Id
		{
			// A fixed key that identifies the history state returned by SaveState.
			get { return "NavigationHistory"; }
		}

		public object SaveState()
		{
			return History.SaveState();
		}

		public void LoadState(object state)
		{
			// A null state is ignored, leaving the current history in place.
			if (state != null)
			{
				History.LoadState(state);
			}
		}

		public IAsyncValue<Unit> NavigateToAsync(Uri uri, BackStrategy? strategy = default(BackStrategy?), IAsyncValue<object> entity = null, params KeyValuePair<string, IAsyncValue<string>>[] parameters)
		{
			return AsyncValue
				.DeferredStart(() => new { Page = FindPageByUri(new Uri("page://" + uri.OriginalString.TrimStart('/'))), Uri = uri }, Scheduler)
				.SelectValue(x => 
				{
					// Query parameters from the URI are wrapped as async values that are already
					// available.
					var parameters2 = x.Uri.GetParameters().Select(p => new KeyValuePair<string, IAsyncValue<string>>(p.Key, AsyncValue.Return(p.Value, Schedulers.Default))).ToArray();

					return NavigateToAsync(x.Page, strategy ?? BackStrategy.Standard, entity, parameters2);
				});
		}

		INavigationHistory INavigationController.History
		{
			get { return History; }
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Legacy code")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NavigateTo(Uri uri)
		{
			// Fire-and-forget; errors are only logged.
			this.NavigateToAsync(uri).Subscribe(Actions<Unit>.Null, e => this.Log().Error(e));
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Legacy code")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NavigateTo(Uri uri, object entity, params KeyValuePair<string, string>[] parameters)
		{
			this.NavigateToAsync(uri, null, entity, parameters).Subscribe(Actions<Unit>.Null, e => this.Log().Error(e));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NavigateTo(TPage name, object entity, params KeyValuePair<string, string>[] parameters)
		{
			NavigateTo(name, BackStrategy.Standard, entity, parameters);
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Legacy code")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NavigateTo(TPage name, BackStrategy backStrategy, object entity, params KeyValuePair<string, string>[] parameters)
		{
			this.NavigateToAsync(name, backStrategy, entity, parameters).Subscribe(Actions<Unit>.Null, e => this.Log().Error(e));
		}
		
		private IDisposable MonitorBackButton(IBackButtonService hardwareButtonsService)
		{
			// Back presses are handled only when an exit action exists or more than one page is
			// stacked, and Cancel() is called on each handled press before GoBackAsync starts;
			// without a back button, an empty disposable is returned.
			if (hardwareButtonsService == null)
			{
				throw new ArgumentNullException("hardwareButtonsService");
			}

			//NOTE: No back button, return with no error. WP applications has the back button.
			if (!hardwareButtonsService.IsBackButtonAvailable)
			{
				return Disposable.Empty;
			}

			return hardwareButtonsService
				.ObserveBackPressedConfirmed()
				.Where(_ => (_exit != null) || (_navigationStack.Count > 1)) // use _navigationStack instead of History.Items because History.Items excludes hidden pages
				.Do(cancellable => cancellable.Cancel())
				.SelectManyDisposePrevious(_ => GoBackAsync())
				.Subscribe(_ => { },
					error => this.Log().Error("MonitorBackButton", error));
		}

		/// <summary>
		/// Maps each page key to the type name or URI string given to Register.
		/// </summary>
		private readonly Dictionary<TPage, string> _pages = new Dictionary<TPage, string>();
		private readonly KeepAliveNavigationHistory _history;
		/// <summary>
		/// Null until the first OnNavigating call.
		/// </summary>
		private NavigationHelper _navigationHelper;
		/// <summary>
		/// Live page elements, oldest first; the last element is the current page.
		/// </summary>
		private readonly List<FrameworkElement> _navigationStack = new List<FrameworkElement>();
		private readonly INavigationPresenter _navigationPresenter;
		private readonly string _viewsAssembly;
		private readonly Action _exit;
		private readonly Dictionary<TPage, Queue<FrameworkElement>> _pagesInstances = new Dictionary<TPage, Queue<FrameworkElement>>();
		private readonly bool _reusePageInstances;
		private readonly IScheduler _idleDispatcher;
		private readonly INavigationControllerRequestMapper<TPage> _requestMapper;
		private readonly Func<TPage, bool> _pageRecyclingSelector;
		/// <summary>
		/// Holds the in-flight navigation disposable and the back-button subscription.
		/// </summary>
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable(2);
		private readonly SerialDisposable _navigationDisposable = new SerialDisposable();
		/// <summary>
		/// Emits a page key whenever that page is cleared or removed from the stack, feeding
		/// AsPageLeftHistory.
		/// </summary>
		private readonly ISubject<TPage> _pageClearedFromStack = new Subject<TPage>();

		internal class NavigationHelper
		{
			public Uri TargetUri { get; set; }

			public Uri CurrentUri { get; set; }

			public NavigationMode NavigationMode { get; set; }
		}

		#region IDisposable

		public void Dispose()
		{
			// must suppress finalize to prevent the destructor from being called
			GC.SuppressFinalize(this);
			// Only managed subscriptions are released: the back-button subscription and any
			// navigation still in flight.
			Dispose(true);
		}

		protected virtual void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				_subscriptions.Dispose();
			}

		}
		#endregion
	}
}
