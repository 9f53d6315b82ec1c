/*
 * Lets child views load only while they are the active one. Initialize connects the host view's
 * Loaded and Unloaded events to a ViewLoadingManager. For a plain view, Loaded sets the "*" name
 * loadable. For an ISingleActiveViewMultiView, each active-view change enables the active child
 * and disables the others. On Unloaded the manager's state is saved and "*" is cleared; the next
 * Loaded in the multi-view branch restores that state. Callers read the per-name flags through
 * ObserveCanLoad and ObserveCanModifyControls, which need Initialize to have run first.
 */
using System;
using System.Reactive.Disposables;
using velneNex.Umbrella.Extensions;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
    public class ActiveOnlyLoadingOrchestrationStrategy : ILoadingOrchestrationStrategy, IDisposable
    {
        /// <summary>
        /// The initial capacity of 3 matches the most subscriptions Initialize adds (Loaded,
        /// active-view changes, Unloaded). Dispose releases them all together.
        /// </summary>
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable(3);
        private ISingleActiveViewMultiView _singleActiveViewMultiView;
        private readonly ViewLoadingManager _viewLoadingManager;
        /// <summary>
        /// Set on every Unloaded. It is read only by the multi-view Loaded handler, which restores
        /// it in place of enabling ViewName.NotSpecified.
        /// </summary>
        private object _savedState = null;

        /// <summary>
        /// Used only when enabling the active child.
        /// </summary>
        private static readonly TimeSpan DefaultLoadDelay = TimeSpan.FromMilliseconds(250);

        private bool _isInitialized;
        private bool _disposed;

        public ActiveOnlyLoadingOrchestrationStrategy()
        {
            _viewLoadingManager = new ViewLoadingManager();
        }

        public void Initialize(IView view)
        {
            view.Validation().NotNull("view");

            // Later calls do nothing, so the first view passed in stays bound. The flag is set
            // only after every subscription is made.
            if (!_isInitialized)
            {
                view
                    .Validation()
                    .NotNull("view");

                _viewLoadingManager
                    .Initialize(view);

                _singleActiveViewMultiView =
                    view as ISingleActiveViewMultiView;

                if (_singleActiveViewMultiView == null)
                {
                    view.Loaded
                        .Subscribe(_ =>
                        {
                            _viewLoadingManager.SetCanLoad("*", true);
                        }, ex =>
                        {
                            this.Log()
                                .Error(ex);
                        })
                        .DisposeWith(_subscriptions);
                }
                else
                {
                    view.Loaded
                        .Subscribe(_ =>
                        {
                            if (_savedState != null)
                            {
                                _viewLoadingManager.RestoreState(_savedState);
                            }
                            else
                            {
                                _viewLoadingManager.SetCanLoad(ViewName.NotSpecified, true);
                            }
                        }, ex =>
                        {
                            this.Log()
                                .Error(ex);
                        })
                        .DisposeWith(_subscriptions);

                    // Every active-view emission fetches the whole child list, and SelectMany
                    // flattens it into the stream. Each resulting array therefore re-evaluates all
                    // children, not just the new and old active view.
                    _singleActiveViewMultiView
                        .ObserveActiveView()
                        .SelectMany(activeView =>
                        {
                            return _singleActiveViewMultiView
                                .GetChildViews();
                        })
                        .Subscribe(views =>
                        {
                            RaiseCanLoad(views);
                        }, exc =>
                        {
                            this.Log()
                                .Error("Error processing raise can load", exc);
                        })
                        .DisposeWith(_subscriptions);
                }

                view.Unloaded
                    .Subscribe(_ =>
                    {
                        // The state is saved before disabling, so the snapshot holds the flags as
                        // they were while the view was loaded.
                        _savedState = _viewLoadingManager.SaveState();
                        _viewLoadingManager.SetCanLoad("*", false);
                    }, ex =>
                    {
                        this.Log()
                            .Error(ex);
                    })
                    .DisposeWith(_subscriptions);

                _isInitialized = true;
            }
        }

        /// <summary>
        /// For example, with children A active and B inactive, A becomes loadable after
        /// DefaultLoadDelay and B is disabled at once.
        /// </summary>
        private void RaiseCanLoad(ViewContext[] views)
        {
            foreach (var viewContext in views)
            {
                if (viewContext.IsActive)
                {
                    _viewLoadingManager.SetCanLoad(viewContext.ViewName, true, DefaultLoadDelay);
                }
                else
                {
                    _viewLoadingManager.SetCanLoad(viewContext.ViewName, false);
                }
            }
        }

        public IObservable<bool> ObserveCanLoad(string viewName)
        {
            return _viewLoadingManager
                .ObserveCanLoad(viewName);
        }

        /// <summary>
        /// Without a multi-view host this is the same as ObserveCanLoad. Otherwise it is true only
        /// while loading is allowed and the host is not animating. CombineLatest emits nothing
        /// until both sources have emitted once.
        /// </summary>
        public IObservable<bool> ObserveCanModifyControls(string viewName)
        {
            if (_singleActiveViewMultiView == null)
            {
                return ObserveCanLoad(viewName);
            }

            return _viewLoadingManager
                .ObserveCanLoad(viewName)
                .CombineLatest(_singleActiveViewMultiView.ObserveIsAnimating(), (canLoad, isAnimating) =>
                {
                    return canLoad && !isAnimating;
                });
        }

        public void Dispose()
        {
            // A second Dispose call is ignored. The finalizer path calls Dispose(false) directly,
            // which also disposes the manager and the subscriptions.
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

        ~ActiveOnlyLoadingOrchestrationStrategy()
        {
            Dispose(false);
        }
    }
}
