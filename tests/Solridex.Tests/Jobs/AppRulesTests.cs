using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Discover;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// Rules of the app (012) shown through the running program, signed in as
	/// clara_reads: a discover section read again, a server reply with a null description, and the
	/// text of a rich edit box turned back into chapter paragraphs.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class AppRulesTests
	{
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public AppRulesTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		/// <summary>DiscoverSectionStoriesViewModel: a section's stories fetched again start again at its first story.</summary>
		[Fact]
		public async Task DiscoverSection_FetchedAgain_StartsAtItsFirstStory()
		{
			var container = await _program.SignedIn();
			await container.GetInstance<IViewActivitiesController>().ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
			var discover = (await _program.WaitForPage<DiscoverPage>()).ViewModel;
			await RunningProgram.Bind(discover, "DiscoverSections.Items");
			var section = ((IEnumerable)await RunningProgram.UntilValue(discover, "DiscoverSections.Items", v => v is IEnumerable e && e.Cast<object>().Any())).Cast<object>().First();
			var stories = await RunningProgram.Bind(section, "Items");

			var first = RunningProgram.Id((await RunningProgram.Items(section, "Items")).First());
			var reloaded = stories.FullState.SkipWhile(s => !s.State.IsWaiting()).FirstAsync(s => !s.State.IsWaiting()).ToTask();
			await RunningProgram.TapWhenEnabled(stories, "Fetch");
			await reloaded.WaitAsync(RunningProgram.Timeout);

			Assert.Equal(first, RunningProgram.Id((await RunningProgram.Items(section, "Items")).First()));
		}

		/// <summary>HtmlDecodeSerizaliser: a user whose description is null is read, with a null description.</summary>
		[Fact]
		public async Task UserReply_WithANullDescription_IsRead()
		{
			var serializer = (await _program.SignedIn()).GetInstance<ISerializer>();

			var user = serializer.Deserialize<UserData>(new MemoryStream(Encoding.UTF8.GetBytes("{\"username\":\"dan_ink\",\"description\":null}")));

			Assert.Equal("dan_ink", user.Username);
			Assert.Null(user.Description);
		}

		/// <summary>RtfHelper: two paragraphs as a rich edit box writes them come back as those two paragraphs.</summary>
		[Fact]
		public async Task RichEditBoxText_OfTwoParagraphs_GivesTheTwoParagraphs()
		{
			var format = (await _program.SignedIn()).GetInstance<IRichTextFormatService>();

			var html = await format.GetHtmlFromRtf(_ct, "{\\rtf1\\pard\\ltrpar First\\par" + Environment.NewLine + "\\pard\\ltrpar Second\\par" + Environment.NewLine + "}");

			Assert.Equal(new[] { "<p data-p-id=\"\">First</p>", "<p data-p-id=\"\">Second</p>" }, html.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
		}
	}
}
