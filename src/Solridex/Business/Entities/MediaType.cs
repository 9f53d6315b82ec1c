namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum MediaType {
        /// <remarks/>
        Photo,
        /// <remarks/>
        Video
    }
}
