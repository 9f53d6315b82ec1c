using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The news job through the news and notifications services (as the news page, the menu's
	/// unread badge and the polling call them): the feed of followed writers, a user's
	/// notifications with their unread count, marking them read, and reading only the newer ones.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class NewsTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public NewsTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task TheFeed_ShowsWhatFollowedWritersDid()
		{
			await Session.SignUpNew(_core);
			await _core.Resolve<IProfileService>().FollowUser(_ct, "alice_writes");

			var feed = await _core.Resolve<INewsService>().GetFeeds(_ct, 5);

			Assert.NotEmpty(feed.Feeds);
			Assert.True(feed.Feeds.Length <= 5);
			Assert.Contains(feed.Feeds, f => f.Type == FeedDataType.Upload && f.Data.Story.User.Username == "alice_writes");
		}

		[Fact]
		public async Task Notifications_CountTheUnread_MarkThemRead_AndReadOnlyTheNewerOnes()
		{
			var writer = await Session.SignUpNew(_core);
			var reader = await Session.SignUpNew(_core);
			var notifications = _core.Resolve<INotificationsService>();
			var hasUnread = new List<bool>();
			await _core.Resolve<IProfileService>().FollowUser(_ct, writer);

			await Session.SignIn(_core, writer);
			using (notifications.GetAndObserveHasUnreadNotifications().Subscribe(hasUnread.Add))
			{
				await notifications.GetAndUpdateLatestNotificationAndUnreadCount(_ct);
				var follow = (await notifications.GetNotifications(_ct)).Feed;
				var latestId = await notifications.GetAndObserveLatestNotificationId().FirstAsync(_ct);
				var marked = await notifications.SafeMarkAllNotificationsAsRead(_ct, true);
				var markedAgain = await notifications.SafeMarkAllNotificationsAsRead(_ct, true);

				await Session.SignIn(_core, reader);
				await _core.Resolve<IProfileService>().PostPublicMessage(_ct, writer, "Thanks for the follow-back?");
				await Session.SignIn(_core, writer);
				var since = await notifications.GetNotificationsSince(_ct, latestId);

				Assert.Equal(FeedDataType.Follow, Assert.Single(follow).Type);
				Assert.Equal(reader, follow[0].Data.Follower.Username);
				Assert.Equal(follow[0].Id, latestId);
				Assert.Equal(new[] { true, false }, new[] { marked, markedAgain });
				Assert.Equal(FeedDataType.Message, Assert.Single(since.SelectMany(p => p.Feed)).Type);
			}

			Assert.Equal(new[] { false, true, false }, hasUnread);
		}

		/// <summary>
		/// The Notifications tab marks them read as it goes away, with the token of a view model
		/// that is being disposed: the mark still reaches the server and clears the count.
		/// </summary>
		[Fact]
		public async Task MarkingRead_AsTheListGoesAway_ReachesTheServer()
		{
			var writer = await Session.SignUpNew(_core);
			await Session.SignUpNew(_core);
			await _core.Resolve<IProfileService>().FollowUser(_ct, writer);
			await Session.SignIn(_core, writer);
			var notifications = _core.Resolve<INotificationsService>();
			await notifications.GetNotifications(_ct);

			using (var goneAway = new CancellationTokenSource())
			{
				goneAway.Cancel();
				await notifications.SafeMarkAllNotificationsAsRead(goneAway.Token, true);
			}

			Assert.Equal(0, await notifications.GetAndObserveUnreadNotificationsCount().FirstAsync());
			Assert.Equal(0, (await notifications.GetNotifications(_ct)).UnreadTotal);
		}
	}
}
