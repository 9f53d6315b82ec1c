using Solridex.Business.Contracts;

namespace Solridex.Business.Entities {
    /// <remarks/>
    public enum UserListType {
        /// <remarks/>
        Followers,

        /// <remarks/>
        Following,

        /// <remarks/>
        PeopleSearch,
    }
}
