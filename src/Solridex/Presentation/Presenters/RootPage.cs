namespace Solridex.Presentation.Presenters {
    /// <summary>
    ///     Defines the application root pages
    /// </summary>
    /// <remarks>
    ///     XAML-Bind-able with enum-to-bool value converter
    /// </remarks>
    public enum RootPage {
        /// <summary> Unknown root page </summary>
        Unknown,

        /// <summary> Discover root page </summary>
        Discover,

        /// <summary> Library root page </summary>
        Library,

        /// <summary> User profile root page </summary>
        UserProfile,

        /// <summary> Settings root page </summary>
        Settings,

        /// <summary> News root page </summary>
        News,

        /// <summary>
        /// Edit stories root page
        /// </summary>
        EditStories,

        /// <summary> Authentication root page </summary>
        Authentication,

        /// <summary> GetStarted root page </summary>
        GetStarted
    }
}
