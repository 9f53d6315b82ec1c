using System;
using System.IO;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Pages.Profile;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Profile;
using Solridex.Views.Pages.Story;
using Windows.Storage;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The people jobs (profile, messages, news) through the running program, signed in as
	/// clara_reads, each reached as the app reaches it (its activities controller), read and
	/// tapped through the bound values of the page shown, and compared with a second read of the
	/// story server where the job does.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class PeopleJobTests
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

		/// <summary>Issue 16.1: a story's user is read by its login ("name"), so one's own story is the current user's.</summary>
		[Fact]
		public async Task StoryDetails_OwnStory_IsTheCurrentUsers()
		{
			var container = await SignedIn();
			var story = await container.GetInstance<IStoryService>().GetStory(_ct, "104");

			await container.GetInstance<IViewActivitiesController>().ShowStory(_ct, story).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<StoryPage>();

			await RunningProgram.Until(page.ViewModel, "IsCurrentUser", v => Equals(v, true));
		}

		/// <summary>Issue 16.3: a picked picture is sent with its bytes and becomes the avatar.</summary>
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

		private async Task<IServiceLocator> SignedIn()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			return await _program.Container();
		}

		private async Task<object> ShowProfile(string username)
		{
			var container = await SignedIn();
			await container.GetInstance<IViewActivitiesController>().ShowProfile(_ct, username).WaitAsync(RunningProgram.Timeout);
			var page = await _program.WaitForPage<ProfilePage>();
			await RunningProgram.Until(page.ViewModel, "Username", v => Equals(v, username));
			return page.ViewModel;
		}

		private async Task<string> Avatar(string username) =>
			(string)JsonNode.Parse(await Http.GetStringAsync(_server.BaseUri + "/api/v3/users/" + username))["avatar"];
	}
}
