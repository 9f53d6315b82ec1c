using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using velneNex.Umbrella.WinRT.Utilities.Services.Share;
using ApplicationFramework.Behaviors;
using ApplicationFramework.Contracts;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Layout;
using Solridex.Presentation.Presenters;
using Solridex.Presentation.Tombstonning;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Layouting;
using Solridex.Views.Pages.Authentication;
using Solridex.Views.Pages.Diagnostics;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.Settings;
using Solridex.Views.Pages.Story;
using Solridex.Views.Pages.StoryEdit;
using Solridex.Views;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Xunit;
using Xunit.Sdk;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The jobs of the menu, the shell, the page stack, activation and diagnostics, tried
	/// from the running program as a person reaches them: the menu's and the shell's commands, the
	/// pages the controller shows, the host's activations.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ShellJobTests
	{
		private readonly RunningProgram _program;

		public ShellJobTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		private async Task<IViewActivitiesController> Controller()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			return (await _program.Container()).GetInstance<IViewActivitiesController>();
		}

		/// <summary>The menu's view model, as the menu presenter's host holds it.</summary>
		private static Task<object> Menu() => RunningProgram.OnUiThread(() =>
		{
			object Find(DependencyObject e) => e is MenuPresenter menu ? menu.DataContext
				: Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(e)).Select(i => Find(VisualTreeHelper.GetChild(e, i))).FirstOrDefault(m => m != null);
			return Find((Shell)Window.Current.Content);
		});

		/// <summary>Taps the button named <paramref name="text"/> of the message box shown (in an open popup).</summary>
		private static async Task Answer(string text)
		{
			var open = typeof(Popup).GetProperty("OpenPopups", BindingFlags.NonPublic | BindingFlags.Static);
			object Find(DependencyObject e) => e is FrameworkElement f && f.DataContext is IMessagingViewModel ? f.DataContext
				: Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(e)).Select(i => Find(VisualTreeHelper.GetChild(e, i))).FirstOrDefault(m => m != null);
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			object message = null;
			while (message == null && DateTime.UtcNow < deadline)
			{
				message = await RunningProgram.OnUiThread(() => ((IEnumerable)open.GetValue(null)).Cast<Popup>().Where(p => p.Child != null).Select(p => Find(p.Child)).FirstOrDefault(m => m != null));
				await Task.Delay(100);
			}
			var commands = ((IEnumerable)await RunningProgram.Until(message, "Commands", v => v != null)).Cast<MessagingCommand>().ToList();
			await RunningProgram.OnUiThread(() => { commands.First(c => c.Text == text).Command.Execute(null); return 0; });
		}

		/// <summary>Waits until the top page shown is a <typeparamref name="TFirst"/> or a <typeparamref name="TSecond"/>.</summary>
		private async Task WaitForEither<TFirst, TSecond>() where TFirst : Page where TSecond : Page
		{
			await Task.WhenAny(_program.WaitForPage<TFirst>(), _program.WaitForPage<TSecond>()).Unwrap();
		}

		/// <summary>signinlogout: the menu's LogOut, confirmed, signs out to the Authentication page; then signs clara_reads back in.</summary>
		[Fact]
		public async Task MenuLogOut_Confirmed_ShowsAuthentication()
		{
			await Controller();
			var menu = await Menu();
			Assert.IsType<MenuPresenterViewModel>(menu);

			Assert.True(await RunningProgram.Tap(menu, "LogOut"));
			await Answer("Log out");
			var authentication = await _program.WaitForPage<AuthenticationPage>();
			var container = await _program.Container();
			Assert.Null(await container.GetInstance<IAuthenticationService>().GetCurrentUser(CancellationToken.None));

			var login = await RunningProgram.Until(authentication.ViewModel, "LoginViewModel", v => v != null);
			await RunningProgram.Until(login, "Password", v => v is string);
			await RunningProgram.Write(login, "Username", "clara_reads");
			await RunningProgram.Write(login, "Password", "readwrite1");
			await RunningProgram.TapWhenEnabled(login, "Login");
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			while ((await container.GetInstance<IAuthenticationService>().GetCurrentUser(CancellationToken.None))?.Username != "clara_reads" && DateTime.UtcNow < deadline)
			{
				await Task.Delay(100);
			}
			await (await Controller()).ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>writingmyworks: the menu's My works opens the reader's works (or a new story when there are none).</summary>
		[Fact]
		public async Task MenuShowEditStories_OpensMyWorks()
		{
			await Controller();
			Assert.True(await RunningProgram.Tap(await Menu(), "ShowEditStories"));

			await WaitForEither<EditStoriesPage, EditStoryPage>();
			await (await Controller()).ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>diagnostics: the shell's performance counters command shows Diagnostics; Performance hosts its two tools.</summary>
		[Fact]
		public async Task ShellPerformanceCounters_ShowsDiagnostics_WithPerformanceAndCacheTools()
		{
			await Controller();
			var shell = await RunningProgram.OnUiThread(() => ((Shell)Window.Current.Content).DataContext);
			Assert.True(await RunningProgram.Tap(shell, "PerformanceCountersCommand"));
			var diagnostics = await _program.WaitForPage<DiagnosticsPage>();

			Assert.True(await RunningProgram.Tap(diagnostics.ViewModel, "Show_DiagPerformance"));
			var performance = await _program.WaitForPage<PerformancePage>();
			// Each tool is given the page's view once the page has the element named after it.
			var tool = (ViewModelBase)await RunningProgram.Until(performance.ViewModel, "PerformanceViewModel", v => v != null);
			var cache = (ViewModelBase)await RunningProgram.Until(performance.ViewModel, "CacheViewModel", v => v != null);
			await tool.View.WaitAsync(RunningProgram.Timeout);
			await cache.View.WaitAsync(RunningProgram.Timeout);

			await RunningProgram.Tap(performance.ViewModel, "NavigateBack");
			await _program.WaitForPage<DiagnosticsPage>();
			await RunningProgram.Tap(diagnostics.ViewModel, "NavigateBack");
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>signinsocial: Facebook sign-in reaches the broker (the stand-in's answers that the user cancelled).</summary>
		[Fact]
		public async Task FacebookConnect_ReachesTheBroker()
		{
			await Controller();
			var facebook = (await _program.Container()).GetInstance<IFacebookConnect>();

			await facebook.Connect(CancellationToken.None).WaitAsync(RunningProgram.Timeout);
		}

		/// <summary>
		/// sharetombstone: sharing from the reader saves the reader as the activity to restore after a termination; with
		/// Settings shown over it, a restore after a termination shows the reader again.
		/// </summary>
		[Fact]
		public async Task ShareFromReader_SavesTheReader_AndARestoreAfterTerminationStartsIt()
		{
			var controller = await Controller();
			var container = await _program.Container();
			var story = await container.GetInstance<IStoryService>().GetStory(CancellationToken.None, "103");
			await RunningProgram.OnUiThread(() => controller.ShowStoryReading(CancellationToken.None, story)).Unwrap();
			var reader = await _program.WaitForPage<StoryReadingPage>();
			var tomb = container.GetInstance<IDataPersister<ZombieActivity>>();

			// A tap once the command is there and enabled.
			await RunningProgram.TapWhenEnabled(reader.ViewModel, "Share");

			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			ZombieActivity saved = null;
			while ((saved = await tomb.SafeLoad(CancellationToken.None)) == null && DateTime.UtcNow < deadline)
			{
				await Task.Delay(100);
			}
			Assert.Equal("StoryReading", saved?.Activity);
			// Another page over the reader (not back from it: closing the reader disposes its share registration, which removes the save).
			await controller.ShowSettings(CancellationToken.None);
			await _program.WaitForPage<SettingsPage>();
			var zombie = (ZombieShareSourceContractService)container.GetInstance<IShareSourceContractService>();
			Assert.True(await zombie.TryRestore(CancellationToken.None, new TerminatedLaunch()));
			await _program.WaitForPage<StoryReadingPage>();

			await controller.ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>A page opened again right after leaving it (its exit transition still running) is shown.</summary>
		[Fact]
		public async Task PageOpenedAgainWhileLeaving_IsShown()
		{
			var controller = await Controller();
			await controller.ShowSettings(CancellationToken.None);
			var settings = await _program.WaitForPage<SettingsPage>();
			await Task.Delay(500);
			await RunningProgram.Tap(settings.ViewModel, "NavigateBack");
			await _program.WaitForPage<DiscoverPage>();

			await controller.ShowSettings(CancellationToken.None).WaitAsync(RunningProgram.Timeout);
			await _program.WaitForPage<SettingsPage>();
			await controller.ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>A page covered by another stays in the stack but is no longer active: the top page is the only active one.</summary>
		[Fact]
		public async Task CoveredPage_IsNotActive()
		{
			var controller = await Controller();
			await controller.ShowSettings(CancellationToken.None);
			await _program.WaitForPage<SettingsPage>();

			var actives = await RunningProgram.Until(controller, "", _ =>
				controller.GetAndObserveStack(0).FirstAsync().Wait().Actives.Select(a => a.Activity.Name).SequenceEqual(new[] { "Settings" }));
			var stack = await controller.GetAndObserveStack(0).FirstAsync();
			Assert.Contains("Discover", stack.Stack.Select(a => a.Activity.Name));

			await controller.ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>The page state the menu's visibility reads is the window's view state ("Small" here).</summary>
		[Fact]
		public async Task PageState_IsTheWindowsViewState()
		{
			await Controller();
			var state = (await _program.Container()).GetInstance<IStateService<PageState>>();

			Assert.Equal(PageState.Small, await state.ObserveState().FirstAsync().ToTask().WaitAsync(RunningProgram.Timeout));
		}

		/// <summary>
		/// Signing in again right after a sign-out, while the Authentication page is still coming
		/// in, takes the reader past it: the page leaves the stack and Discover is shown.
		/// </summary>
		[Fact]
		public async Task LogInRightAfterALogOut_LeavesTheAuthenticationPage()
		{
			var controller = await Controller();
			var auth = (await _program.Container()).GetInstance<IAuthenticationService>();
			await controller.ShowDiscover(CancellationToken.None);
			await _program.WaitForPage<DiscoverPage>();

			await auth.Logout(CancellationToken.None);
			try
			{
				await RunningProgram.Shown(controller, "Authentication", true);
				await auth.Login(CancellationToken.None, "clara_reads", "readwrite1");

				await RunningProgram.Shown(controller, "Authentication", false);
			}
			finally
			{
				if ((await auth.GetCurrentUser(CancellationToken.None))?.Username != "clara_reads")
				{
					await auth.Login(CancellationToken.None, "clara_reads", "readwrite1");
				}
				await controller.ShowDiscover(CancellationToken.None);
			}
			await _program.WaitForPage<DiscoverPage>();
		}

		/// <summary>
		/// The state of a page is read off the UI thread while the UI thread moves the pages of the
		/// same panel: the read never fails (a failed read ended the page's layout, whose page
		/// then stayed out of the stack).
		/// </summary>
		[Fact]
		public async Task PageStates_ReadWhilePagesMove_DoNotFail()
		{
			await _program.Launch();
			var presenter = await RunningProgram.OnUiThread(() => new ViewPresenter<Grid>(
				new PanelViewPresenterAdapter(new Grid()), new ViewId("Pages", 0), (ct, p) => Task.FromResult(new Grid()), host => host, Schedulers.Default));
			var pages = new List<IViewReference<Grid>>();
			for (var i = 0; i < 3; i++)
			{
				var page = await presenter.Create(CancellationToken.None, new ViewId("Page" + i, 0), ct => Task.FromResult(new Grid()));
				await page.BringIntoView(CancellationToken.None);
				pages.Add(page);
			}

			var deadline = DateTime.UtcNow.AddSeconds(3);
			var moves = Task.Run(async () =>
			{
				for (var i = 0; DateTime.UtcNow < deadline; i++)
				{
					await pages[i % 3].BringIntoView(CancellationToken.None);
				}
			});
			while (DateTime.UtcNow < deadline)
			{
				await pages[0].GetAndObserveState().FirstAsync().ToTask().WaitAsync(RunningProgram.Timeout);
			}
			await moves;
		}

		/// <summary>
		/// A page added to its panel while its first state is being read counts as shown once
		/// added: the change is not lost between that read and the watch for changes.
		/// </summary>
		[Fact]
		public async Task PageAddedWhileItsFirstStateIsRead_IsShown()
		{
			await _program.Launch();
			var states = new StepScheduler();
			var presenter = await RunningProgram.OnUiThread(() => new ViewPresenter<Grid>(
				new PanelViewPresenterAdapter(new Grid()), new ViewId("Pages", 0), (ct, p) => Task.FromResult(new Grid()), host => host, states));
			var page = await presenter.Create(CancellationToken.None, new ViewId("Page", 0), ct => Task.FromResult(new Grid()));
			var shown = page.GetAndObserveState().Where(state => state == ViewState.Visible).FirstAsync().ToTask();

			// The first state is read before the page is in its panel; the page is added after.
			await page.BringIntoView(CancellationToken.None, (ct, view) => { states.RunNext(); return Task.FromResult<ActionAsync>(null); });
			states.RunAll();

			await shown.WaitAsync(TimeSpan.FromSeconds(5));
		}

		/// <summary>
		/// Two lists, each with a multiple-selection behavior that binds no collection of its own:
		/// an item selected in one list is not selected in the other.
		/// </summary>
		[Fact]
		public async Task MultiSelectLists_WithoutBoundSelections_KeepTheirSelectionsApart()
		{
			await _program.Launch();
			var (first, second) = await RunningProgram.OnUiThread(() =>
			{
				var lists = (new ListView(), new ListView());
				lists.Item1.Items.Add("a");
				lists.Item2.Items.Add("a");
				((IBehavior)new MultiSelectBehavior()).AttachTo(lists.Item1);
				((IBehavior)new MultiSelectBehavior()).AttachTo(lists.Item2);
				return lists;
			});

			// Once the behaviors listen (their subscriptions start on the UI thread), "a" is selected in the first list.
			await RunningProgram.OnUiThread(() => first.SelectedItem = "a");

			Assert.Equal(new object[] { "a" }, await RunningProgram.OnUiThread(() => first.SelectedItems.ToArray()));
			Assert.Empty(await RunningProgram.OnUiThread(() => second.SelectedItems.ToArray()));
		}

		/// <summary>A scheduler that runs its work when told, one item at a time.</summary>
		private sealed class StepScheduler : IScheduler
		{
			private readonly Queue<Action> _work = new Queue<Action>();

			public DateTimeOffset Now => DateTimeOffset.UtcNow;

			public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
			{
				lock (_work) _work.Enqueue(() => action(this, state));
				return Disposable.Empty;
			}

			public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) => Schedule(state, action);

			public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action) => Schedule(state, action);

			public bool RunNext()
			{
				Action next;
				lock (_work)
				{
					if (_work.Count == 0)
					{
						return false;
					}
					next = _work.Dequeue();
				}
				next();
				return true;
			}

			public void RunAll()
			{
				while (RunNext())
				{
				}
			}
		}

		private sealed class TerminatedLaunch : IActivatedEventArgs
		{
			public ActivationKind Kind => ActivationKind.Launch;

			public ApplicationExecutionState PreviousExecutionState => ApplicationExecutionState.Terminated;

			public SplashScreen SplashScreen => null;
		}
	}
}
