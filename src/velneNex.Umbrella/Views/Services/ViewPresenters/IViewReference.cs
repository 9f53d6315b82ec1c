using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    /// <summary>
    /// Handle to a presented view, covariant in the view type.
    /// </summary>
    public interface IViewReference<out TView>
        where TView : FrameworkElement
    {
        IViewId Id { get; }

        /// <summary>
        /// Gets and observes the state of the page. The returned observable will notify OnCompleted if the state is set to detroyed.
        /// </summary>
        /// <returns>An observable detailling the view's state.</returns>
        IObservable<ViewState> GetAndObserveState();

        /// <summary>
        /// Puts the view in focus.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="onBringingIntoView">An optional view to perform an action before focusing occurs.</param>
        /// <returns>A task indicating when the call has completed.</returns>
        Task BringIntoView(CancellationToken ct, FuncAsync<TView, ActionAsync> onBringingIntoView = null);

        /// <summary>
        /// Destroys the view reference, marking the page for destruction. Attached observers to this reference will observe the destroyed state.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="onRemoving">An optional action to perform before removing the view.</param>
        /// <param name="usePageTransitions">Whether or not to use page transitions.</param>
        /// <returns>A task indicating when the call has completed.</returns>
        Task Destroy(CancellationToken ct, FuncAsync<TView, ActionAsync> onRemoving = null, bool usePageTransitions = true);
    }
}
