/*
 * Presents a media gallery that takes the "Items" array and the "SelectedItem" from activity
 * parameters. The "SelectedIndex" property starts at the position of the selected item, and
 * "IndexAndTotal" maps each index change to a one-based position paired with the item count.
 * OpenMediaViewer registers a back-button handler whose registration is disposed with the view
 * model's Subscriptions. When back is requested, the handler restores the previous activity and
 * then shows the same media items again.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Entities;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Pages.Media
{
    public class MediaViewerPageViewModel : ViewModelBase
    {
        public MediaViewerPageViewModel()
        {
            Build(b => b.Properties(p => p
                .Attach("Items", () => MediaItems)
                .Attach(SelectedIndex, GetSelectedIndex)
                .Attach("IndexAndTotal", GetAndObserveIndexAndTotal)));
        }

        private async Task OpenMediaViewer(CancellationToken ct)
        {
            var backButtonManager = this.Services().BackButtonManager;
            const BackButtonHandlerPriority priority = default(BackButtonHandlerPriority);
            IObservable<bool> isEnabled = Observable.Return(true, Schedulers.Default);
            var action = new ActionAsync(OnBackRequestedAsync);

            // The dispatcher is awaited first because the registration needs it to run the
            // handler.
            var dispatcher = await this.GetDispatcher(ct);
            IDisposable registration = backButtonManager.RegisterHandler(priority, isEnabled, action, dispatcher);
            registration.DisposeWith(Subscriptions);
        }

        private MediaItem[] MediaItems => this.GetParameter<MediaItem[]>("Items");
        private MediaItem SelectedItem => this.GetParameter<MediaItem>("SelectedItem");
        private IDynamicProperty<int> SelectedIndex => this.GetProperty<int>("SelectedIndex");

        /// <summary>
        /// This gives the initial value of SelectedIndex, the position of the selected item inside
        /// the Items parameter.
        /// </summary>
        private int GetSelectedIndex() => MediaItems.IndexOf(SelectedItem);

        /// <summary>
        /// This adds one to make the index one-based. For example, index 0 among 5 items becomes
        /// IndexWithCount(1, 5).
        /// </summary>
        private IObservable<IndexWithCount> GetAndObserveIndexAndTotal() => SelectedIndex.Value.Select(index => new IndexWithCount(index + 1, MediaItems.Length));

        private async Task OnBackRequestedAsync(CancellationToken ct)
        {
            // The previous activity is restored before ShowMedia runs, and both use the same
            // cancellation token.
            await this.Services().ActivitiesController.RestorePrevious(ct);
            await this.Activities().ShowMedia(ct, MediaItems);
        }
    }
}
