/*
 * Shows the library's archived stories as a paged list of item view models. The constructor
 * attaches an "Items" property whose pages are loaded on demand by GetArchivedStories, which asks
 * the library service for one slice of the archive and turns each story into a tracked item. Pages
 * are not cached, and the list reloads whenever the library sort category changes or the archive
 * list reports a change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Web.Query.Cache;

namespace Solridex.Presentation.Content.Library
{
    public class ArchiveListViewModel : ViewModelBase
    {
        public ArchiveListViewModel()
        {
            // This subject starts with an empty array and is disposed together with Subscriptions.
            new ReplayOneSubject<LibraryItemViewModel[]>(Schedulers.Default, default(ReplayOneSubjectMode)).DisposeWith(Subscriptions)
                .OnNext(new LibraryItemViewModel[0]);

            // Skip(1) drops the first value the sort observable emits, so only later emissions
            // refresh the items.
            this.Build(b => b
                .Properties(
                    p => p.AttachAvvmWithLinearPaging<LibraryItemViewModel>(
                        "Items",
                        (ct, page) => GetArchivedStories(ct, page),
                        10,
                        10,
                        ab => ab
                            .NoCache()
                            .ClearOnRemove()
                            .RefreshTrigger(() => this.BusinessServices().SortService.GetAndObserveLibrarySortCategoryChanged().Skip(1), CachePolicy.RefreshWhenTriggered)
                            .RefreshTrigger(() => this.BusinessServices().Library.ObserveArchiveListChanged(), CachePolicy.RefreshWhenTriggered)
                    )
                ));
        }

        /// <summary>
        /// Page numbers start at zero: page 2 asks for items from offset 20, count 10.
        /// </summary>
        private async Task<LibraryItemViewModel[]> GetArchivedStories(CancellationToken ct, int pageNumber)
        {
            // Offset and count both use the fixed size 10, so a different page size has to change
            // both factors together.
            var stories = await this.BusinessServices().Library.GetStoriesInArchive(ct, pageNumber * 10, 10);

            // Items keep the order in which the service returned the stories, and each one is
            // created tracked through ToItemViewModel.
            return stories.Select(ToItemViewModel).ToArray();
        }

        /// <summary>
        /// Archive items are built with false as the second argument and tracked by this view
        /// model.
        /// </summary>
        private LibraryItemViewModel ToItemViewModel(StoryData story) => this.CreateItemViewModelTracked(() => new LibraryItemViewModel(story, false));
    }
}
