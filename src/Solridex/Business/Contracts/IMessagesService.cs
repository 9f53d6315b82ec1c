/*
 * Contract for the inbox, private conversations and public message threads. Each list has a
 * first-page call and a FromUrl call that loads a page from a URL, and posting or deleting returns
 * the server's data. Three observables announce incoming conversation messages, deleted
 * conversations and deleted public messages, so screens can update without polling.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IMessagesService {
        /// <summary>
        /// limit is optional, and ignoreCache defaults to false so cached results may be returned.
        /// </summary>
        Task<InboxMessagesData> GetInboxMessages(CancellationToken ct, int? limit = null, bool ignoreCache = false);
        /// <summary>
        /// Same arguments as GetInboxMessages, but named for fetching message ids.
        /// </summary>
        Task<InboxMessagesData> GetInboxMessagesIDs(CancellationToken ct, int? limit = null, bool ignoreCache = false);
        Task<InboxMessagesData> GetInboxMessagesFromUrl(CancellationToken ct, string url);
        Task DeletePrivateConversation(CancellationToken ct, string recipientUsername, bool triggerInboxRefresh = false);
        Task<MessagesData> GetPrivateConversationMessages(CancellationToken ct, string recipientUsername);
        /// <summary>
        /// latestReceivedMessageId is an int, while the other calls here identify conversations by
        /// recipient username.
        /// </summary>
        Task<MessagesData[]> GetPrivateConversationMessagesSince(CancellationToken ct, string recipientUsername, int latestReceivedMessageId);
        /// <summary>
        /// Returns an array of MessagesData rather than a single one.
        /// </summary>
        Task<MessagesData[]> GetAllPrivateConversationMessages(CancellationToken ct, string recipientUsername);
        Task<MessagesData> GetPrivateConversationMessagesFromUrl(CancellationToken ct, string url);
        Task<MessageData> PostPrivateConversationMessage(CancellationToken ct, string recipientUsername, string messageContent);
        /// <remarks/>
        Task<PublicMessageThreadData> GetPublicMessageThread(CancellationToken ct, string parentMessageId);
        /// <remarks/>
        Task<PublicMessageThreadData> GetPublicMessageThreadFromUrl(CancellationToken ct, string url);
        /// <remarks/>
        Task<MessageData> PostReplyToPublicMessageThread(CancellationToken ct, string replyContent, string threadOwnerUsername, string parentMessageId);
        /// <remarks/>
        Task<ResponseSuccessConfirmationData> DeleteMessageFromPublicThread(CancellationToken ct, string threadOwnerUsername, string idOfMessageToDelete);
        IObservable<MessageData[]> ObserveIncomingConversationMessages();
        /// <summary>
        /// Emits string arrays, so one signal can name several deleted conversations.
        /// </summary>
        IObservable<string[]> ObserveConversationDeleted();
        IObservable<string> ObservePublicMessageDeleted();
    }
}
