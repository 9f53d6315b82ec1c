using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The read job through the story service (as the story details and reader view models call
	/// it): a story with its published parts, and a part's text split into the reader's paragraphs.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ReadTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ReadTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task Story_ListsItsPublishedParts_AndAPartReadsAsParagraphs()
		{
			await Session.SignIn(_core, "bookworm_ben");
			var story = _core.Resolve<IStoryService>();

			var lantern = await story.GetStory(_ct, "101");
			var paragraphs = await story.GetStoryPartParagraphs(_ct, "101", "1001");

			Assert.Equal(new[] { "The Inheritance", "The Lamp" }, lantern.Parts.Select(p => p.Title));
			Assert.Equal("alice_writes", lantern.User.Username);
			Assert.Equal(3, paragraphs.Length);
			Assert.Equal("The letter came on a Tuesday, which Mira would later think was the wrong day for a letter like that.", paragraphs[0].Text);
			Assert.StartsWith("Not a painting of one", paragraphs[2].Text);
			Assert.Equal(3, paragraphs.Select(p => p.Id).Where(id => id != null).Distinct().Count());
		}

		/// <summary>
		/// The part the reader saves (a part picked, a page read) is kept as the library story's
		/// reading position, for reading on without the server.
		/// </summary>
		[Fact]
		public async Task ReadingProgress_IsKeptAsTheLibraryStorysPosition()
		{
			await Session.SignUpNew(_core);
			var library = _core.Resolve<ILibraryService>();
			var story = _core.Resolve<IStoryService>();
			using (library.InitialSync())
			{
				for (var i = 0; i < 300 && !await library.GetIsLibraryPersisted(_ct); i++)
				{
					await Task.Delay(100);
				}
				await library.Add(_ct, await story.GetStory(_ct, "103"));

				await story.SetReadingProgress(_ct, "103", 1022, 0.5);

				var kept = (await library.GetStory(_ct, "103")).ReadingPosition;
				Assert.Equal(new object[] { 1022, 0.5 }, new object[] { kept?.PartId, kept?.Position });
			}
		}
	}
}
