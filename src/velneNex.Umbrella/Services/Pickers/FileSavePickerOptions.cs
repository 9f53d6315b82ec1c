/*
 * Save locations and view modes for the file pickers. Each Library name aliases the matching
 * location, so the two names of a pair convert to the same value.
 */
using Windows.Storage.Pickers;

namespace velneNex.Umbrella.Services.Pickers
{
    public enum FileLocation
    {
        Pictures,
        Music,
        Video,
        Documents,
        Downloads,

        // The library names of the same locations.
        PicturesLibrary = Pictures,
        MusicLibrary = Music,
        VideosLibrary = Video,
        DocumentsLibrary = Documents
    }

    public enum FileViewMode
    {
        List,
        Thumbnail
    }

}
