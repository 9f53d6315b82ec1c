using Solridex.Business.Contracts;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A story of a home module with the name of its category.
    /// </summary>
    [Bindable]
    [Immutable]
    public class StoryWithCategory
    {
        public StoryWithCategory(StoryData story, string categoryName)
        {
            this.Story = story;
            this.CategoryName = categoryName;
        }

        public StoryData Story { get; }

        /// <summary>
        /// The name of the story's category; null when the category is not known.
        /// </summary>
        public string CategoryName { get; }
    }
}
