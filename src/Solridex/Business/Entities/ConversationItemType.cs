namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum ConversationItemType {
        /// <remarks/>
        Message,
        /// <remarks/>
        StoryAttachment,
        /// <remarks/>
        ReadingListAttachment,
    }
}
