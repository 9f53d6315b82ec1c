using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella;

namespace Solridex.Presentation.Content.Library
{
    /// <summary>
    /// A library item's reading position together with its story, so a view can show the
    /// progress through the story's parts.
    /// </summary>
    [Bindable]
    [Immutable]
    public class LibraryItemReadingPosition
    {
        public LibraryItemReadingPosition(ReadingPosition readingPosition, StoryData story)
        {
            ReadingPosition = readingPosition;
            Story = story;
        }

        public ReadingPosition ReadingPosition { get; }

        public StoryData Story { get; }
    }
}
