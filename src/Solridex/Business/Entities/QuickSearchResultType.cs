namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum QuickSearchResultType {
        /// <remarks/>
        Recent,
        /// <remarks/>
        Suggested,
        /// <remarks/>
        AutoComplete,
        /// <remarks/>
        Library,
    }
}
