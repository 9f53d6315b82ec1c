/*
 * Turns feed items into notification entries and works out which user each item is about.
 * ToNotification uses GetUserIdentityInfo for the user and takes the story cover as the image for
 * upload, comment and vote items. Follow and message items get no image. Any other type, Library
 * included, is logged as an error and yields null. WithIsReadStatus rebuilds an item with a
 * different read flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business.Extensions
{
    public static class FeedDataExtensions
    {
        public static Notification ToNotification(this FeedData feedItem)
        {
            // Only Story is reached through ?. in the cases below, so an item without a story gets
            // a null cover.
            var feedItemData = feedItem?.Data;

            // Called with the default flag, so the user always comes from the type-specific field,
            // never from Data.User.
            var userIdentityInfo = feedItem?.GetUserIdentityInfo();

            switch (feedItem?.Type)
            {
                case FeedDataType.Follow:
                    return new Notification(feedItem, userIdentityInfo, null);
                case FeedDataType.Upload:
                    return new Notification(feedItem, userIdentityInfo, feedItemData.Story?.Cover);
                case FeedDataType.Comment:
                case FeedDataType.InlineComment:
                    return new Notification(feedItem, userIdentityInfo, feedItemData.Story?.Cover);
                case FeedDataType.Vote:
                    return new Notification(feedItem, userIdentityInfo, feedItemData.Story?.Cover);
                case FeedDataType.Message:
                    return new Notification(feedItem, userIdentityInfo, null);
                // Library items land here along with unknown types: GetUserIdentityInfo handles
                // Library, but no notification is built for it.
                default:
                    feedItem.Log().ErrorIfEnabled(() => "Unhandled feed data type ({0}) encountered when creating Notification item".InvariantCultureFormat(feedItem?.Type));
                    break;
            }

            return null;
        }

        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "Simple switch case")]
        public static UserIdentityInfo GetUserIdentityInfo(this FeedData feedItem, bool tryUsingProvidedUserData = false)
        {
            // When the flag is set and Data.User is present, that user is used. When Data.User is
            // null, control falls through to the per-type switch below.
            if (tryUsingProvidedUserData)
            {
                var providedUserIdentityInfo = feedItem?.Data?.User;
                if (providedUserIdentityInfo != null)
                {
                    return providedUserIdentityInfo.ToUserIdentityInfo();
                }
            }

            var feedItemData = feedItem?.Data;

            // Each type keeps its actor in a different field: the follower, the story's author,
            // the comment's author, the voter, the message sender or the reading list's owner. For
            // example, a Vote item yields Voter.
            switch (feedItem?.Type)
            {
                case FeedDataType.Follow:
                    return feedItemData.Follower.ToUserIdentityInfo();
                case FeedDataType.Upload:
                    return (feedItemData.Story?.User).ToUserIdentityInfo();
                case FeedDataType.Comment:
                case FeedDataType.InlineComment:
                    return (feedItemData.Comment?.User).ToUserIdentityInfo();
                case FeedDataType.Vote:
                    return feedItemData.Voter.ToUserIdentityInfo();
                case FeedDataType.Message:
                    return (feedItemData.Message?.From).ToUserIdentityInfo();
                case FeedDataType.Library:
                    return (feedItemData.ReadingList?.User).ToUserIdentityInfo();
                default:
                    feedItem.Log().ErrorIfEnabled(() => "Unhandled feed data type ({0}) encountered when creating UserIdentityInfo from FeedData item".InvariantCultureFormat(feedItem?.Type));
                    break;
            }

            return null;
        }

        public static FeedData WithIsReadStatus(this FeedData feedData, bool isRead)
        {
            // Every value except the read flag is passed through unchanged into a new instance;
            // the item passed in is not modified here.
            var newFeedItem = new FeedData(feedData.Id, feedData.Type, feedData.CreateDate, feedData.Data, feedData.GroupUrl, feedData.Children, isRead);
            return newFeedItem;
        }

    }
}
