using Windows.Storage.Pickers;

namespace velneNex.Umbrella.Services.Pickers
{
    /// <summary>
    /// Suggested start locations for the save picker.
    /// </summary>
    public enum FileLocation
    {
        Pictures,
        Music,
        Video,
        Documents,
        Downloads
    }

    public enum FileViewMode
    {
        List,
        Thumbnail
    }

}
