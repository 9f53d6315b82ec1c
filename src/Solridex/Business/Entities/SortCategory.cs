namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum SortCategory {
        /// <remarks/>
        None,

        /// <remarks/>
        Title,

        /// <remarks/>
        Writer,

        /// <remarks/>
        RecentlyRead,

        /// <remarks/>
        RecentlyUpdated,
    }
}
