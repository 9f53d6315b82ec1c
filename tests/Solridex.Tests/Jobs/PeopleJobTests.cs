using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Messages;
using Solridex.Presentation.Content.News;
using Solridex.Presentation.Content.Profile;
using Solridex.Presentation.Content.Settings;
using Solridex.Presentation.Extensions;
using Solridex.Presentation.Pages.Profile;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.Messages;
using Solridex.Views.Pages.News;
using Solridex.Views.Pages.Profile;
using Solridex.Views.Pages.Settings;
using Solridex.Views.Pages.Story;
using Windows.Storage;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The people jobs (profile, messages, news) through the running program, signed in as
	/// clara_reads, each reached as the app reaches it (its activities controller), read and
	/// tapped through the bound values of the page shown, and compared with a second read of the
	/// story server where the job does. Each test ends back on Discover.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class PeopleJobTests : IAsyncLifetime
	{
		private static readonly HttpClient Http = new HttpClient();

		private readonly StoryHubServer _server;
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public PeopleJobTests(StoryHubServer server, RunningProgram program)
		{
			_server = server;
			_program = program;
		}

		public Task InitializeAsync() => Task.CompletedTask;

		public async Task DisposeAsync()
		{
			await (await _program.SignedIn()).GetInstance<IViewActivitiesController>().ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>A story's user is read by its login ("name"), so one's own story is the current user's.</summary>
		[Fact]
		public async Task StoryDetails_OwnStory_IsTheCurrentUsers()
		{
			var container = await _program.SignedIn();
			var story = await container.GetInstance<IStoryService>().GetStory(_ct, "104");

			await container.GetInstance<IViewActivitiesController>().ShowStory(_ct, story).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<StoryPage>();

			await RunningProgram.Until(page.ViewModel, "IsCurrentUser", v => Equals(v, true));
		}

		/// <summary>A picked picture is sent with its bytes and becomes the avatar.</summary>
		[Fact]
		public async Task ChangePicture_WithAPickedFile_ChangesTheAvatar()
		{
			var page = await ShowProfile("clara_reads");
			var before = await Avatar("clara_reads");
			var path = Path.Combine(_server.DataFolder, "picked.png");
			await File.WriteAllBytesAsync(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
			var file = await StorageFile.GetFileFromPathAsync(path).AsTask();

			using (var timeout = new CancellationTokenSource(RunningProgram.Timeout))
			{
				await ((ProfilePageViewModel)page).ContinueFileOpenPicker(timeout.Token, new[] { file });
			}

			Assert.NotEqual(before, await Avatar("clara_reads"));
		}

		/// <summary>
		/// The edit profile page of a reader whose gender is not given, opened without an edit, is
		/// not different from the saved profile.
		/// </summary>
		[Fact]
		public async Task EditProfile_OpenedWithoutAnEdit_IsNotDifferentFromTheSavedProfile()
		{
			var container = await _program.SignedIn();
			var profile = container.GetInstance<IProfileService>();
			// "X" is what the page saves for a gender not given.
			await profile.UpdateProfile(_ct, gender: "X");
			try
			{
				await container.GetInstance<IViewActivitiesController>().ShowEditProfile(_ct).WaitAsync(RunningProgram.Timeout);
				var page = await _program.WaitForPage<EditProfilePage>();
				await RunningProgram.Bind(page.ViewModel, "Content");
				var item = (EditProfileItemViewModel)await RunningProgram.UntilValue(page.ViewModel, "Content", v => v is EditProfileItemViewModel e && e.User.Gender == "");

				Assert.False(await item.GetAndObserveIsDifferentFromCurrentUser().FirstAsync().ToTask().WaitAsync(RunningProgram.Timeout));
			}
			finally
			{
				await profile.UpdateProfile(_ct, gender: "F");
			}
		}

		/// <summary>A user list built while no reader is signed in leaves out no user.</summary>
		[Fact]
		public async Task UserList_BuiltWhileSignedOut_LeavesOutNoUser()
		{
			var container = await _program.SignedIn();
			var auth = container.GetInstance<IAuthenticationService>();
			await container.GetInstance<IViewActivitiesController>().ShowFollow(_ct, "alice_writes", true).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<FollowPage>();
			var followers = (FollowersViewModel)await RunningProgram.Until(page.ViewModel, "FollowersViewModel", v => v != null);
			var users = (await container.GetInstance<IProfileService>().GetFollowers(_ct, "alice_writes")).Users;
			Assert.Contains("clara_reads", users.Select(u => u.Username));

			await auth.Logout(_ct);
			try
			{
				var items = await followers.CreateUserItems(_ct, users);

				Assert.Equal(users.Select(u => u.Username), items.Select(i => i.User.Username));
			}
			finally
			{
				await auth.Login(_ct, "clara_reads", "readwrite1");
			}
		}

		/// <summary>A public thread with a reply reads again (a reply's isOffensive is a number).</summary>
		[Fact]
		public async Task PublicThread_WithAReply_ShowsTheMessageAndTheReply()
		{
			var container = await _program.SignedIn();
			var posted = await container.GetInstance<IProfileService>().PostPublicMessage(_ct, "dan_ink", "A thread to answer " + Guid.NewGuid().ToString("N"));
			var id = posted.Id.ToString();
			await container.GetInstance<IMessagesService>().PostReplyToPublicMessageThread(_ct, "An answer.", "dan_ink", id);

			await container.GetInstance<IViewActivitiesController>().ShowPublicMessageThread(_ct, "dan_ink", id).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<PublicMessageThreadPage>();

			var replies = await Items<ThreadMessageViewModel>(page.ViewModel, "Items", l => l.Length > 0);
			var parent = (ThreadMessageViewModel)await RunningProgram.Until(page.ViewModel, "ParentMessage", v => v != null);
			Assert.Equal(posted.Body, parent.Message.Body);
			Assert.Equal(new[] { "An answer." }, replies.Select(r => r.Message.Body));
		}

		/// <summary>
		/// The Notifications tab lists the board post (a private message is not a
		/// notification), marks them read on the server as it shows them, and leaving it turns the
		/// unread marker off.
		/// </summary>
		[Fact]
		public async Task Notifications_ShownThenLeft_AreReadAndTheMarkerGoesOff()
		{
			var container = await _program.SignedIn();
			var body = "Ben was here " + Guid.NewGuid().ToString("N");
			await Hub(HttpMethod.Post, "api/v3/users/bookworm_ben/inbox/clara_reads", "bookworm_ben", "{\"body\":\"A private word.\"}");
			await Hub(HttpMethod.Post, "v4/users/clara_reads/messages", "bookworm_ben", "{\"message\":\"" + body + "\"}");

			await container.GetInstance<IViewActivitiesController>().ShowNews(_ct).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<NewsPage>();
			await RunningProgram.Write(page.ViewModel, "CurrentNewsItem", NewsMode.Notifications);
			var items = await Items<ParentedNotificationItem>(page.ViewModel, "Notifications.Items", l => l.Any(i => i.Content.Data?.Message?.Body == body));
			await Until(async () => (int)(await Hub(HttpMethod.Get, "api/v3/users/clara_reads/notifications", "clara_reads"))["unreadTotal"] == 0);

			Assert.True(await RunningProgram.Tap(page.ViewModel, "NavigateBack"));
			var notifications = container.GetInstance<INotificationsService>();
			await Until(async () => await notifications.GetAndObserveUnreadNotificationsCount().FirstAsync() == 0);

			Assert.DoesNotContain(items, i => i.Content.Data?.Message?.Body == "A private word.");
		}

		private async Task<object> ShowProfile(string username)
		{
			var container = await _program.SignedIn();
			await container.GetInstance<IViewActivitiesController>().ShowProfile(_ct, username).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<ProfilePage>();
			await RunningProgram.Until(page.ViewModel, "Username", v => Equals(v, username));
			return page.ViewModel;
		}

		private async Task<string> Avatar(string username) =>
			(string)(await Hub(HttpMethod.Get, "api/v3/users/" + username))["avatar"];

		/// <summary>
		/// The items of a paged list (an async value) once loaded and <paramref name="ok"/>, bound
		/// as the view's presenter binds it (ViewInitialized) and read by index as a list view reads.
		/// </summary>
		private static async Task<T[]> Items<T>(object viewModel, string path, Func<T[], bool> ok)
		{
			var value = await RunningProgram.Bind(viewModel, path);
			var items = new T[0];
			await Until(async () => ok(items = await RunningProgram.OnUiThread(() =>
				((dynamic)value).CurrentFullState.ValueContext?.Value is IList list ? list.Cast<T>().ToArray() : new T[0])));
			return items;
		}

		private static async Task Until(Func<Task<bool>> ok)
		{
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			while (!await ok())
			{
				Assert.True(DateTime.UtcNow < deadline, "the condition stayed false");
				await Task.Delay(200);
			}
		}

		/// <summary>A request to the story server as <paramref name="asUser"/> (a session of its own), or anonymous.</summary>
		private async Task<JsonNode> Hub(HttpMethod method, string path, string asUser = null, string json = null)
		{
			var request = new HttpRequestMessage(method, _server.BaseUri + "/" + path);
			if (asUser != null)
			{
				var session = await Http.PostAsync(_server.BaseUri + "/v4/sessions?type=solridex&password=readwrite1&username=" + asUser, null);
				request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", (string)JsonNode.Parse(await session.Content.ReadAsStringAsync())["token"]);
			}
			if (json != null)
			{
				request.Content = new StringContent(json, Encoding.UTF8, "application/json");
			}
			return JsonNode.Parse(await (await Http.SendAsync(request)).Content.ReadAsStringAsync());
		}
	}
}
