namespace Solridex.Business.Entities {
    /// <summary>
    ///     Defines which storage folder we are accessing
    /// </summary>
    /// <remarks/>
    public enum StoryStorageFolder {
        /// <remarks/>
        Library,

        /// <remarks/>
        Read,
    }
}
