using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Messaging;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Story;
using Solridex.Presentation.Entities;
using Solridex.Presentation.Pages.GetStarted;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Authentication;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.GetStarted;
using Solridex.Views.Pages.Library;
using Solridex.Views.Pages.Profile;
using Solridex.Views.Pages.ReadingList;
using Solridex.Views.Pages.Story;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Xunit;
using Xunit.Sdk;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The library jobs through the running program, signed in as clara_reads, whose
	/// seed library holds 101, 103 and 105: each page reached as the app reaches it (its activities
	/// controller, or a tap on the page shown), read and tapped through its bound values, dialogs
	/// answered by their buttons, and compared with a second read of the server. A job that
	/// changes the library does it on a story outside the seed library (added on the server and
	/// the device first) and takes it off the server again; new reading lists are deleted. Each
	/// test ends back on Discover.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class LibraryJobTests : IAsyncLifetime
	{
		private const string User = "clara_reads";
		private static readonly string[] SeedLibrary = { "101", "103", "105" };

		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public LibraryJobTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		public Task InitializeAsync() => Task.CompletedTask;

		/// <summary>
		/// Goes back (the pages' back command, out of manage mode first) until Discover shows, so
		/// no page of these jobs stays beneath it; else shows Discover.
		/// </summary>
		public async Task DisposeAsync()
		{
			var container = await SignedIn();
			var shown = await _program.WaitForPage<Windows.UI.Xaml.Controls.Page>();
			for (var i = 0; i < 10 && !(shown.Page is DiscoverPage); i++)
			{
				var left = shown.ViewModel;
				if (Equals(await RunningProgram.Read(left, "IsInManageMode"), true))
				{
					await RunningProgram.Tap(left, "ToggleManageMode");
				}
				await RunningProgram.Tap(left, "NavigateBack");
				var deadline = DateTime.UtcNow.AddSeconds(5);
				while ((shown = await _program.WaitForPage<Windows.UI.Xaml.Controls.Page>()).ViewModel == left && DateTime.UtcNow < deadline)
				{
					await Task.Delay(100);
				}
			}
			if (!(shown.Page is DiscoverPage))
			{
				await container.GetInstance<IViewActivitiesController>().ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
			}
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>librarylist: the library synced at sign-in shows the server's library, each story with a cover.</summary>
		[Fact]
		public async Task LibraryList_ShowsTheServersLibrary_WithCovers()
		{
			var container = await SignedIn();
			var server = await container.GetInstance<IRepositoryProvider>().ExecuteNoCache(_ct, (ct, repo) => repo.GetStoriesInLibrary(ct, User));
			var page = await ShowLibrary(container);

			var items = await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Count >= SeedLibrary.Length);

			Assert.Equal(server.StoriesInLibrary.Select(s => s.Id).OrderBy(id => id), items.Select(RunningProgram.Id).OrderBy(id => id));
			foreach (var item in items)
			{
				await RunningProgram.Until(item, "Cover", v => v is string cover && cover.Length > 0);
			}
		}

		/// <summary>libraryopen: a story chosen in the library opens in the reader.</summary>
		[Fact]
		public async Task LibraryOpen_ReadsTheStoryChosen()
		{
			var page = await ShowLibrary(await SignedIn());
			var item = (await RunningProgram.Items(page, "LibraryListContent.Items")).First(i => RunningProgram.Id(i) == "101");

			await RunningProgram.TapWhenEnabled(page, "SelectStory", item);

			var reader = (await _program.WaitForPage<StoryReadingPage>()).ViewModel;
			var parts = await RunningProgram.Items(reader, "Items");
			Assert.All(parts.OfType<StoryPartItemViewModel>(), part => Assert.Equal("101", part.StoryId));
			Assert.NotEmpty(parts.OfType<StoryPartItemViewModel>());
		}

		/// <summary>librarymanage: a story selected in manage mode and archived leaves the list for the server's archive.</summary>
		[Fact]
		public async Task LibraryManage_ArchivesTheSelectedStory()
		{
			var container = await SignedIn();
			await InLibrary(container, "102");
			try
			{
				var page = await ShowLibrary(container);
				await ManageLibrary(page);
				await RunningProgram.TapWhenEnabled(page, "SelectStory", (await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Any(i => RunningProgram.Id(i) == "102"))).First(i => RunningProgram.Id(i) == "102"));
				await RunningProgram.TapWhenEnabled(page, "Archive");
				await Answer(true);

				await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Count > 0 && l.All(i => RunningProgram.Id(i) != "102"));
				var archive = await container.GetInstance<IRepositoryProvider>().ExecuteNoCache(_ct, (ct, repo) => repo.GetStoriesInArchive(ct, User));
				Assert.Contains(archive.StoriesInArchive, s => s.Id == "102");
			}
			finally
			{
				await container.GetInstance<IRepositoryProvider>().DeleteStoriesFromArchive(_ct, User, false, "102");
			}
		}

		/// <summary>libraryarchive: the archive tab lists the stories archived, not the library.</summary>
		[Fact]
		public async Task LibraryArchive_ListsTheArchivedStories()
		{
			var container = await SignedIn();
			var story = await InLibrary(container, "107");
			await container.GetInstance<ILibraryService>().Archive(_ct, story);
			try
			{
				var page = await ShowLibrary(container);
				await RunningProgram.Write(page, "CurrentLibraryMode", LibraryMode.Archive);

				var archived = await RunningProgram.Items(page, "ArchiveListContent.Items", l => l.Any(i => RunningProgram.Id(i) == "107"));

				Assert.DoesNotContain(archived, i => SeedLibrary.Contains(RunningProgram.Id(i)));
				await RunningProgram.Write(page, "CurrentLibraryMode", LibraryMode.Library);
			}
			finally
			{
				await container.GetInstance<IRepositoryProvider>().DeleteStoriesFromArchive(_ct, User, false, "107");
			}
		}

		/// <summary>librarydelete: a story selected in manage mode and deleted leaves the list; the others stay.</summary>
		[Fact]
		public async Task LibraryDelete_RemovesTheSelectedStoryOnly()
		{
			var container = await SignedIn();
			await InLibrary(container, "108");
			try
			{
				var page = await ShowLibrary(container);
				await ManageLibrary(page);
				await RunningProgram.TapWhenEnabled(page, "SelectStory", (await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Any(i => RunningProgram.Id(i) == "108"))).First(i => RunningProgram.Id(i) == "108"));
				await RunningProgram.TapWhenEnabled(page, "Delete");
				await Answer(true);

				var left = await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Count > 0 && l.All(i => RunningProgram.Id(i) != "108"));
				Assert.Equal(SeedLibrary, left.Select(RunningProgram.Id).OrderBy(id => id));
			}
			finally
			{
				await container.GetInstance<IRepositoryProvider>().RemoveStoriesFromLibrary(_ct, User, "108");
			}
		}

		/// <summary>libraryaddto: a reading list created on "Add to" shows in its lists, and takes the story selected.</summary>
		[Fact]
		public async Task LibraryAddTo_ACreatedList_ShowsAndTakesTheStory()
		{
			var container = await SignedIn();
			var name = "Add to " + Guid.NewGuid().ToString("N").Substring(0, 8);
			var page = await ShowLibrary(container);
			await ManageLibrary(page);
			await RunningProgram.TapWhenEnabled(page, "SelectStory", (await RunningProgram.Items(page, "LibraryListContent.Items")).First(i => RunningProgram.Id(i) == "101"));
			await RunningProgram.TapWhenEnabled(page, "AddTo");
			var add = (await _program.WaitForPage<AddToReadingListsPage>()).ViewModel;
			await RunningProgram.Items(add, "Items");
			await RunningProgram.TapWhenEnabled(add, "Create");
			await Answer(true, name);

			var created = (await RunningProgram.Items(add, "Items", l => l.Any(i => Equals(Read(i, "Name"), name)))).Cast<ReadingListData>().First(l => l.Name == name);
			try
			{
				var selected = (IList)await RunningProgram.Read(add, "SelectedLists");
				await RunningProgram.OnUiThread(() => { selected.Add(created); return 0; });
				await RunningProgram.TapWhenEnabled(add, "Submit");
				await _program.WaitForPage<LibraryPage>();

				Assert.Contains((await container.GetInstance<IReadingListService>().GetStories(_ct, created.Id)).Stories, s => s.Id == "101");
			}
			finally
			{
				await container.GetInstance<IReadingListService>().Delete(_ct, created.Id);
			}
		}

		/// <summary>ownreadinglists: a reading list created on the profile's lists tab shows there.</summary>
		[Fact]
		public async Task OwnReadingLists_ACreatedList_Shows()
		{
			var container = await SignedIn();
			var name = "Own " + Guid.NewGuid().ToString("N").Substring(0, 8);
			await container.GetInstance<IViewActivitiesController>().ShowProfile(_ct, User).WaitAsync(RunningProgram.Timeout);
			var profile = (await _program.WaitForPage<ProfilePage>()).ViewModel;
			await RunningProgram.Until(profile, "IsCurrentUser", v => Equals(v, true));
			await RunningProgram.Write(profile, "TabIndex", 2);
			var tab = await RunningProgram.Until(profile, "UserProfileReadingListsViewModel", v => v != null);
			await RunningProgram.Items(tab, "Items", _ => true);
			await RunningProgram.TapWhenEnabled(tab, "CreateReadingList");
			await Answer(true, name);

			var shown = await RunningProgram.Items(tab, "Items", l => l.Any(i => Equals(Read(i, "Item.Name"), name)));

			await container.GetInstance<IReadingListService>().Delete(_ct, ((ReadingListData)Read(shown.First(i => Equals(Read(i, "Item.Name"), name)), "Item")).Id);
		}

		/// <summary>addlibrarystories: library stories added on a list's "Add stories" page show on its details page.</summary>
		[Fact]
		public async Task AddLibraryStories_ShowOnTheListsDetails()
		{
			var container = await SignedIn();
			var lists = container.GetInstance<IReadingListService>();
			var list = await lists.Create(_ct, "Stories " + Guid.NewGuid().ToString("N").Substring(0, 8));
			try
			{
				var controller = container.GetInstance<IViewActivitiesController>();
				await controller.ShowReadingListDetails(_ct, list).WaitAsync(RunningProgram.Timeout);
				var details = (await _program.WaitForPage<ReadingListDetailsPage>()).ViewModel;
				await RunningProgram.Items(details, "Items", _ => true);
				await RunningProgram.TapWhenEnabled(details, "Show_AddStories", list);
				var add = (await _program.WaitForPage<AddStoriesPage>()).ViewModel;
				var library = await RunningProgram.Items(add, "Items", l => l.Count >= SeedLibrary.Length);
				var selected = (IList)await RunningProgram.Read(add, "SelectedStories");
				await RunningProgram.OnUiThread(() => { selected.Add(library.First(s => RunningProgram.Id(s) == "103")); return 0; });
				await RunningProgram.TapWhenEnabled(add, "Submit");
				await _program.WaitForPage<ReadingListDetailsPage>();

				await RunningProgram.Items(details, "Items", l => l.Any(i => RunningProgram.Id(i) == "103"));
			}
			finally
			{
				await lists.Delete(_ct, list.Id);
			}
		}

		/// <summary>librarysync: a story added to the library on the server (another device) shows after RefreshLibrary.</summary>
		[Fact]
		public async Task LibrarySync_AStoryAddedOnTheServer_ShowsAfterRefresh()
		{
			var container = await SignedIn();
			var server = container.GetInstance<IRepositoryProvider>();
			var page = await ShowLibrary(container);
			await RunningProgram.Items(page, "LibraryListContent.Items");
			await server.AddStoriesToLibrary(_ct, User, "104");
			try
			{
				await RunningProgram.TapWhenEnabled(page, "RefreshLibrary");

				await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Any(i => RunningProgram.Id(i) == "104"));
			}
			finally
			{
				await server.RemoveStoriesFromLibrary(_ct, User, "104");
				await container.GetInstance<ILibraryService>().Refresh(_ct);
			}
		}

		/// <summary>storydownload: each story of the library synced at sign-in is downloaded.</summary>
		[Fact]
		public async Task StoryDownload_EachLibraryStory_IsSynced()
		{
			var page = await ShowLibrary(await SignedIn());

			foreach (var item in (await RunningProgram.Items(page, "LibraryListContent.Items", l => l.Count >= SeedLibrary.Length)).Where(i => SeedLibrary.Contains(RunningProgram.Id(i))))
			{
				await RunningProgram.Until(item, "IsSynced", v => Equals(v, true));
			}
		}

		/// <summary>
		/// signingetstarted: from Discover, clara_reads signs out; a new reader
		/// signs up on the Authentication page, on a device where get started was not shown yet,
		/// picks three stories, which fill the library, and goes on past the sign-in; then
		/// clara_reads signs in again through the login form.
		/// </summary>
		[Fact]
		public async Task GetStarted_ThreeStoriesPicked_FillTheLibrary()
		{
			var container = await SignedIn();
			var controller = container.GetInstance<IViewActivitiesController>();
			var auth = container.GetInstance<IAuthenticationService>();
			await controller.ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
			await _program.WaitForPage<DiscoverPage>();
			await container.GetInstance<ISettingsService<string>>().SetValue("GetStartedShown", false).FirstOrDefaultAsync();
			// Only Discover stays open, as for a reader who just signed in: the pages other tests
			// left in the stack would each ask for a sign-in of their own.
			foreach (var left in (await controller.GetAndObserveStack().FirstAsync()).GlobalStack.Where(i => i.Activity.Name != "Discover"))
			{
				await left.Context.Abort(CancellationToken.None);
			}
			await auth.Logout(_ct);
			try
			{
				await RunningProgram.Shown(controller, "Authentication", true);
				var signUp = await RunningProgram.Until((await _program.WaitForPage<AuthenticationPage>()).ViewModel, "SignUpViewModel", v => v != null);
				var name = "g" + Guid.NewGuid().ToString("N").Substring(0, 12);
				await RunningProgram.Write(signUp, "Username", name);
				await RunningProgram.Write(signUp, "Email", name + "@example.org");
				await RunningProgram.Write(signUp, "Password", "readwrite1");
				await RunningProgram.TapWhenEnabled(signUp, "SignUp");
				await RunningProgram.Shown(controller, "GetStarted", true);
				var getStarted = (await _program.WaitForPage<GetStartedPage>()).ViewModel;
				var picks = (await RunningProgram.Items(getStarted, "Items", l => l.Count >= 3)).Take(3).Cast<RecommendedStoryViewModel>().ToArray();
				foreach (var pick in picks)
				{
					await RunningProgram.TapWhenEnabled(getStarted, "ToggleSelectStory", pick);
				}
				await RunningProgram.TapWhenEnabled(getStarted, "AddToLibrary");

				await RunningProgram.Shown(controller, "GetStarted", false);
				await _program.WaitForPage<DiscoverPage>();
				Assert.Equal(picks.Select(p => p.Story.Id).OrderBy(id => id), (await container.GetInstance<ILibraryService>().GetStories(_ct)).Select(s => s.Id).OrderBy(id => id));
			}
			finally
			{
				await auth.Logout(_ct);
				try
				{
					await RunningProgram.Shown(controller, "Authentication", true);
					var login = await RunningProgram.Until((await _program.WaitForPage<AuthenticationPage>()).ViewModel, "LoginViewModel", v => v != null);
					await RunningProgram.Write(login, "Username", User);
					await RunningProgram.Write(login, "Password", "readwrite1");
					await RunningProgram.TapWhenEnabled(login, "Login");
					await RunningProgram.Shown(controller, "Authentication", false);
				}
				catch
				{
					// Signed in again all the same, for the tests after this one.
					await auth.Login(_ct, User, "readwrite1");
					throw;
				}
			}
		}

		/// <summary>
		/// The program with clara_reads signed in. The tests of the app's services share its
		/// settings and sign their own readers in and out, so the stored reader is checked, and
		/// clara_reads signed in again through the program's authentication service if needed.
		/// </summary>
		private async Task<IServiceLocator> SignedIn()
		{
			await _program.SignIn(User, "readwrite1");
			var container = await _program.Container();
			var auth = container.GetInstance<IAuthenticationService>();
			if ((await auth.GetCurrentUser(_ct))?.Username != User)
			{
				await auth.Login(_ct, User, "readwrite1");
			}
			return container;
		}

		private async Task<object> ShowLibrary(IServiceLocator container)
		{
			await container.GetInstance<IViewActivitiesController>().ShowLibrary(_ct).WaitAsync(RunningProgram.Timeout);
			return (await _program.WaitForPage<LibraryPage>()).ViewModel;
		}

		/// <summary>Turns manage mode on (unless it is on already) on the library tab.</summary>
		private static async Task ManageLibrary(object page)
		{
			if (!Equals(await RunningProgram.Read(page, "IsInManageMode"), true))
			{
				await RunningProgram.Tap(page, "ToggleManageMode");
			}
			await RunningProgram.Until(page, "IsManageLibrary", v => Equals(v, true));
		}

		/// <summary>A story outside the seed library, added to the library on the server and on the device.</summary>
		private async Task<StoryData> InLibrary(IServiceLocator container, string storyId)
		{
			var story = await container.GetInstance<IStoryService>().GetStory(_ct, storyId);
			await container.GetInstance<IRepositoryProvider>().AddStoriesToLibrary(_ct, User, storyId);
			await container.GetInstance<ILibraryService>().Add(_ct, story);
			return story;
		}

		private static object Read(object root, string path) => RunningProgram.Read(root, path).GetAwaiter().GetResult();

		/// <summary>
		/// Answers the dialog shown last (an open popup whose view's data context is the dialog's view model):
		/// a prompt gets <paramref name="value"/>, then its Ok; a message box its confirming button,
		/// or the other one.
		/// </summary>
		private static async Task Answer(bool confirm, string value = null)
		{
			var open = typeof(Popup).GetProperty("OpenPopups", BindingFlags.NonPublic | BindingFlags.Static);
			object dialog = null;
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			while (dialog == null && DateTime.UtcNow < deadline)
			{
				dialog = await RunningProgram.OnUiThread(() => ((IEnumerable)open.GetValue(null)).Cast<Popup>().Where(p => p.IsOpen).Select(p => Dialog(p.Child)).LastOrDefault(d => d != null));
				await Task.Delay(100);
			}
			if (dialog is PromptViewModel)
			{
				await RunningProgram.Write(dialog, "Value", value);
				await RunningProgram.TapWhenEnabled(dialog, confirm ? "Ok" : "Cancel");
				return;
			}
			var commands = (IEnumerable)await RunningProgram.Until(dialog ?? throw new XunitException("no dialog shown"), "Commands", v => v is IEnumerable c && c.Cast<object>().Any());
			var button = commands.Cast<MessagingCommand>().First(c => (c.MessagingAction == MessagingResult.Ok) == confirm);
			await RunningProgram.OnUiThread(() => { button.Command.Execute(null); return 0; });
		}

		private static object Dialog(DependencyObject element)
		{
			if (element is FrameworkElement view && (view.DataContext is ShowViewModel || view.DataContext is PromptViewModel))
			{
				return view.DataContext;
			}
			return element == null ? null : Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(element)).Select(i => Dialog(VisualTreeHelper.GetChild(element, i))).FirstOrDefault(d => d != null);
		}
	}
}
