namespace Solridex.Presentation.Pages.Story;

using ApplicationFramework.Presentation;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Search;
using velneNex.Umbrella.Presentation.Light;

/// <summary>
/// View model of the page listing tags.
/// </summary>
public class TagsPageViewModel : ViewModelBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="TagsPageViewModel"/> class.
    /// </summary>
    public TagsPageViewModel()
    {
        // Tags arrive already built as the page parameter; this page only exposes them and does no
        // loading or filtering.
        this.Build(b => b.Properties(pb => pb.Attach("Tags", () => this.GetParameter<ParentedItem<TagItem, CategoryTagListViewModel>[]>())));
    }
}
