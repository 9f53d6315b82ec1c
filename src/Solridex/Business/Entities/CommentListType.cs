namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum CommentListType {
        /// <remarks/>
        EndOfPart,
        /// <remarks/>
        Inline,
        /// <remarks/>
        Replies,
    }
}
