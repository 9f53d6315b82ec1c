using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Solridex.Tests.Start;
using Solridex.Views.Activities;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The presenter that holds the app's pages (a panel of a host, with the app's page transition),
	/// and a loading indicator shown in the window, on the running program's UI thread.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ViewPresenterTests
	{
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ViewPresenterTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		/// <summary>
		/// Publishing a part from the missing-information page closes that page and the part's
		/// page together: the page below them is shown again.
		/// </summary>
		[Fact]
		public async Task TheTwoViewsOnTop_LeavingTogether_ShowTheOneBelow()
		{
			await _program.Launch();
			var presenter = await RunningProgram.OnUiThread(() => new ViewPresenter<Grid>(
				new PanelViewPresenterAdapter(new Grid()), new ViewId("Pages", 0), (ct, p) => Task.FromResult(new Grid()), host => host, Schedulers.Default)
			{
				Transition = Animations.PageTransition
			});
			var views = new List<Grid>();
			var references = new List<IViewReference<Grid>>();
			for (var i = 0; i < 3; i++)
			{
				var reference = await presenter.Create(_ct, new ViewId("Page" + i, 0), ct => { var view = new Grid(); views.Add(view); return Task.FromResult(view); });
				await reference.BringIntoView(_ct);
				references.Add(reference);
			}

			await Task.WhenAll(references[2].Destroy(_ct), references[1].Destroy(_ct));

			Assert.Equal(1d, await RunningProgram.OnUiThread(() => views[0].Opacity));
		}

		/// <summary>An active loading indicator shown in the window runs.</summary>
		[Fact]
		public async Task LoadingIndicator_ActiveInTheWindow_Runs()
		{
			await _program.Launch();
			var indicator = await RunningProgram.OnUiThread(() => new LoadingIndicator { Width = 40, Height = 40, IsActive = true });
			var root = await RunningProgram.OnUiThread(() => (Panel)((UserControl)Window.Current.Content).Content);
			await RunningProgram.OnUiThread(() => { root.Children.Add(indicator); return 0; });
			try
			{
				await RunningProgram.Until(indicator, "IsRunning", running => (bool)running);
			}
			finally
			{
				await RunningProgram.OnUiThread(() => root.Children.Remove(indicator));
			}
		}
	}
}
