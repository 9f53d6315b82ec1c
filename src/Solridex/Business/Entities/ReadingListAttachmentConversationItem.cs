/*
 * A conversation item whose attachment is a reading list; it adds nothing of its own and only
 * fixes the item type to ReadingListAttachment when calling the base constructor.
 */
using velneNex.Umbrella;
using Solridex.Business.Contracts;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Bindable]
    [Immutable]
    public class ReadingListAttachmentConversationItem : AttachmentConversationItem<ReadingListData>
    {
        public ReadingListAttachmentConversationItem(ReadingListData readingList, MessageData messageContent, bool isFromCurrentUser, bool showDateTime) : base(readingList, ConversationItemType.ReadingListAttachment, messageContent, isFromCurrentUser, showDateTime)
        {
        }
    }
}
