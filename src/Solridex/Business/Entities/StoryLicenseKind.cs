namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum StoryLicenseKind {
        /// <remarks/>
        NotSpecified,
        /// <remarks/>
        AllRightsReserved,
        /// <remarks/>
        PublicDomain,
        /// <remarks/>
        CreativeCommons,
        /// <remarks/>
        CreativeCommonsNC,
        /// <remarks/>
        CreativeCommonsNCND,
        /// <remarks/>
        CreativeCommonsNCSA,
        /// <remarks/>
        CreativeCommonsSA,
        /// <remarks/>
        CreativeCommonsND
    }
}
