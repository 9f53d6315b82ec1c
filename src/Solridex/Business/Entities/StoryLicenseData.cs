using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A licence a story can be published under, with its localized title and description.
    /// </summary>
    [Bindable]
    [Immutable]
    public class StoryLicenseData
    {
        public StoryLicenseData(StoryLicenseKind license, string title, string description)
        {
            this.LicenseKind = license;
            this.Title = title;
            this.Description = description;
        }

        public StoryLicenseKind LicenseKind { get; }

        public string Title { get; }

        public string Description { get; }
    }
}
