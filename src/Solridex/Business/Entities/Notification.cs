/*
 * Pairs feed content with the sender's identity and an optional secondary image; identity rests on
 * the content alone, and marking as read yields a new instance rather than changing this one.
 */
using System;
using System.Linq;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Bindable]
    [Immutable]
    public class Notification
    {
        public Notification(FeedData content, UserIdentityInfo senderInfo, string secondaryImage = null )
        {
            this.Content = content;
            this.Sender = senderInfo;
            this.SecondaryImage = secondaryImage;
        }

        public FeedData Content { get; }
        public UserIdentityInfo Sender { get; }
        public bool HasChildNotifications => Content.Children.Safe().Any();

        public string SecondaryImage { get; }
        public bool HasSecondaryImage => SecondaryImage.HasValueTrimmed();

        public Notification GetAsReadNotification()
        {
            // Sender and secondary image are carried over unchanged; only the content is replaced
            // by its read copy.
            return new Notification(Content.WithIsReadStatus(true), this.Sender, this.SecondaryImage);
        }

        /// <summary>
        /// Uses only Content, matching Fields below, so two notifications with equal content hash
        /// alike regardless of sender or image; null content hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Content?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        private static readonly Func<Notification, object[]> Fields =
            obj => new object[] { obj.Content };
    }
}
