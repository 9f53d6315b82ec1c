using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The reading lists job through the reading list service (as the reading list and "add to
	/// reading lists" pages call it), for a new user: create a list, add stories, rename, read it
	/// back, remove a story, delete the list; each change is announced (the creation too, issue
	/// 14.9, so that the new list shows where lists are listed).
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ReadingListTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ReadingListTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		/// <summary>
		/// The lists and list pages read again on a change under this policy
		/// (ReadingListDetailsPageViewModel's refresh trigger), not from the query cache.
		/// </summary>
		private static async Task<T> Reread<T>(Func<Task<T>> read)
		{
			using (new QueryCacheTransaction(CachePolicy.DoNotUseCacheAndCacheResponse))
			{
				return await read();
			}
		}

		[Fact]
		public async Task AList_IsCreatedFilledRenamedEmptiedAndDeleted()
		{
			await Session.SignUpNew(_core);
			var lists = _core.Resolve<IReadingListService>();
			var changes = new List<Unit>();

			using (lists.ObserveReadingListsChanged().Subscribe(changes.Add))
			{
				var list = await lists.Create(_ct, "Beach reads");
				await lists.AddStoriesToReadingLists(_ct, new[] { "101", "104" }, new[] { list.Id });
				await lists.Rename(_ct, list.Id, "Holiday reads");
				var filled = await lists.GetStories(_ct, list.Id);
				var mine = await lists.GetForCurrentUser(_ct);
				await lists.DeleteStories(_ct, list.Id, "101");
				var emptied = await Reread(() => lists.GetStories(_ct, list.Id));
				await lists.Delete(_ct, list.Id);
				var left = await Reread(() => lists.GetForCurrentUser(_ct));

				Assert.Equal(new[] { "101", "104" }, filled.Stories.Select(s => s.Id).OrderBy(id => id));
				Assert.Equal("Holiday reads", Assert.Single(mine.Lists).Name);
				Assert.Equal(new[] { "104" }, emptied.Stories.Select(s => s.Id));
				Assert.Empty(left.Lists);
			}

			Assert.Equal(5, changes.Count);
		}
	}
}
