using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The messages job through the messages service (as the inbox and conversation pages call
	/// it), between two new users: a message sent by one shows in the other's inbox and
	/// conversation; a reply reaches the first through the "since" read the conversation polls
	/// with; deleting the conversation empties the inbox.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class MessagesTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public MessagesTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task AMessage_ReachesTheOthersInbox_AndTheReplyComesBackSinceTheLastSeen()
		{
			var sender = await Session.SignUpNew(_core);
			var recipient = await Session.SignUpNew(_core);
			var messages = _core.Resolve<IMessagesService>();
			var incoming = new List<MessageData[]>();

			await Session.SignIn(_core, sender);
			var sent = await messages.PostPrivateConversationMessage(_ct, recipient, "Hello from the harbour.");

			await Session.SignIn(_core, recipient);
			var inbox = await messages.GetInboxMessages(_ct);
			var conversation = await messages.GetPrivateConversationMessages(_ct, sender);
			await messages.PostPrivateConversationMessage(_ct, sender, "Hello back.");

			await Session.SignIn(_core, sender);
			MessagesData[] since;
			using (messages.ObserveIncomingConversationMessages().Subscribe(incoming.Add))
			{
				since = await messages.GetPrivateConversationMessagesSince(_ct, recipient, sent.Id);
			}
			await messages.DeletePrivateConversation(_ct, recipient);
			var emptied = await messages.GetInboxMessages(_ct, ignoreCache: true);

			var thread = Assert.Single(inbox.Threads);
			Assert.Equal(new object[] { sender, "Hello from the harbour.", true }, new object[] { thread.User.Name, thread.RecentMessage.Body, thread.HasUnread });
			Assert.Equal(new[] { "Hello from the harbour." }, conversation.Messages.Select(m => m.Body));
			Assert.Equal(new[] { "Hello back." }, since.SelectMany(p => p.Messages).Select(m => m.Body));
			Assert.Equal(new[] { "Hello back." }, Assert.Single(incoming).Select(m => m.Body));
			Assert.Empty(emptied.Threads);
		}
	}
}
