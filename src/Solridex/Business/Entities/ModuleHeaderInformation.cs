/*
 * Holds a module header's title, subtitle and image URL, each set once by the constructor and read
 * through get-only properties, with no equality override.
 */
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Bindable]
    [Immutable]
    public class ModuleHeaderInformation
    {
        public ModuleHeaderInformation(string title, string subtitle, string imageUrl)
        {
            this.Title = title;
            this.Subtitle = subtitle;
            this.ImageUrl = imageUrl;
        }

        public string Title { get; }
        public string Subtitle { get; }
        public string ImageUrl { get; }
    }
}
