/*
 * Controls when a view and its child views may load by driving a ViewLoadingManager from the
 * view's Loaded and Unloaded events. Initialize sets up the subscriptions once. A plain view opens
 * every name when it loads. A view implementing ISingleActiveViewMultiView instead restores the
 * flags saved at its last unload, or opens the NotSpecified name, and also reacts to changes of
 * its active view. On unload the current flags are saved into _savedState and every name is
 * closed.
 */
using System;
using System.Reactive.Disposables;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration;
using System.Reactive.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Xaml;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public class SequentialLoadingOrchestrationStrategy : ILoadingOrchestrationStrategy, IDisposable
	{
		public static readonly TimeSpan DefaultPanoramaPlusOneLoadDelay = TimeSpan.FromMilliseconds(1000);
		public static readonly TimeSpan DefaultPanoramaPlusTwoLoadDelay = TimeSpan.FromMilliseconds(3000);
		public static readonly TimeSpan DefaultPivotPlusOneLoadDelay = TimeSpan.FromMilliseconds(1000);
		
		private bool _disposed = false;

		private readonly CompositeDisposable _subscriptions;
		private ISingleActiveViewMultiView _singleActiveViewMultiView;
		private readonly ViewLoadingManager _viewLoadingManager;
		
		/// <summary>
		/// Snapshot from SaveState taken at each unload. It stays null until the first unload, and
		/// that decides whether a multi view's next Loaded restores flags or opens NotSpecified.
		/// </summary>
		private object _savedState;
		/// <summary>
		/// Makes Initialize run only once, so later calls with any view are ignored and the
		/// strategy stays bound to the first view.
		/// </summary>
		private bool _isInitialized;

		public SequentialLoadingOrchestrationStrategy()
		{
			// The capacity matches the most subscriptions Initialize adds: three for a multi view
			// and two otherwise.
			_subscriptions = new CompositeDisposable(3);
			_viewLoadingManager = new ViewLoadingManager();
		}

		public void Initialize(IView view)
		{
			view.NotNull("view");

			if (!_isInitialized)
			{
				view.NotNull("view");

				// The manager is bound to the same view, so its deferred timers are cancelled when
				// this view unloads.
				_viewLoadingManager.Initialize(view);

				// This cast decides the branch. It also makes ObserveCanModifyControls skip the
				// animation check for plain views.
				_singleActiveViewMultiView = view as ISingleActiveViewMultiView;

				if (_singleActiveViewMultiView == null)
				{
					view.Loaded
						.Subscribe(_ =>
						{
							// Opening Any pushes true to every name already known and makes names
							// created later start open.
							_viewLoadingManager.SetCanLoad(ViewName.Any, true);
						},
							ex => this.Log().Error("Loaded", ex))
						.DisposeWith(_subscriptions);
				}
				else
				{
					view.Loaded
						.Subscribe(_ =>
						{
							// A multi view that was unloaded before gets back exactly the flags it
							// had, instead of reopening everything.
							if (_savedState != null)
							{
								_viewLoadingManager.RestoreState(_savedState);
							}
							else
							{
								// On first load only NotSpecified opens, and other names keep
								// their current flag until set individually.
								_viewLoadingManager.SetCanLoad(ViewName.NotSpecified, true);
							}
						},
							ex => this.Log().Error("Loaded (Multi)", ex))
						.DisposeWith(_subscriptions);

					// SelectMany flattens the child-view array obtained for each active-view
					// change into one stream.
					_singleActiveViewMultiView.ObserveActiveView()
						.SelectMany(activeView => _singleActiveViewMultiView.GetChildViews())
						.Subscribe(
							views =>
							{
								RaiseCanLoad(views);
							},
							exc => this.Log().Error("Error processing raise can load", exc))
						.DisposeWith(_subscriptions);

				}

				view.Unloaded
					.Subscribe(_ =>
					{
						// The snapshot must come before closing, otherwise every saved flag would
						// be false.
						_savedState = _viewLoadingManager.SaveState();
						_viewLoadingManager.SetCanLoad(ViewName.Any, false);
					},
						ex => this.Log().Error("Unloaded", ex))
					.DisposeWith(_subscriptions);

				_isInitialized = true;
			}
		}


		private void RaiseCanLoad(ViewContext[] views)
		{
			throw new NotImplementedException("Review this code for non Windows Phone platforms");                       
		}

		public IObservable<bool> ObserveCanLoad(string viewName)
		{
			return _viewLoadingManager.ObserveCanLoad(viewName)
				.DistinctUntilChanged();
		}

		public IObservable<bool> ObserveCanModifyControls(string viewName)
		{
			if (_singleActiveViewMultiView == null)
			{
				// Without animation state, a single true is emitted on the default scheduler, and
				// then the sequence completes.
				return Observable.Return(true, Schedulers.Default);
			}
			// Emits only after both sources have produced a value. For example, canLoad true while
			// animating yields false, and it turns true once animation stops.
			return Observable.CombineLatest(
				ObserveCanLoad(viewName),
				_singleActiveViewMultiView.ObserveIsAnimating(),
				(canLoad, isAnimating) => canLoad && !isAnimating);
		}

		public void Dispose()
		{
			// The guard makes repeated Dispose calls do nothing.
			if (!_disposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			_viewLoadingManager.Dispose();
			_subscriptions.Dispose();
			
			_disposed = true;
		}

		~SequentialLoadingOrchestrationStrategy()
		{
			Dispose(false);
		}
	}
}
