using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The story editing job through the story service (as the edit story and edit part pages call
	/// it), for a new writer: create a story with its first part, add a part, write and publish a
	/// part from the editor's RTF, edit the story's details and the part's text (its paragraphs keep
	/// their ids, which inline comments hang on); readers see the published part only.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class StoryEditingTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public StoryEditingTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task AStory_IsCreatedWrittenPublishedAndEdited_AndReadersSeeThePublishedPart()
		{
			var writer = await Session.SignUpNew(_core);
			var stories = _core.Resolve<IStoryService>();
			var hadStories = await stories.GetHasCreatedStories(_ct);
			var rtf = await _core.Resolve<IRichTextFormatService>().GetRtfFromHtml(_ct, "<p>The road was white with salt.</p><p>Nobody walked it twice.</p>");

			var created = await stories.CreateStory(_ct, "The Salt Road", new SimpleCategory("3", "Fantasy"), "Untitled Part 1",
				description: "A road of salt.", language: "1", tags: new[] { "salt", "road", "quest", "sea", "map" });
			var twoParts = await stories.CreateStoryPart(_ct, created, "Untitled Part 2");
			var firstPart = twoParts.Parts[0].Id.ToString();
			await stories.PublishStoryPart(_ct, firstPart, "The First Mile", created.Id, "3", "1", rtf);
			var published = await stories.GetUpdatedStory(_ct, created.Id);
			await stories.EditStory(_ct, created.Id, "The Salt Road Home", "3", null, published.Parts.Select(p => p.Id.ToString()).Reverse().ToArray(),
				"A road of salt, walked back.", true, "1", new[] { "salt", "home" }, false, "1");
			var edited = await stories.GetUpdatedStory(_ct, created.Id);
			var ids = (await stories.GetStoryPartParagraphs(_ct, created.Id, firstPart)).Select(p => p.Id).ToArray();
			var editorText = await stories.GetStoryPartTextAsRtf(_ct, firstPart);
			await stories.SaveStoryPart(_ct, firstPart, editorText.Replace("twice", "again"), "The First Mile", created.Id, "3");

			await Session.SignIn(_core, "bookworm_ben");
			var asRead = await stories.GetStory(_ct, created.Id);
			var paragraphs = await stories.GetStoryPartParagraphs(_ct, created.Id, firstPart);

			Assert.False(hadStories);
			Assert.Equal(new[] { "Untitled Part 1", "Untitled Part 2" }, twoParts.Parts.Select(p => p.Title));
			Assert.All(twoParts.Parts, p => Assert.True(p.IsDraft));
			Assert.Equal(new[] { false, true }, published.Parts.Select(p => p.IsDraft));
			Assert.Equal(new object[] { "The Salt Road Home", "A road of salt, walked back.", true, "salt,home" }, new object[] { edited.Title, edited.Description, edited.IsCompleted, string.Join(",", edited.Tags) });
			Assert.Equal(new[] { "Untitled Part 2", "The First Mile" }, edited.Parts.Select(p => p.Title));
			Assert.Equal(writer, asRead.User.Username);
			Assert.Equal(new[] { "The First Mile" }, asRead.Parts.Select(p => p.Title));
			Assert.Equal(new[] { "The road was white with salt.", "Nobody walked it again." }, paragraphs.Select(p => p.Text));
			Assert.Equal(ids, paragraphs.Select(p => p.Id));
		}

		/// <summary>
		/// HasCreatedStories as the writing pages' condition watches it. A sign-out, and a
		/// new reader's sign-up, tell it nothing (a false would send the condition to Discover over
		/// the sign-in page, or over Get started); a writer's own deletion of the last story does.
		/// </summary>
		[Fact]
		public async Task HasCreatedStories_ChangesOfUserTellNoFalse_DeletingTheLastStoryDoes()
		{
			await Session.SignIn(_core, "alice_writes");
			var stories = _core.Resolve<IStoryService>();
			var told = new List<bool>();
			var first = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			using (stories.GetAndObserveHasCreatedStories().Subscribe(has => { lock (told) told.Add(has); first.TrySetResult(has); }))
			{
				await first.Task.WaitAsync(TimeSpan.FromSeconds(20));
				Session.SignOut(_core);
				await Session.SignUpNew(_core);
				var created = await stories.CreateStory(_ct, "Kept Briefly", new SimpleCategory("3", "Fantasy"), "Untitled Part 1", language: "1");
				await stories.DeleteStory(_ct, created.Id);

				lock (told)
				{
					Assert.Equal(new[] { true, false }, told);
				}
			}
		}
	}
}
