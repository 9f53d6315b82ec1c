using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using Windows.Foundation;
using Windows.UI.ViewManagement;

namespace ApplicationFramework.Services
{
    /// <summary>
    /// This class provides properties to track the visible area of the current window.
    /// </summary>
    public class VisibleAreaSource : INotifyPropertyChanged, IDisposable
    {
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

        private Rect _viewVisibleBounds = new Rect();
        private Rect _calculatedVisibleBounds = new Rect();
        private double _occludedHeight;

        /// <summary>
        /// Default initializer
        /// </summary>
        public VisibleAreaSource()
        {
            // Initializer is empty as the logic must be run on the Dispatcher thread so it is delayed by calling Init)_.
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets whether the on-screen keyboard is visible.
        /// 
        /// The OccludedHeight captures if there is any space being taken up by a software-based input shell (ie: On-screen Keyboard).
        /// 
        /// The on-screen keyboard doesn’t displace the window like it does on Windows Phone (if there is an accessible window portion behind it). 
        /// On a window that reaches to the bottom of the screen, the content is occluded by the on-screen keyboard and is the only time OccludedHeight will be non-zero. 
        /// 
        /// If an app window reaches the bottom of the screen, the size of the on-screen keyboard must be taken into account otherwise the app will have no way 
        /// to show the white paper textbox higher than the portion of the screen “hidden” by the on-screen keyboard.
        /// 
        /// This is an edge case for when we actually have controls to toggle the on-screen keyboard and make the text box bigger.
        /// </summary>
        public bool IsKeyboardVisible
        {
            // Any non-zero occluded height counts as a visible keyboard.
            get { return _occludedHeight != 0; }
        }

        /// <summary>
        /// Gets the visible bounds available to the app. This property obtains the full view visible bounds and subtracts the height of the virtual or occluded keyboard.
        /// </summary>
        /// <value>A rectangle that describes the visible region of the view.</value>
        public Rect VisibleBounds
        {
            get { return _calculatedVisibleBounds; }
        }

        /// <summary>
        /// Gets the visible height available for content.
        /// 
        /// If the IsKeyboardVisible property is true, the value is made smaller to account for the occlusion by the input shell.
        /// </summary>
        public double VisibleHeight
        {
            get { return VisibleBounds.Height; }
        }

        /// <summary>
        /// Gets the OccludedHeight.
        /// </summary>
        public double OccludedHeight
        {
            get { return _occludedHeight; }
        }

        /// <summary>
        /// Initializes the service on a given thread.
        /// </summary>
        /// <param name="dispatcherScheduler">The Dispatcher's thread.</param>
        public void Init(IScheduler dispatcherScheduler)
        {
            // Until this scheduled work runs, all properties report an empty Rect and zero. Adding
            // it to _subscriptions lets Dispose cancel it if it has not run yet.
            _subscriptions.Add(dispatcherScheduler.Schedule(() => InitializeAndSubscribeToEvents(dispatcherScheduler)));
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Stops both observers and any pending Init. Notifications already scheduled by
            // OnPropertyChanged are not held here.
            _subscriptions.Dispose();
        }

        /// <summary>
        /// Initializes the values of the service and subscribed to updates from ApplicationView and the InputPane.
        /// </summary>
        /// <param name="dispatcherScheduler">The Dispatcher's thread.</param>
        private void InitializeAndSubscribeToEvents(IScheduler dispatcherScheduler)
        {
            var applicationView = ApplicationView.GetForCurrentView();

            applicationView.ObserveVisibleBounds(dispatcherScheduler)
                .Subscribe(
                    bounds => UpdateVisibleBounds(dispatcherScheduler, bounds),
                    error => this.Log().Error("Observing visible bounds on ApplicationView.", error))
                .DisposeWith(_subscriptions);

            InputPane.GetForCurrentView()
                .ObserveOccludedHeight(dispatcherScheduler)
                .Subscribe(
                    occludedHeight => UpdateOccludedHeight(dispatcherScheduler, occludedHeight),
                    error => this.Log().Error("Observing occluded height on InputPane.", error))
                .DisposeWith(_subscriptions);

            // Reads the current bounds once after subscribing, so VisibleBounds is filled even if
            // no change notification arrives. The occluded height starts at zero until the
            // InputPane reports one.
            UpdateVisibleBounds(dispatcherScheduler, applicationView.VisibleBounds);
        }

        /// <summary>
        /// Updates the private visible bounds.
        /// </summary>
        /// <param name="dispatcherScheduler">The Dispatcher's thread.</param>
        /// <param name="bounds">The value to update with.</param>
        private void UpdateVisibleBounds(IScheduler dispatcherScheduler, Rect bounds)
        {
            _viewVisibleBounds = bounds;
            // Each update recomputes from the latest value of both inputs, so bounds and occlusion
            // can arrive in any order.
            _calculatedVisibleBounds = CalculateVisibleBounds(_viewVisibleBounds, _occludedHeight);

            OnPropertyChanged(dispatcherScheduler, "VisibleBounds");
            OnPropertyChanged(dispatcherScheduler, "VisibleHeight");
        }

        /// <summary>
        /// Updates the private occluded height.
        /// </summary>
        /// <param name="dispatcherScheduler">The Dispatcher's thread.</param>
        /// <param name="occludedHeight">The value to update with.</param>
        private void UpdateOccludedHeight(IScheduler dispatcherScheduler, double occludedHeight)
        {
            _occludedHeight = occludedHeight;
            // Uses the last known view bounds. Before any bounds arrive, this subtracts from an
            // empty Rect and the height stays 0.
            _calculatedVisibleBounds = CalculateVisibleBounds(_viewVisibleBounds, _occludedHeight);

            // IsKeyboardVisible depends only on the occluded height, so it is raised here and not
            // in UpdateVisibleBounds.
            OnPropertyChanged(dispatcherScheduler, "IsKeyboardVisible");
            OnPropertyChanged(dispatcherScheduler, "VisibleBounds");
            OnPropertyChanged(dispatcherScheduler, "VisibleHeight");
        }

        /// <summary>
        /// Calculates the visible bounds using the visible bounds from the ApplicationView and the occlusion height from the InputPane.
        /// </summary>
        /// <param name="viewVisibleBounds">The ApplicationView's visible bounds.</param>
        /// <param name="occludedHeight">The InputPane's occluded height.</param>
        /// <returns>The new visible bounds.</returns>
        private Rect CalculateVisibleBounds(Rect viewVisibleBounds, double occludedHeight)
        {
            // The height is clamped at zero so a keyboard taller than the view yields an empty
            // area rather than a negative height. For example, 640 - 300 gives 340, while 640 -
            // 700 gives 0. Left, Top and Width always come from the view unchanged.
            return new Rect(
                viewVisibleBounds.Left,
                viewVisibleBounds.Top,
                viewVisibleBounds.Width,
                Math.Max(0, viewVisibleBounds.Height - occludedHeight));
        }

        /// <summary>
        /// Executes a PropertyChanged event with the Dispatcher's thread on the given property name.
        /// </summary>
        /// <param name="dispatcherScheduler">The Dispatcher's thread.</param>
        /// <param name="propertyName">The name of the property to update.</param>
        private void OnPropertyChanged(IScheduler dispatcherScheduler, string propertyName)
        {
            // Handlers run later on the dispatcher. They read the property values current when
            // they run, not the values at the time of the call.
            dispatcherScheduler.Schedule(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
        }
    }
}
