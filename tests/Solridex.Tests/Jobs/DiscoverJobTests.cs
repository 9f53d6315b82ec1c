using System;
using System.Collections;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using velneNex.Umbrella.Components.Search.Presentation;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions;
using ApplicationFramework.Presentation;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Search;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Discover;
using Xunit;
using Xunit.Sdk;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The discover jobs through the running program, signed in as clara_reads: the
	/// category picker of the Discover shown at the root, and quick search, each compared with a
	/// second read of the story server.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class DiscoverJobTests
	{
		private const string QuickSearchResults = "ViewModel_Components_Search_Component.ResultsViewModel";
		private static readonly HttpClient Http = new HttpClient();

		private readonly StoryHubServer _server;
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;

		public DiscoverJobTests(StoryHubServer server, RunningProgram program)
		{
			_server = server;
			_program = program;
		}

		/// <summary>A category's sections, back to the root's, and the picker's Home gives the root's.</summary>
		[Fact]
		public async Task PickCategory_Romance_ThenBack_ThenHome_ShowTheirSections()
		{
			var discover = await ShowDiscover();
			var root = await ServerTitles("v4/discover");

			await Pick(discover, "Romance");
			await UntilSections(discover, await ServerTitles("v4/discover/category/4"));
			await RunningProgram.PressBack();
			await UntilSections(discover, root);
			await Pick(discover, BusinessConstants.RootCategoryName);
			await UntilSections(discover, root);
			await BackToRoot(discover);
		}

		/// <summary>A cancelled picker is no choice; the category stays and it can be picked again.</summary>
		[Fact]
		public async Task PickCategory_Cancelled_KeepsTheCategory_AndPicksAgain()
		{
			var discover = await ShowDiscover();
			var before = await RunningProgram.Read(discover, "Category");

			await RunningProgram.TapWhenEnabled(discover, "PickCategory");
			var picker = await _program.WaitForPage<DiscoverContextPickerPage>();
			await RunningProgram.TapWhenEnabled(picker.ViewModel, "CancelPicking");
			await _program.WaitForPage<DiscoverPage>();

			Assert.Same(before, await RunningProgram.Read(discover, "Category"));
			await Pick(discover, BusinessConstants.RootCategoryName);
			await BackToRoot(discover);
		}

		/// <summary>A typed term shows the server's autocomplete for it.</summary>
		[Fact]
		public async Task QuickSearch_ATerm_ShowsTheServersAutocomplete()
		{
			var container = await _program.SignedIn();
			var instance = await container.GetInstance<IViewActivitiesController>().ShowQuickSearch(_ct).WaitAsync(RunningProgram.Timeout);
			var search = await instance.GetViewModel(_ct);
			var server = JsonNode.Parse(await Http.GetStringAsync(_server.BaseUri + "/api/v3/autocomplete/mixed?term=lan")).AsArray().Select(x => (string)x["label"]);

			SearchComponentResultsViewModel shown;
			try
			{
				// The panel shows its first answer (for the empty term) before a person types.
				await RunningProgram.Bind(search, QuickSearchResults);
				await RunningProgram.Until(search, QuickSearchResults + ".CurrentFullState", v => v is AsyncValueState a && (a.State == AsyncValueDataState.ValuePresent || a.State == AsyncValueDataState.Empty));
				await RunningProgram.Write(search, "SearchTerm", "lan");
				shown = (SearchComponentResultsViewModel)await RunningProgram.UntilValue(search, QuickSearchResults, v => (v as SearchComponentResultsViewModel)?.SearchTerm == "lan");
			}
			finally
			{
				await RunningProgram.Tap(search, "DismissPopup");
			}

			Assert.Equal(server, shown.Results.Cast<QuickSearchResultViewModel>().Where(r => r.SearchType == QuickSearchResultType.AutoComplete).Select(r => r.Label));
			Assert.Contains(shown.Results.Cast<QuickSearchResultViewModel>(), r => r.DocumentType == "story" && r.Value == "101");
		}

		private async Task<object> ShowDiscover()
		{
			var container = await _program.SignedIn();
			await container.GetInstance<IViewActivitiesController>().ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
			return (await _program.WaitForPage<DiscoverPage>()).ViewModel;
		}

		/// <summary>PickCategory, then a tap on the named category in the picker.</summary>
		private async Task Pick(object discover, string name)
		{
			await RunningProgram.TapWhenEnabled(discover, "PickCategory");
			var picker = (await _program.WaitForPage<DiscoverContextPickerPage>()).ViewModel;
			await RunningProgram.Bind(picker, "Items");
			var groups = (IEnumerable)await RunningProgram.UntilValue(picker, "Items", v => v != null);
			var item = groups.Cast<IGrouping<string, SelectableItem<Category>>>().SelectMany(g => g).First(i => i.Item.Name == name);
			await RunningProgram.TapWhenEnabled(picker, "ChangeCategory", item);
			await _program.WaitForPage<DiscoverPage>();
			await RunningProgram.Until(discover, "Category", c => (c as Category)?.Name == name);
		}

		/// <summary>Back from a picked category to the root Discover's (none).</summary>
		private static async Task BackToRoot(object discover)
		{
			await RunningProgram.PressBack();
			await RunningProgram.Until(discover, "Category", c => c == null);
		}

		private static async Task UntilSections(object discover, string[] titles)
		{
			await RunningProgram.Bind(discover, "DiscoverSections.Items");
			var deadline = DateTime.UtcNow + RunningProgram.Timeout;
			string[] shown = null;
			while (DateTime.UtcNow < deadline)
			{
				var state = (AsyncValueState)await RunningProgram.Read(discover, "DiscoverSections.Items.CurrentFullState");
				shown = (state?.ValueContext?.Value as IEnumerable)?.Cast<object>()
					.Select(s => ((DiscoverSectionData)s.GetType().GetProperty("Section").GetValue(s)).Title).ToArray();
				if (state?.State == AsyncValueDataState.ValuePresent && shown.SequenceEqual(titles))
				{
					return;
				}
				await Task.Delay(100);
			}
			throw new XunitException(string.Format("sections [{0}], not [{1}]", string.Join(", ", shown ?? new string[0]), string.Join(", ", titles)));
		}

		private async Task<string[]> ServerTitles(string path) =>
			JsonNode.Parse(await Http.GetStringAsync(_server.BaseUri + "/" + path)).AsArray().Select(s => (string)s["title"]).ToArray();
	}
}
