/*
 * Exposes which user list a view model shows: followers, following or people search.
 */
namespace Solridex.Presentation.Content.Profile {
    /// <remarks/>
    public interface IUserListViewModel {

        Solridex.Business.Entities.UserListType ListType {
            get;
        }
    }
}
