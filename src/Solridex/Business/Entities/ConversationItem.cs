using Solridex.Business.Contracts;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A message of a private conversation as shown in the conversation list.
    /// </summary>
    [Bindable]
    [Immutable]
    public class ConversationItem
    {
        /// <summary>
        /// A plain text message.
        /// </summary>
        public ConversationItem(MessageData message, bool isFromCurrentUser, bool showDateTime)
            : this(ConversationItemType.Message, message, isFromCurrentUser, showDateTime)
        {
        }

        protected ConversationItem(ConversationItemType type, MessageData messageContent, bool isFromCurrentUser, bool showDateTime)
        {
            this.Type = type;
            this.MessageContent = messageContent;
            this.IsFromCurrentUser = isFromCurrentUser;
            this.ShowDateTime = showDateTime;
        }

        /// <summary>
        /// What the message holds: text, or a shared story or reading list.
        /// </summary>
        public ConversationItemType Type { get; }

        public MessageData MessageContent { get; }

        /// <summary>
        /// Whether the current user sent the message (shown on the other side).
        /// </summary>
        public bool IsFromCurrentUser { get; }

        /// <summary>
        /// Whether a date header is shown above the message.
        /// </summary>
        public bool ShowDateTime { get; }
    }
}
