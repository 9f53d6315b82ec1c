/*
 * Builds a paged list of one profile's stories for a view, grouped so that stories with at least
 * one non-draft part come first, together with commands to share, open or edit a story and an
 * empty-state message. The constructor wires paging to GetStories, which reads the profile
 * username and whether it belongs to the current user, then fetches all of that user's stories for
 * the owner or only published ones for anyone else. The list reloads on profile changes, on work
 * changes and after network loss.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Services;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Entities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Profile
{
    public class UserProfileWorksViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserProfileWorksViewModel" /> class.
        /// </summary>
        public UserProfileWorksViewModel(FuncAsync<string> getCurrentProfileUsername, IObservable<bool> isCurrentUserProfileObservable)
        {
            // The page size of 10 must stay in step with the hard-coded 10 in the offset and count
            // passed in GetStories, or pages would overlap or skip stories.
            Build(b => b
                .Properties(pb => pb
                    .AttachAvvmWithLinearPaging<IGrouping<bool, ParentedItem<GroupableStoryData, UserProfileWorksViewModel>>>(
                        propertyName: "Items",
                        selector: (ct, pageIndex) => GetStories(ct, pageIndex, getCurrentProfileUsername, isCurrentUserProfileObservable),
                        perPage: 10,
                        prefetchLimit: 10,
                        innerBuilder: avvm =>
                        {
                            // The list is rebuilt from the service each time one of these triggers
                            // fires.
                            avvm
                                .NoCache()
                                .ClearOnRemove()
                                .RefreshTrigger(() => this.BusinessServices().Profile.ObserveUserChanged())
                                .RefreshTrigger(() => this.BusinessServices().Story.ObserveUserWorksChanged())
                                .RefreshAfterNetworkLoss();
                        })
                    .AttachUserCommand<StoryData>(
                        name: "Share",
                        execute: (item, ct) => this.ShareStory(ct, item))
                    .AttachUserCommand<GroupableStoryData>(
                        name: nameof(UserProfileWorksViewModel.ShowOrEditStory),
                        execute: (item, ct) => ShowOrEditStory(ct, item, getCurrentProfileUsername))
                    .Attach<string>(
                        name: "NoWorksText",
                        propertyBuilder: ct => GetNoWorksText(ct, getCurrentProfileUsername))
                    .AttachViewActivityCommands()
                    .AttachAddToCommand()
                ));
        }

        private async Task<IGrouping<bool, ParentedItem<GroupableStoryData, UserProfileWorksViewModel>>[]> GetStories(CancellationToken ct, int pageIndex, FuncAsync<string> getCurrentProfileUsername, IObservable<bool> isCurrentUserProfileObservable)
        {
            var username = await getCurrentProfileUsername(ct);
            bool isCurrentUser = false;
            // FirstAsync awaits the observable's first value, so the false set above is always
            // overwritten unless the call throws.
            isCurrentUser = await isCurrentUserProfileObservable.FirstAsync(ct);
            StoriesData data;
            if (isCurrentUser)
            {
                // The offset is pageIndex times 10; for example, page 2 asks for 10 stories
                // starting at index 20.
                data = await this.BusinessServices().Profile.GetAllUserStories(ct, username, pageIndex * 10, 10);
            }
            else
            {
                data = await this.BusinessServices().Profile.GetPublishedUserStories(ct, username, pageIndex * 10, 10);
            }
            var stories = data?.Stories;
            // A null response or a null Stories list yields a null page rather than an empty
            // array.
            if (stories == null)
            {
                return null;
            }
            // IsFirst is true when any part of the story is not a draft, and the descending order
            // puts the true group first. For example, a page with 3 such stories and 7 draft-only
            // ones gives two groups: true(3), then false(7). Each page is grouped on its own, so a
            // later page can again begin with a true group.
            var result =
                (from story in stories
                 select this.CreateParented(new GroupableStoryData
                 {
                     Story = story,
                     IsCurrentUser = isCurrentUser,
                     IsFirst = story.Parts.Any(p => !p.IsDraft),
                 })
                into story
                 group story by story.Item.IsFirst
                into @group
                 orderby @group.Key descending
                 select @group)
                .ToArray();

            return result;
        }

        private async Task<string> GetNoWorksText(CancellationToken ct, FuncAsync<string> getCurrentProfileUsername)
        {
            var key = await getCurrentProfileUsername(ct);
            var isCurrentUser = await this.BusinessServices().Authentication.GetIsCurrentUser(ct, key);
            // The owner sees a fixed message, while other viewers see a message formatted with the
            // profile username.
            return isCurrentUser ? this.Resources().GetString(null, "UserProfileWorks_EmptyState") : (this.Resources().GetString(null, "UserProfileWorks_NotCurrentUserEmptyState").InvariantCultureFormat(key));
        }

        private async Task ShowOrEditStory(CancellationToken ct, GroupableStoryData story, FuncAsync<string> getCurrentProfileUsername)
        {
            var username = await getCurrentProfileUsername(ct);
            var isCurrentProfile = await this.BusinessServices().Authentication.GetIsCurrentUser(ct, username);
            // Only the owner opening a story with no non-draft part goes to the editor; every
            // other case shows the story.
            if (isCurrentProfile && !story.IsFirst)
            {
                await this.Activities().ShowEditStory(ct, story.Story);
            }
            else
            {
                await this.Activities().ShowStory(ct, story.Story);
            }
        }
    }
}
