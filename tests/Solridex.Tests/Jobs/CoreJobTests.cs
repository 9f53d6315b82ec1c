using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Solridex.Presentation.Content.Discover;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Discover;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// Framework faults that kept most pages from loading: a paged list on a page loads.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class CoreJobTests
	{
		private readonly RunningProgram _program;

		public CoreJobTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		/// <summary>
		/// Discover's home modules are a paged list whose first fetch reads the last page kept
		/// (none yet); it loads once a view shows it, with the modules the server always sends.
		/// </summary>
		[Fact]
		public async Task DiscoverHome_ModulesLoad()
		{
			await _program.SignIn("clara_reads", "readwrite1");
			await (await _program.Container()).GetInstance<IViewActivitiesController>().ShowDiscover(CancellationToken.None).WaitAsync(RunningProgram.Timeout);
			var discover = await _program.WaitForPage<DiscoverPage>();
			var modules = await RunningProgram.Bind(discover.ViewModel, "Home.Modules");

			var state = (AsyncValueState)await RunningProgram.Until(modules, "CurrentFullState", v => ((AsyncValueState)v).State == AsyncValueDataState.ValuePresent);

			var types = await RunningProgram.OnUiThread(() => ((IEnumerable)state.ValueContext.Value).Cast<HomeModuleViewModel>().Select(m => m.Module.Type).ToList());
			Assert.Contains(ModuleDataType.StoriesTop, types);
			Assert.Contains(ModuleDataType.StoriesRecentlyUpdated, types);
		}
	}
}
