using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Comments;
using Solridex.Presentation.Content.Story;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Comments;
using Solridex.Views.Pages.Story;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The reading jobs through the running program, signed in as clara_reads: the pages are
	/// reached as the app reaches them (its activities, or a tap on the page shown), their values
	/// read through their bindings and checked against a second read of the server.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ReadingJobTests
	{
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ReadingJobTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		/// <summary>
		/// deletecomment: deleting one's comment takes it out of the open list and
		/// its count, and off the server.
		/// </summary>
		[Fact]
		public async Task DeleteComment_LeavesTheOpenListAndTheServer()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			var container = await _program.Container();
			var part = (await container.GetInstance<IStoryService>().GetStory(_ct, "102")).Parts.Last();
			await container.GetInstance<IViewActivitiesController>().ShowPartComments(_ct, part).WaitAsync(RunningProgram.Timeout);
			var page = (await _program.WaitForPage<PartCommentsPage>()).ViewModel;
			await Shown(page, "Comments.Items");
			var before = (await Comments(page)).Count;
			foreach (var text in new[] { "Which town?", "The one under the reservoir." })
			{
				await RunningProgram.Write(page, "ContentToPost", text);
				await RunningProgram.Tap(page, "PostComment");
				await RunningProgram.Until(page, "ContentToPost", v => Equals(v, ""));
			}
			await Until(() => Comments(page), l => l.Count == before + 2);

			var target = (await Comments(page)).First();
			await RunningProgram.Tap(target, "Delete");

			await Until(() => Comments(page), l => l.Count == before + 1 && !l.Contains(target));
			await RunningProgram.Until(page, "Comments.TotalItemCount", v => Equals(v, part.CommentCount + 1));
			var server = await container.GetInstance<ICommentsService>().GetPartComments(_ct, part.Id.ToString());
			Assert.DoesNotContain(server.Items, c => c.CommentId == target.Comment.CommentId);
			Assert.Equal(before + 1, server.Items.Length);
			await Back(page);
		}

		/// <summary>
		/// jumptopart: in the reader, a part picked in the part picker is the part read, and the
		/// library's reading position names it.
		/// </summary>
		[Fact]
		public async Task JumpToPart_ReadsThePickedPart_AndTheLibraryKeepsIt()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			var container = await _program.Container();
			var library = container.GetInstance<ILibraryService>();
			var story = await container.GetInstance<IStoryService>().GetStory(_ct, "103");
			// The story is in clara's library (seed); the device's library may have been synced
			// for another user before (its sync token is kept for the device), so it is put there.
			await Until(() => library.GetIsLibraryPersisted(_ct), persisted => persisted);
			await library.Add(_ct, story);
			await container.GetInstance<IViewActivitiesController>().ShowStoryReading(_ct, story).WaitAsync(RunningProgram.Timeout);
			var reader = (await _program.WaitForPage<StoryReadingPage>()).ViewModel;
			await Shown(reader, "Items");

			await RunningProgram.Tap(reader, "PickPart");
			var picker = (await _program.WaitForPage<StoryPartPickerPage>()).ViewModel;
			var parts = ((IEnumerable)await RunningProgram.Until(picker, "Parts", v => v != null)).Cast<PartData>().ToList();
			await RunningProgram.Tap(picker, "Pick", parts[1]);

			await Until(async () => (await RunningProgram.Read(reader, "SelectedPart") as StoryPartItemViewModel)?.Part.Id, id => id == parts[1].Id);
			var kept = await Until(() => library.GetStory(_ct, "103"), s => s.ReadingPosition?.PartId == parts[1].Id);
			Assert.Equal(new[] { 1021, 1022 }, parts.Select(p => p.Id));
			Assert.Equal(0, kept.ReadingPosition.Position);
			await Back(reader);
		}

		/// <summary>The page's back command, as its back button taps it; waits until the page below shows.</summary>
		private async Task Back(object page)
		{
			await RunningProgram.TapWhenEnabled(page, "NavigateBack");
			await Until(async () => (await _program.WaitForPage<Page>()).ViewModel, vm => vm != page);
		}

		/// <summary>
		/// The value of the async value at <paramref name="path"/>, once its view is there (as its
		/// presenter tells it) and it has loaded.
		/// </summary>
		private static async Task<object> Shown(object root, string path)
		{
			var avvm = await RunningProgram.Bind(root, path);
			await RunningProgram.Until(avvm, "CurrentState", v => Convert.ToInt32(v) >= 200);
			var value = await RunningProgram.Read(avvm, "CurrentFullState.ValueContext.Value");
			if (value is ISupportIncrementalLoading paged)
			{
				// A list view asks a paged list for its first page.
				await (await RunningProgram.OnUiThread(() => paged.LoadMoreItemsAsync(10))).AsTask().WaitAsync(RunningProgram.Timeout);
			}
			return value;
		}

		/// <summary>The comments a paged list shows, read on the UI thread as a list view reads them.</summary>
		private static async Task<List<CommentViewModel>> Comments(object page)
		{
			var list = await RunningProgram.Read(page, "Comments.Items.CurrentFullState.ValueContext.Value");
			return await RunningProgram.OnUiThread(() => ((IEnumerable)list).OfType<CommentViewModel>().ToList());
		}

		private static async Task<T> Until<T>(Func<Task<T>> read, Func<T, bool> ok)
		{
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			var value = await read();
			while (!ok(value) && DateTime.UtcNow < deadline)
			{
				await Task.Delay(100);
				value = await read();
			}
			Assert.True(ok(value), "stayed " + value);
			return value;
		}
	}
}
