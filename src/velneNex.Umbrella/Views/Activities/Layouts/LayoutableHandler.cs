/*
 * Runs the view of one layoutable inside a region. BringIntoView creates the view once through the
 * region's presenter, which calls back into CreateView. CreateView combines five sources into one
 * stream of LayoutedState values: region state, the region's view states, this view's state, the
 * layoutable's state and a destroying flag. That stream drives the view's own state and is
 * registered with the region as Layouted values. When this view reaches Destroyed, the handler
 * marks itself destroyed and removes itself from the region. Dispose releases the registration,
 * the flag subject and the view.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouts
{
    internal class LayoutableHandler : IDisposable
    {
        private readonly RegionHandler _region;
        /// <summary>
        /// Holds the handle for the layoutable's current non-Default state; assigning a new handle
        /// disposes the one held before.
        /// </summary>
        private readonly SerialDisposable _obfuscation = new SerialDisposable();
        private readonly SingleAssignmentDisposable _layoutedObservableRegistration = new SingleAssignmentDisposable();
        /// <summary>
        /// Starts at false and replays its latest value, so CombineLatest has a flag right away;
        /// Destroy pushes true.
        /// </summary>
        private readonly ReplayOneSubject<bool> _destroying = new ReplayOneSubject<bool>(Scheduler.Immediate, false);

        private IViewReference<FrameworkElement> _viewReference;
        private ILayoutableView _view;
        /// <summary>
        /// Set only in ToLayoutedState once this view's own state is Destroyed; after that Destroy
        /// does nothing.
        /// </summary>
        private bool _isDestroyed;

        public ILayoutable Layoutable { get; }

        public LayoutableHandler(RegionHandler region, ILayoutable layoutable)
        {
            _region = region;
            Layoutable = layoutable;
        }

        public bool IsRealized => _view != null;

        public async Task BringIntoView(CancellationToken ct)
        {
            // The view reference is created on the first call only; later calls reuse it and just
            // bring it into view.
            if (_viewReference == null)
            {
                this._viewReference = await _region.Region.Presenter.Create(ct, Layoutable.ViewId, CreateView);
            }
            await _viewReference.BringIntoView(ct);
        }

        public async Task Destroy(CancellationToken ct, bool usePageTransitions = true)
        {
            if (!_isDestroyed)
            {
                if (_viewReference != null)
                {
                    // Pushed before awaiting the view's destroy, so a presented state gains
                    // Destroying while the destroy runs.
                    _destroying.OnNext(true);
                    await _viewReference.Destroy(ct, usePageTransitions: usePageTransitions);
                    // When no view was ever created, nothing here runs and the handler stays
                    // undestroyed.
                    _layoutedObservableRegistration.Dispose();
                }
            }
        }

        private async Task<FrameworkElement> CreateView(CancellationToken ct)
        {
            this._view = await Layoutable.CreateView(ct, _region.Infos);

            var states = BuildStateObservable();
            var layoutedObservable = states.Select(ToLayouted);

            // The view gets only non-null states; TakeWhile ends its stream at the first null,
            // which is the Destroyed case.
            _view.SetState(states
                .TakeWhile(state => state != null)
                .Select(state => state.Value));

            // SingleAssignmentDisposable throws if assigned twice, so CreateView must run at most
            // once per handler.
            _layoutedObservableRegistration.Disposable =
                _region.RegisterLayoutedObservable(layoutedObservable);

            return _view.Content;
        }

        private IObservable<LayoutedState?> BuildStateObservable()
        {
            // CombineLatest emits nothing until all five sources have produced a value. This
            // view's state is skipped while Hidden, so no output appears until the view first
            // leaves Hidden.
            return _region.Region.GetAndObserveState()
                .CombineLatest(
                    _region.GetAndObserveViewState(),
                    _viewReference.GetAndObserveState()
                                  .SkipWhile(state => state == ViewState.Hidden),
                    Layoutable.GetAndObserveState()
                              .DistinctUntilChanged()
                              .Do(Obfuscate),
                    _destroying,
                    ToLayoutedState)
                .DistinctUntilChanged()
                .ReplayOneRefCount(Scheduler.Immediate);
        }

        private LayoutedState? ToLayoutedState(RegionState regionState, System.Collections.Generic.ICollection<ViewState> regionViewStates, ViewState viewStateOfTheLayoutableView, LayoutableState layoutableState, bool destroying)
        {
            var layoutedState = default(LayoutedState);

            // The smallest ViewState value across the region's views and this view wins, so the
            // enum's order sets precedence.
            var globalViewState =
                regionViewStates
                    .Concat(viewStateOfTheLayoutableView)
                    .Min();

            if (globalViewState == ViewState.Destroyed)
            {
                // If another view is Destroyed, null is emitted but this handler stays in the
                // region.
                if (viewStateOfTheLayoutableView == ViewState.Destroyed)
                {
                    _isDestroyed = true;
                    _region.Remove(this);
                }
                return null;
            }

            // For example, a shown region with destroying true yields Presented and Destroying;
            // Focused is added if this handler is on top.
            if (globalViewState != ViewState.Hidden && regionState != RegionState.Hidden)
            {
                layoutedState |= LayoutedState.Presented;

                if (destroying || globalViewState == ViewState.Covered)
                {
                    layoutedState |= LayoutedState.Destroying;
                }
            }

            if (regionState == RegionState.Visible && _region.IsTop(this))
            {
                layoutedState |= LayoutedState.Focused;
            }

            if (!layoutableState.HasFlag(LayoutableState.Default))
            {
                layoutedState |= LayoutedState.Obfuscated;
            }

            return layoutedState;
        }

        private void Obfuscate(LayoutableState state)
        {
            // View references that do not implement the interface ignore the state change; a
            // Default state clears the held handle.
            var obfuscableView = _viewReference as IObfuscableViewReference<FrameworkElement>;
            if (obfuscableView != null)
            {
                _obfuscation.Disposable =
                    state.HasFlag(LayoutableState.Default)
                        ? null
                        : obfuscableView.Obfuscate();
            }
        }

        public void Dispose()
        {
            _layoutedObservableRegistration.Dispose();
            _destroying.Dispose();
            _view?.Dispose();
        }

        /// <summary>
        /// A null state becomes a null Layouted for the region; _view must already exist, which
        /// CreateView ensures before registering.
        /// </summary>
        Layouted ToLayouted(LayoutedState? state) 
            => state == null 
                ? null 
                : new Layouted(Layoutable, _view.Content, state.Value, _region.Name);
    }
}
