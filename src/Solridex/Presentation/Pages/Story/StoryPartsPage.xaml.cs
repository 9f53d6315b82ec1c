namespace Solridex.Presentation.Pages.Story;

using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Activities;
using static velneNex.Umbrella.Presentation.Light.DynamicPropertiesBuilderExtensions;

/// <summary>
/// View model of the page listing the parts of a story.
/// </summary>
public class StoryPartsPageViewModel : ViewModelBase
{
    /// <summary>
    /// Typed handles to the dynamic properties, so the calculated values can depend on "Story".
    /// </summary>
    private IDynamicProperty<StoryData> Story => this.GetProperty<StoryData>("Story");
    private IDynamicProperty<int> PartsCount => this.GetProperty<int>("PartsCount");
    private IDynamicProperty<string> Author => this.GetProperty<string>("Author");

    /// <summary>
    /// Gets the <see cref="StoryData"/> given through <see cref="ViewModelForPage.Parameter"/>
    /// </summary>
    private StoryData CurrentStory => this.GetParameter<StoryData>();

    /// <summary>
    /// Creates a new instance of the <see cref="StoryPartsPageViewModel"/> class.
    /// </summary>
    public StoryPartsPageViewModel()
    {
        // PartsCount and Author are calculated from the Story property and recompute when it
        // changes. PartsCount uses the full Parts length, deleted parts included.
        this.Build(b => b.Properties(pb => pb
            .Attach("Cover", async ct => await this.GetStoryCover(ct, CurrentStory))
            .Attach(Story, () => CurrentStory)
            .AttachUserCommand(nameof(ShowStoryReading), async (PartData part, CancellationToken ct) => await this.ShowStoryReading(ct, part))
            .AttachCalculated(PartsCount, Story, s => s.Parts.Length)
            .AttachCalculated(Author, Story, s => this.Resources().GetString(null, "StoryParts_Author_StringFormat").InvariantCultureFormat(s.User.SafeUsername))));
    }

    /// <summary>
    /// Opens the reading view for the tapped part.
    /// </summary>
    private async Task ShowStoryReading(CancellationToken ct, PartData part)
    {
        // The parts activity is completed with a null result before reading starts, so the reading
        // view is not stacked on this page's activity.
        await this.GetActivity().Context.Complete(ct, null);
        // The reading position is derived from the part and the story id.
        await this.Activities().ShowStoryReading(ct, this.CurrentStory, part.GetReadingPositionFromPart(this.CurrentStory.Id), false);
    }

    /// <summary>
    /// Gets the local url of the cover.
    /// </summary>
    /// <param name="ct">The cancellation token.</param>
    /// <param name="story">The story.</param>
    /// <returns>The image local URL</returns>
    private async Task<string> GetStoryCover(CancellationToken ct, StoryData story) => await this.BusinessServices().Library.GetLocalCoverUrl(ct, story);
}
