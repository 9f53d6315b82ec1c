namespace Solridex.Business.Entities {
    /// <remarks/> 
    public enum ReadingColorPalette {
        /// <remarks/> 
        Light,
        /// <remarks/> 
        Sepia,
        /// <remarks/> 
        Dark
    }

    /// <remarks/> 
    public enum ReadingMode {
        /// <remarks/> 
        Scrolling,
        /// <remarks/> 
        Paging
    }
}
