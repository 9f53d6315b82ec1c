namespace Solridex.Presentation.Entities
{
    /// <summary>
    /// Index of each tab of the library page: the offline library first, then the user's archive.
    /// The converters switch on the selected index, so these are integer constants.
    /// </summary>
    public static class LibraryTabSelectedItem
    {
        public const int Offline = 0;

        public const int Mine = 1;
    }
}
