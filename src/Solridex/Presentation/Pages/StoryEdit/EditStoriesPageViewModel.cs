/*
 * Pages the current user's stories into an "Items" list and offers a command that opens one story
 * for editing. Each page comes from GetStories, which looks up the signed-in user and then asks
 * for that page's slice of their stories. The list reloads when the story service reports that the
 * user's works changed, and after a network loss.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Entities;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;

namespace Solridex.Presentation.Pages.StoryEdit
{
    public class EditStoriesPageViewModel : ViewModelBase
    {
        public EditStoriesPageViewModel()
        {
            this.Build(b => b
                .Properties(pb => pb
                    .AttachAvvmWithLinearPaging(
                            "Items",
                            async (ct, pageIndex) => await GetStories(ct, pageIndex),
                            10, 10, 
                            b2 => b2
                                .RefreshTrigger(() => this.BusinessServices().Story.ObserveUserWorksChanged())
                                .NoCache()
                                .ClearOnRemove()
                                .RefreshAfterNetworkLoss()
                        )
                    .AttachUserCommand<GroupableStoryData>(
                            "ShowEditStory",
                            async (story, ct) => await this.ShowEditStory(ct, story)
                        )
                    )
                );
        }

        private async Task ShowEditStory(CancellationToken ct, GroupableStoryData story)
        {
            // Only the wrapped story is passed on; the grouping flag stays in this view model.
            await this.Activities().ShowEditStory(ct, story.Story);
        }

        private async Task<IGrouping<bool, GroupableStoryData>[]> GetStories(CancellationToken ct, int pageIndex)
        {
            // When no user is signed in, user is null, so a null username is requested.
            var user = await this.BusinessServices().Authentication.GetCurrentUser(ct);

            // Page 2 skips 20 stories and takes the next 10.
            var stories = await this.BusinessServices().Profile.GetAllUserStories(ct, user?.Username, pageIndex * 10, 10);
            var firstStory = stories?.Stories?.FirstOrDefault();
            // Returns null when the result or its Stories list is null. Only the first story of
            // page 0 is marked first, so GroupBy, which keeps first-appearance order, gives that
            // page a true group and then a false group, and every later page a single false group.
            return stories?.Stories?.Select((story) => new GroupableStoryData
            {
                Story = story,
                IsFirst = pageIndex == 0 && story == firstStory
            }).GroupBy(story => story.IsFirst).ToArray();
        }
    }
}
