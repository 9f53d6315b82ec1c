/*
 * Exposes a feed entry's content together with the user it is aimed at.
 */
namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IFeedItem {

        FeedData Content {
            get;
        }

        Solridex.Business.Entities.UserIdentityInfo TargetUser {
            get;
        }
    }
}
