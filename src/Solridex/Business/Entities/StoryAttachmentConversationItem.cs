/*
 * Story counterpart of the reading-list attachment item: passes the story, message, sender flag
 * and date flag through with the type fixed to StoryAttachment.
 */
using velneNex.Umbrella;
using Solridex.Business.Contracts;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Bindable]
    [Immutable]
    public class StoryAttachmentConversationItem : AttachmentConversationItem<StoryData>
    {
        public StoryAttachmentConversationItem(StoryData story, MessageData messageContent, bool isFromCurrentUser, bool showDateTime) : base(story, ConversationItemType.StoryAttachment, messageContent, isFromCurrentUser, showDateTime)
        {
        }
    }
}
