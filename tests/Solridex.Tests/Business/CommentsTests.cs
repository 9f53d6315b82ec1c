/*
 * Runs in the server collection: each test instance builds its own core container, signs up a new
 * reader and drives ICommentsService, and Dispose signs out before disposing the container. The
 * first test posts a part comment and an inline comment on part 1041 and checks where each reads
 * back. The second follows a top comment's local reply count and change notices through two
 * replies and two deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The comments job through the comments service (as the part, inline and reply comment pages
	/// call it): comments posted on a part and on a paragraph read back, the reader's paragraph
	/// counts, and the reply counts and change notices the service keeps locally.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class CommentsTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public CommentsTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task CommentsOnAPartAndAParagraph_AreReadBack()
		{
			var me = await Session.SignUpNew(_core);
			var comments = _core.Resolve<ICommentsService>();
			var paragraph = (await _core.Resolve<IStoryService>().GetStoryPartParagraphs(_ct, "105", "1041"))[0];

			// The body has spaces around it; the check below expects it back trimmed.
			var posted = await comments.PostPartComment(_ct, "1041", "  Never staying in room 9.  ");
			// With start 0 and 4, the highlighted text read back must be the paragraph's first
			// four characters.
			var inline = await comments.PostInlineComment(_ct, "1041", paragraph.Id, "This line!", 0, 4);
			var partComments = await comments.GetPartComments(_ct, "1041");
			var paragraphComments = await comments.GetInlineComments(_ct, "1041", paragraph.Id);
			// Paragraphs are read again so the inline comment shows in the first paragraph's
			// CommentCount.
			var reread = await _core.Resolve<IStoryService>().GetStoryPartParagraphs(_ct, "105", "1041");

			Assert.Equal(posted.CommentId, partComments.Items.First().CommentId);
			Assert.Equal(new object[] { "Never staying in room 9.", me }, new object[] { partComments.Items[0].Body, partComments.Items[0].Author.AuthorName });
			Assert.DoesNotContain(partComments.Items, c => c.CommentId == inline.CommentId);
			Assert.Equal(inline.CommentId, Assert.Single(paragraphComments.Items).CommentId);
			Assert.Equal(paragraph.Text.Substring(0, 4), paragraphComments.Items[0].HighlightedText);
			Assert.Equal(1, reread[0].CommentCount);
			Assert.Equal(1, (await comments.GetInlineCommentCountByParagraph(_ct, "1041"))[paragraph.Id]);
		}

		[Fact]
		public async Task Replies_RaiseAndLowerTheParentsLocalCount_AndDeletingTheCommentDropsIt()
		{
			await Session.SignUpNew(_core);
			var comments = _core.Resolve<ICommentsService>();
			var counts = new List<int>();
			// Records the first value the reply-count observable gives at the moment of the call.
			async Task Count(string id) => counts.Add(await comments.GetAndObserveReplyCount(id).FirstAsync());

			var top = await comments.PostPartComment(_ct, "1071", "Lovely.");
			await comments.GetPartComments(_ct, "1071");
			// The changes are delivered on the background scheduler: the first four are awaited.
			var changes = comments.GetAndObserveLocalCommentChanges().Take(4).ToArray().ToTask();
			await Count(top.CommentId);
			var first = await comments.PostReply(_ct, top.CommentId, "Agreed.");
			await Count(top.CommentId);
			await comments.PostReply(_ct, top.CommentId, "Me too.");
			await Count(top.CommentId);
			await comments.DeleteComment(_ct, first);
			await Count(top.CommentId);
			// Read after the first reply is deleted, so only the second reply is expected.
			var withReplies = await comments.GetCommentWithReplies(_ct, top.CommentId);
			await comments.DeleteComment(_ct, top);
			await Count(top.CommentId);
			// Waits at most ten seconds for the four notices and fails the test on a timeout.
			var seen = await changes.WaitAsync(TimeSpan.FromSeconds(10));

			Assert.Equal(new[] { "Me too." }, withReplies.Replies.Select(r => r.Body));
			// Traced: 0 before any reply, 1 and 2 after the two replies, 1 after deleting the
			// first reply, 0 after deleting the top comment.
			Assert.Equal(new[] { 0, 1, 2, 1, 0 }, counts);
			// The two replies target the Replies list; the two deletes carry no target list and
			// name the deleted comment in Removed.
			Assert.Equal(new CommentListType?[] { CommentListType.Replies, CommentListType.Replies, null, null }, seen.Select(c => c.TargetList));
			Assert.Equal(new[] { first.CommentId }, seen[2].Removed);
			Assert.Equal(new[] { top.CommentId }, seen[3].Removed);
		}
	}
}
