namespace Solridex.Presentation.Entities { 
    
    /// <remarks/>
    public enum LibraryMode {
        /// <remarks/>
        Library,
        
        /// <remarks/>
        Archive,
    }
}
