namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum NewsMode {
        /// <remarks/>
        News,
        /// <remarks/>
        Notifications,
        /// <remarks/>
        Inbox,
    }
}
