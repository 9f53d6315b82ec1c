namespace Solridex.Presentation {
    /// <remarks/>
    public enum ViewTypes {
        /// <remarks/>
        Main,
    }
}
