/*
 * Backs the story page by registering, once in the constructor, the dynamic properties and user
 * commands the view binds to. The story passed in through navigation (GetStoryData) seeds
 * everything. The Content property loads a StoryViewModel from that story, fetching the full story
 * from the business services when the navigation copy has no parts. Commands that need the story,
 * such as Share and ShowReport, wait for the first Content value through GetCurrentStory, so they
 * act on the loaded story rather than the navigation copy.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;
using Solridex.Presentation.Layout;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Pages.Story
{
    public class StoryPageViewModel : ViewModelBase
    {
        public StoryPageViewModel()
        {
            // Content reloads after network loss and is marked NoCache. The add-to command is
            // built from the navigation story's Id alone, so it does not wait for Content.
            this.Build(
                b => b.Properties(pb => pb
                    .AttachAvvm<StoryViewModel>(Content.Name, ab => ab
                        .Execute(ct => GetStoryViewModel(ct))
                        .RefreshAfterNetworkLoss()
                        .NoCache()
                    )
                    .Attach<PageState>("PageState", ObservePageState)
                    .Attach<bool>("IsCurrentUser", GetAndObserveIsCurrentUser)
                    .AttachUserCommand("ShowReport", ct => ShowReport(ct))
                    .AttachUserCommand("Share", async ct => await this.ShareStory(ct, await GetCurrentStory(ct)))
                    .AttachUserCommand<string>("ShowMediaViewer", (photo, ct) => ShowMediaViewer(ct, photo))
                    .AttachUserCommand<StoryData>("ShowOrEditStory", (item, ct) => ShowOrEditStory(ct, item))
                    .AttachAddToCommand(new[] { this.GetStoryData().Id })
                    .AttachViewActivityCommands()
                )
            );
        }

        private async Task<StoryViewModel> GetStoryViewModel(CancellationToken ct)
        {
            var currentStory = this.GetStoryData();
            if (currentStory.Parts == null)
            {
                // If we didn't get parts from Story Reader then we need to fetch from services
                currentStory = await this.BusinessServices().Story.GetStory(ct, currentStory.Id);
            }

            // The story wrapped here is either the navigation copy or, when parts were missing,
            // the fetched one that replaced it.
            return this.CreateItemViewModelTracked(() => new StoryViewModel(currentStory));
        }

        private IObservable<bool> GetAndObserveIsCurrentUser()
        {
            return this.BusinessServices().Authentication.GetAndObserveIsCurrentUser(this.GetStoryData().User.Name);
        }

        private async Task ShowReport(CancellationToken ct)
        {
            var story = await GetCurrentStory(ct);
            // The report flow needs the author's user profile, loaded by name first, so these
            // awaits must run in order, each using the previous result.
            var user = await this.BusinessServices().Profile.GetUser(ct, story.User.Name);
            var reportFlow = await this.BusinessServices().Report.GetStoryReportFlow(ct, user, story);
            await this.Activities().ShowReport(ct, reportFlow);
        }

        private async Task ShowMediaViewer(CancellationToken ct, string photo)
        {
            // The viewer gets a one-item list and opens on that same item. The third MediaItem
            // argument is left null.
            var mediaItem = new MediaItem(MediaType.Photo, photo, null);
            await this.Activities().ShowMediaViewer(ct, new[] { mediaItem }, mediaItem);
        }

        private async Task ShowOrEditStory(CancellationToken ct, StoryData story)
        {
            // Ownership is checked against the page's story owner, not the story passed in. Owners
            // open the editor and everyone else opens the reader.
            var currentUser = await this.BusinessServices().Authentication.GetIsCurrentUser(ct, this.GetStoryData().User.Name);

            if (currentUser)
            {
                //Owns story
                await this.Activities().ShowEditStory(ct, story);
                return;
            }
            await this.Activities().ShowStoryReading(ct, story, null, false);
        }

        private IObservable<PageState> ObservePageState()
        {
            // DistinctUntilChanged drops repeated equal states, so bindings are pushed only when
            // the state actually changes.
            return this.Services().PageState.ObserveState().DistinctUntilChanged();
        }

        private async Task<StoryData> GetCurrentStory(CancellationToken ct)
        {
            // Waits for the first value Content produces. A command issued while the story is
            // still loading completes only after it loads, or stops when ct is cancelled.
            var storyViewModel = await Content.ObserveValues().FirstAsync(ct);
            return storyViewModel.Story;
        }

        private IDynamicProperty<IAsyncValueViewModel<StoryViewModel>> Content => this.GetProperty<IAsyncValueViewModel<StoryViewModel>>("Content");
    }
}
