/*
 * Treats a XAML Panel as a stack of views in which the last child is on top. Adding a view appends
 * it, or moves it to the end if it is already there; removing a view takes it out of the panel.
 * Each change that alters the children publishes an array snapshot of them through a subject. Each
 * view's state stream maps those snapshots to Hidden, Visible or Covered. The panel itself is
 * resolved lazily, on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public class PanelViewPresenterAdapter : IViewPresenter
    {
        public static implicit operator PanelViewPresenterAdapter(Panel panel)
        {
            return new PanelViewPresenterAdapter(panel);
        }

        private readonly IScheduler _dispatcher;
        private readonly Subject<FrameworkElement[]> _childrenChanged = new Subject<FrameworkElement[]>();
        /// <summary>
        /// Lazy defers calling panelProvider until the first Add, Remove or state subscription.
        /// </summary>
        private readonly Lazy<Panel> _panel;

        public string Name { get; set; }

        public PanelViewPresenterAdapter(string name, Func<Panel> panelProvider, IScheduler dispatcher)
        {
            Name = name;
            _dispatcher = dispatcher;
            _panel = new Lazy<Panel>(panelProvider);
        }

        public PanelViewPresenterAdapter(
            Panel panel,
            string name = null,
            IScheduler dispatcher = null)
            : this(
                name ?? (panel.Name.HasValue() ? panel.Name : ViewPresenter.GetAnonymousName()),
                () => panel,
                dispatcher ?? panel.GetDispatcherScheduler())
        {
        }

        public async Task<IViewReference<TView>> Create<TView>(CancellationToken ct, IViewId id, FuncAsync<TView> viewProvider) where TView : FrameworkElement
        {
            return new ViewReference<TView>
                (
                    id: id,
                    viewProvider: viewProvider,
                    viewStateChanged: GetAndObserveState,
                    viewStateScheduler: _dispatcher,
                    add: Add,
                    activate: null,
                    deActivate: null,
                    remove: Remove
                );
        }

        private async Task Add<TView>(CancellationToken ct, TView view) where TView : FrameworkElement
        {
            var children = _panel.Value.Children;

            var oldIndex = children.IndexOf(view);
            // This is the current last index, used only when the view is already present: with
            // [A,B,C] and view A, Move(0,2) yields [B,C,A].
            var newIndex = children.Count - 1;

            if (oldIndex < 0)
            {
                children.Add(view);
                // The children are copied into an array so each subscriber sees a snapshot that
                // later panel edits do not change.
                _childrenChanged.OnNext(children.Cast<FrameworkElement>().ToArray());
            }
            else if (oldIndex == newIndex)
            {
                this.Log().Info("View is already on top.");
            }
            else
            {
                children.Move((uint)oldIndex, (uint)newIndex);
                _childrenChanged.OnNext(children.Cast<FrameworkElement>().ToArray());
            }
        }

        private async Task Remove<TView>(CancellationToken ct, TView view) where TView : FrameworkElement
        {
            // A snapshot is published only when the view was actually present, so removing an
            // absent view notifies no one.
            if (_panel.Value.Children.Remove(view))
            {
                _childrenChanged.OnNext(_panel.Value.Children.Cast<FrameworkElement>().ToArray());
            }
        }

        private IObservable<ViewState> GetAndObserveState<TView>(TView view) where TView : FrameworkElement
        {
            return _childrenChanged
                .StartWith(() => _panel.Value.Children.Cast<FrameworkElement>().ToArray(), _dispatcher)
                .Select(children => GetState(children, view));
        }

        private ViewState GetState(FrameworkElement[] children, FrameworkElement view)
        {
            var i = children.IndexOf(view);

            if (i < 0)
                return ViewState.Hidden;

            if (i == children.Length - 1)
                return ViewState.Visible;

            return ViewState.Covered;
        }
    }
}
