using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Pages.Authentication;
using Solridex.Presentation.Pages.Discover;
using Solridex.Tests.Framework;
using Solridex.Views.Pages.Authentication;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.Settings;
using Windows.Foundation.Collections;
using Xunit;

namespace Solridex.Tests.Start
{
	/// <summary>
	/// The program's start: the host runs App.Main, App hands the activation to
	/// Module.Init, which builds the shell and the container and shows the activation's screen,
	/// each page with the view model that the container creates and the presenter sets.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class LaunchTests
	{
		private readonly RunningProgram _program;

		public LaunchTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		[Fact]
		public async Task SignedOutLaunch_ShowsAuthentication_WithItsViewModel()
		{
			var first = await _program.Launch();

			Assert.IsType<AuthenticationPage>(first.Page);
			var model = Assert.IsType<AuthenticationPageViewModel>(first.ViewModel);
			Assert.NotNull(model.ServiceLocator);
		}

		/// <summary>
		/// A file-pick continuation whose data names no page, or a page that takes no file pick,
		/// shows Discover, here over Settings. The reader signed in has a library set up
		/// (clara_reads has three stories in the seed), so the launch's Discover is shown first.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("NoSuchPage")]
		public async Task FilePickContinuation_WithoutAKnownPage_ShowsDiscover(string page)
		{
			await _program.SignIn("clara_reads", "readwrite1");
			await (await _program.Container()).GetInstance<IViewActivitiesController>().ShowSettings(CancellationToken.None).WaitAsync(RunningProgram.Timeout);
			await _program.WaitForPage<SettingsPage>();

			var data = new ValueSet();
			if (page != null)
			{
				data["Page"] = page;
			}
			RunningProgram.ContinueAfterFilePick(data);

			var shown = await _program.WaitForPage<DiscoverPage>();
			Assert.IsType<DiscoverPageViewModel>(shown.ViewModel);
		}
	}
}
