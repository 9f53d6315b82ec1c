/*
 * Fetches, posts and deletes inbox, private conversation and public thread messages through the
 * repository provider, looking up the current user's username before each user-scoped call. Some
 * reads bypass the cache through ExecuteNoCache. Every private conversation fetch or post pushes
 * its messages into a subject, and deletions go out through two more subjects. All three subjects
 * belong to one CompositeDisposable, so Dispose releases them together.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Repositories;
using Solridex.Business.Extensions;

namespace Solridex.Business.Services
{
	public class MessagesService : IMessagesService, IDisposable
	{
		private readonly IRepositoryProvider _repositoryProvider;
		private readonly IAuthenticationService _authenticationService;
		/// <summary>
		/// Gets one array per private conversation fetch or post, which can be empty;
		/// ObserveIncomingConversationMessages filters out the empty ones.
		/// </summary>
		private readonly Subject<MessageData[]> _incomingConversationMessagesSubject;
		private readonly Subject<string[]> _conversationsDeletedSubject;
		private readonly Subject<string> _publicMessageDeletedSubject;
		/// <summary>
		/// Each subject is added here by DisposeWith in the constructor, so disposing this one
		/// object disposes all three.
		/// </summary>
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

		public MessagesService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService)
		{
			_repositoryProvider = repositoryProvider.Validation()
				.NotNull("repositoryProvider");

			_authenticationService = authenticationService.Validation()
				.NotNull("authenticationService");

			_incomingConversationMessagesSubject = new Subject<MessageData[]>().DisposeWith(_subscriptions);
			_conversationsDeletedSubject = new Subject<string[]>().DisposeWith(_subscriptions);
			_publicMessageDeletedSubject = new Subject<string>().DisposeWith(_subscriptions);
		}

		public async Task<InboxMessagesData> GetInboxMessagesIDs(CancellationToken ct, int? limit = default, bool ignoreCache = false)
		{
			// The fields filter narrows each thread to its recent message id, so callers get only
			// identifiers rather than full inbox messages.
			return await FetchInboxMessages(ct, fields: "threads(recentMessage(id))", limit: limit, ignoreCache: ignoreCache);
		}
		
		public async Task<InboxMessagesData> GetInboxMessages(CancellationToken ct, int? limit = default, bool ignoreCache = false)
		{
			return await FetchInboxMessages(ct, limit: limit, ignoreCache: ignoreCache);
		}
		
		private async Task<InboxMessagesData> FetchInboxMessages(CancellationToken ct, string fields = null, int? limit = default, bool ignoreCache = false)
		{
			var user = await _authenticationService.GetCurrentUser(ct);

			// The delegate captures the user already resolved, so the username is read once before
			// the cache choice. ignoreCache sends the delegate through ExecuteNoCache; otherwise
			// it runs directly against the provider.
			Func<CancellationToken, IRepositoryProvider, Task<InboxMessagesData>> fetch =
				async (ct2, provider) => await provider.GetInboxMessages(ct2, user.Username, fields, limit);

			if (ignoreCache)
			{
				return await _repositoryProvider.ExecuteNoCache(ct, fetch);
			}
			
			return await fetch(ct, _repositoryProvider);
		}

		public async Task<InboxMessagesData> GetInboxMessagesFromUrl(CancellationToken ct, string url)
		{
			return await _repositoryProvider.GetInboxMessagesFromUrl(ct, url);
		}

		public async Task DeletePrivateConversation(CancellationToken ct, string recipientUsername, bool triggerInboxRefresh = false)
		{
			var user = await _authenticationService.GetCurrentUser(ct);
			await _repositoryProvider.DeletePrivateConversation(ct, user.Username, recipientUsername);

			// Only this flag decides whether ObserveConversationDeleted fires. Because the delete
			// is awaited first, a delete that throws raises nothing.
			if (triggerInboxRefresh)
			{
				_conversationsDeletedSubject.OnNext(new [] { recipientUsername });
			}
		}
		
		public async Task<MessagesData> GetPrivateConversationMessages(CancellationToken ct, string recipientUsername)
		{
			var user = await _authenticationService.GetCurrentUser(ct);
			return await _repositoryProvider.GetPrivateConversationMessages(ct, user.Username, recipientUsername);
		}

		public async Task<MessagesData[]> GetPrivateConversationMessagesSince(CancellationToken ct, string recipientUsername, int latestReceivedMessageId)
		{
			var user = await _authenticationService.GetCurrentUser(ct);

			// The last received id is passed as an invariant-culture string, so the first page
			// depends on it.
			Func<CancellationToken, IRepositoryProvider, Task<MessagesData>> fetch =
				async (ct2, provider) => await provider.GetPrivateConversationMessages(ct2, user.Username, recipientUsername, latestReceivedMessageId.ToStringInvariant());
				
			// The first page always skips the cache. GetAllPages then follows further pages
			// through GetPrivateConversationMessagesFromUrl, and the messages from all pages are
			// published as one array.
			var page = await _repositoryProvider.ExecuteNoCache(ct, fetch);
			var messagesData = await page.GetAllPages(ct, GetPrivateConversationMessagesFromUrl);

			UpdateIncomingConversationMessages(messagesData);

			return messagesData;
		}
		
		public async Task<MessagesData[]> GetAllPrivateConversationMessages(CancellationToken ct, string recipientUsername)
		{
			// Unlike the Since variant, the first page goes through the provider's default path
			// rather than ExecuteNoCache.
			var initialPage = await GetPrivateConversationMessages(ct, recipientUsername);
			var messagesData = await initialPage.GetAllPages(ct, GetPrivateConversationMessagesFromUrl);
			UpdateIncomingConversationMessages(messagesData);
			return messagesData;
		}

		public async Task<MessagesData> GetPrivateConversationMessagesFromUrl(CancellationToken ct, string url)
		{
			return await _repositoryProvider.GetPrivateConversationMessagesFromUrl(ct, url);
		}

		public async Task<MessageData> PostPrivateConversationMessage(CancellationToken ct, string recipientUsername, string messageContent)
		{
			var user = await _authenticationService.GetCurrentUser(ct);
			var message = await _repositoryProvider.PostPrivateConversationMessage(ct, user.Username, recipientUsername, messageContent);
			// The user's own posted message is also published as incoming, as an array of one, so
			// observers see it next to received messages.
			UpdateIncomingConversationMessages(message);
			return message;
		}

		public async Task<PublicMessageThreadData> GetPublicMessageThread(CancellationToken ct, string parentMessageId)
		{
			return await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetPublicMessageThread(ct2, parentMessageId));
		}

		public async Task<PublicMessageThreadData> GetPublicMessageThreadFromUrl(CancellationToken ct, string url)
		{
			return await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetFromUrl<PublicMessageThreadData>(ct2, url, false, true));
		}

		public async Task<MessageData> PostReplyToPublicMessageThread(CancellationToken ct, string replyContent, string threadOwnerUsername, string parentMessageId)
		{
			var user = await _authenticationService.GetCurrentUser(ct);
			// A null current user reaches the provider as a null username instead of throwing
			// here. The parent id comes before the owner username in this call, which is the
			// reverse of this method's parameter order.
			return await _repositoryProvider.PostReplyToPublicMessageThread(ct, replyContent, parentMessageId, threadOwnerUsername, user?.Username);
		}

		public async Task<ResponseSuccessConfirmationData> DeleteMessageFromPublicThread(CancellationToken ct, string threadOwnerUsername, string idOfMessageToDelete)
		{
			var deleteResult = await _repositoryProvider.DeleteMessageFromPublicMessageThread(ct, threadOwnerUsername, idOfMessageToDelete);
			// This is published only after the delete returns without throwing.
			_publicMessageDeletedSubject.OnNext(idOfMessageToDelete);
			return deleteResult;
		}
		
		public IObservable<MessageData[]> ObserveIncomingConversationMessages()
		{
			// This hides empty batches. For example, a Since call that finds no new messages
			// publishes an empty array that subscribers never receive.
			return _incomingConversationMessagesSubject
				.Where(incomingConversationMessages => incomingConversationMessages.Any());
		}

		public IObservable<string[]> ObserveConversationDeleted()
		{
			return _conversationsDeletedSubject;
		}

		public IObservable<string> ObservePublicMessageDeleted()
		{
			return _publicMessageDeletedSubject;
		}

		/// <summary>
		/// Flattens all pages into one batch. For example, pages holding 3 and 2 messages produce a
		/// single array of 5, published once.
		/// </summary>
		void UpdateIncomingConversationMessages(params MessagesData[] messagePages)
		{
			var messages = messagePages
				.SelectMany(page => page.Messages)
				.ToArray();

			UpdateIncomingConversationMessages(messages);
		}

		/// <summary>
		/// Calls with a single MessageData, such as PostPrivateConversationMessage, resolve to this
		/// overload rather than the page overload.
		/// </summary>
		void UpdateIncomingConversationMessages(params MessageData[] messages)
		{
			_incomingConversationMessagesSubject.OnNext(messages);
		}

		/// <summary>
		/// After this, the subjects are disposed, so observers stop receiving values.
		/// </summary>
		public void Dispose()
		{
			_subscriptions.Dispose();
		}
	}
}
