/*
 * Backs a picker page that searches YouTube videos as the user types and returns the one the user
 * picks. Changes to the search term and presses of Submit both feed one throttled refresh trigger,
 * which reloads the paged Items list. Each page fetch reads the current term and the page token
 * that the previous fetch stored in a shared replay subject, then stores the next token there.
 * Selecting a video completes the page's activity with it, while the play command passes the video
 * id to the Google business service.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using Solridex.Presentation.Extensions;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Pages.Pickers
{
    public class SearchYoutubePickerPageViewModel : ViewModelBase
    {
        public SearchYoutubePickerPageViewModel()
        {
            // Keeps only the latest page token, so the next page fetch continues where the last
            // one ended. It is seeded with "" so that it already holds a value before the first
            // fetch.
            var pageTokenSubject = new ReplayOneSubject<string>(Schedulers.Default)
                .DisposeWith(Subscriptions);
            pageTokenSubject.OnNext("");
            // Seeded with one value that later subscribers replay. ObserveSearchTerm skips that
            // replayed value, so only Submit presses cause a refresh.
            var refreshSearchSubject = new ReplayOneSubject<Unit>(Schedulers.Default)
                .DisposeWith(Subscriptions);
            refreshSearchSubject.OnNext();

            Build(b => b
                .Properties(p => p
                    .Attach(SearchTerm, () => "")
                    .AttachAvvmWithLinearPaging(
                        "Items",
                        (ct, pageNumber) => GetYoutubeVideos(ct, pageNumber, pageTokenSubject),
                        1,
                        10,
                        ib => ib
                            .ShowErrorWhenValuePresent()
                            .ClearOnRemove()
                            .NoCache()
                            .RefreshAfterNetworkLoss()
                            .RefreshTrigger(() => ObserveSearchTerm(refreshSearchSubject))
                    )
                    .AttachUserCommand<ApplicationFramework.Presentation.ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>>(
                        "ShowPlayVideo",
                        (video, ct) => ShowPlayVideo(ct, video)
                    )
                    .AttachUserCommand<Solridex.Business.Contracts.YoutubeItemData>(
                        "SelectVideo",
                        (video, ct) => SelectVideo(ct, video)
                    )
                    .AttachUserCommand("Submit", ct => RefreshSearch(ct, refreshSearchSubject))
                )
            );
        }

        private IDynamicProperty<string> SearchTerm
        {
            get
            {
                return this.GetProperty<string>();
            }
        }

        private IObservable<Unit> ObserveSearchTerm(IObservable<Unit> refreshSearchSource)
        {
            // Skip(1) drops the term's initial "" so that building the page does not trigger a
            // refresh. Throttle emits only after 300 ms of quiet, so typing "ab" and then pressing
            // Submit within 300 ms gives one refresh, not two.
            return SearchTerm.Value.Skip(1).DistinctUntilChanged().SelectUnit()
                .Merge(refreshSearchSource.Skip(1))
                .Throttle(TimeSpan.FromMilliseconds(300), Schedulers.Default);
        }

        private async Task RefreshSearch(CancellationToken ct, ISubject<Unit> refreshSearchSubject)
        {
            // Nothing is awaited, so the command completes at once. The refresh itself runs later,
            // once the throttle in ObserveSearchTerm lets the value through.
            refreshSearchSubject.OnNext();
        }

        private Task SelectVideo(CancellationToken ct, YoutubeItemData video)
        {
            // Ends the picker activity with the chosen video as its result.
            return this.GetActivity().Context.Complete(ct, video);
        }

        private async Task ShowPlayVideo(CancellationToken ct, ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase> video)
        {
            // Without a video id there is nothing to play, so the command fails with an exception
            // instead of calling the service.
            if (!(video?.Item?.Id?.VideoId).HasValue())
                throw new NotSupportedException();
            await this.BusinessServices().Google.PlayYoutubeVideo(ct, video?.Item?.Id?.VideoId);
        }

        private async Task<ApplicationFramework.Presentation.ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>[]> GetYoutubeVideos(CancellationToken ct, int pageNumber, ISubject<string> pageTokenSubject)
        {
            var searchTerm = await SearchTerm.GetAwaiter();
            // A blank term or a term shorter than two characters, such as "a", gives an empty page
            // without calling the service.
            if (searchTerm.IsNullOrWhiteSpace() || searchTerm.Length < 2)
                return new ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>[0];
            string pageToken = null;
            // Page 0 starts a fresh search with an empty token. Later pages take the token
            // replayed from the previous fetch.
            if (pageNumber != 0)
            {
                pageToken = await pageTokenSubject.FirstAsync(ct);
            }
            else
            {
                pageToken = string.Empty;
            }

            // A null token means the previous response gave no next page, so no further request is
            // made.
            if (pageToken == null) return new ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>[0];

            try
            {
                var data = await this.BusinessServices().Google.SearchYoutube(ct, searchTerm, pageToken, 50);
                // Stores the next token for the following page number. It is null when the
                // response has none, which ends the paging.
                pageTokenSubject.OnNext(data?.Result?.NextPageToken);

                return (data?.Result?.Items).Safe().Select(ParentItem).ToArray();
            }
            catch (TaskCanceledException ex)
            {
                // A cancelled request is logged and becomes an empty page instead of an error.
                this.Log().WarnIfEnabled(() => "Task cancellation!", ex);
                return new ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>[0];
            };
        }

        private ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase> ParentItem(Solridex.Business.Contracts.YoutubeItemData item)
        {
            // Pairs each result with this view model as its parent, which is the shape the
            // ShowPlayVideo command receives.
            return new ParentedItem<Solridex.Business.Contracts.YoutubeItemData, ViewModelBase>(item, this);
        }
    }
}
