using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Pickers;
using Solridex.Views.Pages.StoryEdit;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The writing jobs on the running program, signed in as clara_reads, each on a story of her
	/// own made for it.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class WritingJobTests
	{
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public WritingJobTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		/// <summary>
		/// Writing a part: AddStoryPart opens a new draft part whose editor shows its bottom command
		/// bar (it follows the page state, which the view state's name gives), and SavePart stores
		/// the part's title and text.
		/// </summary>
		[Fact]
		public async Task WritingPart_ANewPartIsWrittenAndSaved()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			var container = await _program.Container();
			var stories = container.GetInstance<IStoryService>();
			var story = await stories.CreateStory(_ct, "Low Water", new SimpleCategory("3", "Fantasy"), "Untitled part", description: "What the ebb leaves.", language: "1");
			await container.GetInstance<IViewActivitiesController>().EditStory(_ct, story).WaitAsync(RunningProgram.Timeout);
			var edit = (await _program.WaitForPage<EditStoryPage>()).ViewModel;

			await RunningProgram.TapWhenEnabled(edit, "AddStoryPart");
			var part = (await _program.WaitForPage<EditStoryPartPage>()).ViewModel;
			await RunningProgram.Until(part, "IsBottomCommandBarVisible", v => v is true);
			await RunningProgram.Until(part, "InitText", v => v != null);
			await RunningProgram.Write(part, "Title", "The Mudflats");
			await RunningProgram.Write(part, "Text", @"{\rtf1\ansi\deff0 \pard Boats lay on their sides.\par}");
			await RunningProgram.TapWhenEnabled(part, "SavePart");
			await RunningProgram.Until(part, "IsSaveSuccess", v => v is true);

			var saved = (await stories.GetUpdatedStory(_ct, story.Id)).Parts.Last();
			Assert.Equal("The Mudflats", saved.Title);
			Assert.Contains("Boats lay on their sides.", (await stories.GetStoryPartText(_ct, saved.Id.ToString())).Text);
			await RunningProgram.Tap(part, "NavigateBack");
			await Leave(edit);
		}

		/// <summary>
		/// Publishing a part of a story whose details are incomplete (no tags): the
		/// missing-information page comes first, a tag is added through its picker and saved, the
		/// part is published and the story's page is shown again.
		/// </summary>
		[Fact]
		public async Task WritingPublishPart_ThroughTheMissingInformationPage_BackOnTheStory()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			var container = await _program.Container();
			var stories = container.GetInstance<IStoryService>();
			var story = await stories.CreateStory(_ct, "Tide Tables", new SimpleCategory("3", "Fantasy"), "Untitled part", description: "A keeper counts the tides.", language: "1");
			await container.GetInstance<IViewActivitiesController>().EditStory(_ct, story).WaitAsync(RunningProgram.Timeout);
			var edit = (await _program.WaitForPage<EditStoryPage>()).ViewModel;

			await RunningProgram.TapWhenEnabled(edit, "ShowEditPart", story.Parts[0]);
			var part = (await _program.WaitForPage<EditStoryPartPage>()).ViewModel;
			await RunningProgram.Until(part, "InitText", v => v != null);
			await RunningProgram.Write(part, "Text", @"{\rtf1\ansi\deff0 \pard The sea kept its own hours.\par}");
			await RunningProgram.Write(part, "PlainText", "The sea kept its own hours.");
			await RunningProgram.TapWhenEnabled(part, "Publish");
			var missing = (await _program.WaitForPage<EditStoryMissingInformationPage>()).ViewModel;
			await RunningProgram.TapWhenEnabled(missing, "EditStoryTags");
			var tags = (await _program.WaitForPage<StoryTagsPickerPage>()).ViewModel;
			await RunningProgram.Until(tags, "Tag", v => v != null);
			await RunningProgram.Write(tags, "Tag", "tides");
			await RunningProgram.Until(tags, "Tags", t => ((object[])t)?.Length == 1);
			await RunningProgram.Tap(tags, "CompletePicking");
			await _program.WaitForPage<EditStoryMissingInformationPage>();
			await RunningProgram.Until(missing, "Tags", t => ((string[])t)?.Length == 1);
			await RunningProgram.TapWhenEnabled(missing, "SaveChanges");

			Assert.Same(edit, (await _program.WaitForPage<EditStoryPage>()).ViewModel);
			var published = await stories.GetUpdatedStory(_ct, story.Id);
			Assert.Equal(new[] { "tides" }, published.Tags);
			Assert.False(Assert.Single(published.Parts).IsDraft);
			await Leave(edit);
		}

		/// <summary>
		/// A part's page opened from the story's page is on the activity stack once its start ends,
		/// so a back at once (the page's NavigateBack, the back key) closes it and shows the story's
		/// page again, instead of closing the story's page under it. Four times over: the stack
		/// came late most times, not every time.
		/// </summary>
		[Fact]
		public async Task EditPart_BackAsSoonAsItIsShown_ShowsTheStoryAgain()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			var container = await _program.Container();
			var controller = container.GetInstance<IViewActivitiesController>();
			var story = await container.GetInstance<IStoryService>().CreateStory(_ct, "Slack Tide", new SimpleCategory("3", "Fantasy"), "Untitled part", description: "Between the floods.", language: "1");
			await controller.EditStory(_ct, story).WaitAsync(RunningProgram.Timeout);
			var edit = (await _program.WaitForPage<EditStoryPage>()).ViewModel;

			for (var i = 0; i < 4; i++)
			{
				var part = await controller.EditStoryPart(_ct, story.Parts[0], story).WaitAsync(RunningProgram.Timeout);
				Assert.Contains(part, (await controller.GetAndObserveStack(0).FirstAsync()).GlobalStack);
				await controller.RestorePrevious(_ct).WaitAsync(RunningProgram.Timeout);
				Assert.Same(edit, (await _program.WaitForPage<EditStoryPage>()).ViewModel);
			}
			await Leave(edit);
		}

		/// <summary>Back from the story's page (shown again, nothing left to save) to the page the test found.</summary>
		private async Task Leave(object edit)
		{
			await _program.WaitForPage<EditStoryPage>();
			await RunningProgram.TapWhenEnabled(edit, "NavigateBack");
			for (var i = 0; (await _program.WaitForPage<Page>()).Page is EditStoryPage; i++)
			{
				Assert.True(i < 200, "the story's page stays");
				await Task.Delay(100);
			}
		}
	}
}
