/*
 * Lets the user pick stories from the library and add them to the reading list passed in as the
 * navigation parameter. The constructor registers the page's dynamic properties: a collection of
 * selected stories, a Submit user command, and an "Items" async property loaded by GetLibrary and
 * reloaded when the library list changes. Submit sends the ids of the selected stories together
 * with the reading list id, then completes the activity.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Pages.ReadingList
{
    public class AddStoriesPageViewModel :
        ViewModelBase
    {
        public AddStoriesPageViewModel()
        {
            Build(b => b
                .Properties(pb => pb
                    .Attach(this.SelectedStories, () => new ObservableCollection<StoryData>())
                    .AttachUserCommand("Submit", Submit)
                    .AttachAvvm<StoryData[]>("Items", ab => ab
                        .NoCache()
                        .RefreshTrigger(() => this.ObserveLibraryListChanged().Skip(1))
                        .Execute(this.GetLibrary)))
                );
        }

        public ReadingListData ReadingList
        {
            get
            {
                // Read from the navigation parameter each time.
                return this.GetParameter<ReadingListData>();
            }
        }

        /// <summary>
        /// Wraps the dynamic property attached in the constructor, looked up by the name
        /// "SelectedStories", so the two must stay in step.
        /// </summary>
        private IDynamicProperty<ObservableCollection<StoryData>> SelectedStories
        {
            get
            {
                return this.GetProperty<ObservableCollection<StoryData>>("SelectedStories");
            }
        }

        private async Task<StoryData[]> GetLibrary(CancellationToken ct)
        {
            var items = await this.BusinessServices().Library
                .GetStories(ct);

            // Safe() turns a null result into an empty sequence, so the page shows no items
            // instead of throwing.
            return items.Safe().ToArray();
        }

        private IObservable<System.Reactive.Unit> ObserveLibraryListChanged()
        {
            return this.BusinessServices().Library
                .ObserveLibraryListChanged(true);
        }

        private async Task Submit(CancellationToken ct)
        {
            // Awaiting the dynamic property gives the current selection collection.
            var selectedStories = await this.SelectedStories;

            // An empty selection still sends an empty id array and then completes the page.
            var ids = selectedStories
                .Select(item => item.Id)
                .ToArray();
            await this.BusinessServices().ReadingList
                .AddStoriesToReadingList(ct, ids, this.ReadingList.Id);

            // Closes the page only after the stories were added; if adding throws, the page stays
            // open.
            await this.GetActivity().Context.Complete(ct);
        }
    }
}
