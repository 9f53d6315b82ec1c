/*
 * Pairs a notification with a parent view model as a bindable, immutable feed item, exposing the
 * notification's content and its sender as the target user.
 */
using System;
using ApplicationFramework.Presentation;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.Xaml.Data;

namespace Solridex.Presentation.Content.News
{
    [Bindable]
    [Immutable]
    public class ParentedNotificationItem : ParentedItem<Notification, ViewModelBase>, IFeedItem
    {
        public ParentedNotificationItem(
            Notification item,
            ViewModelBase parent)
            : base(item, parent)
        {
        }

        public FeedData Content => Item?.Content;

        public UserIdentityInfo TargetUser => Item?.Sender;

        /// <summary>
        /// Hashing and equality depend only on Content, so items with equal content compare equal
        /// even when their senders or parents differ; a null notification or content hashes to 0.
        /// </summary>
        public override int GetHashCode() => Content?.GetHashCode() ?? 0;

        public override bool Equals(object obj)
            => this.Equality().Equal(obj, Fields);

        private static readonly Func<ParentedNotificationItem, object[]> Fields = obj => new[] { obj.Content };
    }
}
