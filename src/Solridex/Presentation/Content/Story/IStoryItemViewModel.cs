/*
 * Gives a story item view model an integer Index.
 */
namespace Solridex.Presentation.Content.Story {
    /// <remarks/>
    public interface IStoryItemViewModel {

        int Index {
            get;
        }
    }
}
