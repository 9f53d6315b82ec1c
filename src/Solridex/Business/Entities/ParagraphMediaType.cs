namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum ParagraphMediaType {
        /// <remarks/>
        Text,
        /// <remarks/>
        Image,
        /// <remarks/>
        Video,
    }
}
