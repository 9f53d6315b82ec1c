namespace Solridex.Presentation.Pages.Story;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Activities;
using static velneNex.Umbrella.Presentation.Light.DynamicPropertiesBuilderExtensions;

/// <summary>
/// View model of the page used to pick a part of a story.
/// </summary>
public class StoryPartPickerPageViewModel : ViewModelBase
{
    /// <summary>
    /// Gets the <see cref="StoryData"/> given through <see cref="ViewModelForPage.Parameter"/>
    /// </summary>
    private StoryData CurrentStory => this.GetParameter<StoryData>();

    /// <summary>
    /// Creates a new instance of the <see cref="StoryPartPickerPageViewModel"/> class.
    /// </summary>
    public StoryPartPickerPageViewModel() => this.Build(b => b.Properties(p => p
        .Attach("Cover", async ct => await this.GetStoryCover(ct, CurrentStory))
        .Attach("Author", () => this.Resources().GetString(null, "StoryParts_Author_StringFormat").CurrentCultureFormat(CurrentStory.User.SafeUsername))
        .Attach("SelectedPart", () => this.GetParameter<PartData>("SelectedPart"))
        .Attach("Story", () => CurrentStory)
        .Attach("Parts", () => GetAvailableStoryParts())
        .AttachUserCommand("Pick", async (PartData selectedPart, CancellationToken ct) => await this.GetActivity().Context.Complete(ct, selectedPart))
        .AttachUserCommand("Cancel", async ct => await this.GetActivity().Stop(ct))
        .AttachUserCommand(nameof(ShowStory), async ct => await this.ShowStory(ct, CurrentStory))));

    /// <summary>
    /// Only parts not flagged as deleted are offered, in their original order. An empty array
    /// results when every part is deleted, and the picker then has nothing to pick.
    /// </summary>
    private PartData[] GetAvailableStoryParts()
    {
        //Remove deleted parts
        return this.CurrentStory.Parts.Where(p => !p.IsDeleted).ToArray();
    }

    /// <summary>
    /// Gets the image for the given <see cref="Story" />.
    /// </summary>
    /// <param name="ct">The cancellation token.</param>
    /// <param name="story">The story.</param>
    /// <returns>The image local URL.</returns>
    private async Task<string> GetStoryCover(CancellationToken ct, StoryData story)
    {
        // The cover is resolved to a local URL by the library service; the awaited result feeds
        // the "Cover" property.
        return await this.BusinessServices().Library.GetLocalCoverUrl(ct, story);
    }

    /// <summary>
    /// Opens the full story instead of returning a part.
    /// </summary>
    private async Task ShowStory(CancellationToken ct, StoryData currentStory)
    {
        await this.Activities().ShowStory(ct, currentStory);
        // The picker's activity is aborted only after the story page has been shown, so the caller
        // receives no selected part in this path.
        await this.GetActivity().Context.Abort(ct);
    }
}
