/*
 * Presents the interstitial shown after a story part: the constructor stores the part, author,
 * index and last-part flag, then registers dynamic properties for the view. "Item" loads
 * interstitial data for the part through GetInterstitial without caching, and the profile and
 * story commands hand off to the activity layer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Content.Story
{
    public class StoryInterstitialItemViewModel : ViewModelBase, IStoryItemViewModel
    {
        public PartData Part { get; }

        public UserData Author { get; }

        public int Index { get; }

        public bool IsLastPart { get; }

        public StoryInterstitialItemViewModel(PartData part, UserData author, int index, bool isLastPart, bool isStoryCompleted)
        {
            Part = part;
            Author = author;
            Index = index;
            IsLastPart = isLastPart;
            Build(b => b
                .Properties(p => p
                    .AttachViewActivityCommands()
                    .AttachAvvm<InterstitialsData>("Item", ab => ab
                        .Execute(GetInterstitial)
                        .NoCache()
                    )
                    .Attach("IsLastPart", () => isLastPart)
                    .Attach("EndOfStoryText", () => isStoryCompleted ? this.Resources().GetString(null, "Interstitials_StoryCompleted") : this.Resources().GetString(null, "Interstitials_ToBeContinued"))
                    .AttachUserCommand<UserData>("ShowProfile", (user, ct) => this.Activities().ShowProfile(ct, user.SafeUsername))
                    .AttachUserCommand<StoryData>("ShowStory", (story, ct) => ShowStory(ct, story))
                )
            );
        }

        /// <summary>
        /// The command passes only a partial story, so the full record is fetched by its id before
        /// navigating to it.
        /// </summary>
        private async Task ShowStory(CancellationToken ct, StoryData partialStory)
        {
            var story = await this.BusinessServices().Story.GetStory(ct, partialStory.Id);
            await this.Activities().ShowStory(ct, story);
        }

        private Task<InterstitialsData> GetInterstitial(CancellationToken ct)
        {
            // The part id is sent as an invariant-culture string, so the key does not vary with
            // the device culture.
            return this.BusinessServices().Story.GetInterstitial(ct, Part.Id.ToStringInvariant());
        }
    }
}
