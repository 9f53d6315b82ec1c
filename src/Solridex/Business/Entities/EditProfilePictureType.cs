namespace Solridex.Business.Entities { 
    /// <remarks/>
    public enum EditProfilePictureType {
        /// <remarks/>
        NotSpecified,
        /// <remarks/>
        Profile,
        /// <remarks/>
        Background
    }
}
