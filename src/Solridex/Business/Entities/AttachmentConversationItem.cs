using Solridex.Business.Contracts;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A conversation message that shares an item (a story or a reading list), shown as that item.
    /// </summary>
    /// <typeparam name="T">The type of the shared item.</typeparam>
    [Bindable]
    [Immutable]
    public class AttachmentConversationItem<T> : ConversationItem
    {
        public AttachmentConversationItem(T attachment, ConversationItemType type, MessageData messageContent, bool isFromCurrentUser, bool showDateTime)
            : base(type, messageContent, isFromCurrentUser, showDateTime)
        {
            this.Attachment = attachment;
        }

        /// <summary>
        /// The shared item.
        /// </summary>
        public T Attachment { get; }
    }
}
