using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Entities;
using Solridex.Presentation.Tombstonning;
using Solridex.Tests.Framework;
using Solridex.Tests.Start;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.Pickers;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The more-info picker, through the running program signed in as clara_reads, and the
	/// tombstone serializer the program registers.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class PickerAndTombstoneTests : IAsyncLifetime
	{
		private readonly RunningProgram _program;
		private readonly CancellationToken _ct = CancellationToken.None;
		private bool _shown;

		public PickerAndTombstoneTests(StoryHubServer server, RunningProgram program)
		{
			_program = program;
		}

		public Task InitializeAsync() => Task.CompletedTask;

		public async Task DisposeAsync()
		{
			if (_shown)
			{
				await (await _program.Container()).GetInstance<IViewActivitiesController>().ShowDiscover(_ct).WaitAsync(RunningProgram.Timeout);
				await _program.WaitForPage<DiscoverPage>();
			}
		}

		/// <summary>
		/// EditStoryMoreInfoPickerPageViewModel: a story with no language yet (EditStoryPage's
		/// ShowMoreInfo opens the picker so), a flag changed and back pressed hands the change back.
		/// </summary>
		[Fact]
		public async Task MoreInfoPicker_NoLanguage_BackSavesTheChange()
		{
			var picker = (await _program.SignedIn()).GetInstance<IPickerService>();
			_shown = true;
			var picked = picker.Pick<StoryMoreInfoData>(_ct, parameters: new[] { new KeyValuePair<string, object>("MoreInfo", new StoryMoreInfoData()) });
			var page = (await _program.WaitForPage<EditStoryMoreInfoPickerPage>()).ViewModel;

			await RunningProgram.Write(page, "IsMature", true);
			// Its back handler takes over once the picker is the active page (the handler, registered
			// on load, follows that state on the dispatcher), as when a person sees it.
			await ((ViewModelBase)page).GetAndObserveIsActivityActive().FirstAsync(active => active).ToTask().WaitAsync(RunningProgram.Timeout);
			await Task.Delay(1000);
			await RunningProgram.PressBack();

			Assert.True((await picked.WaitAsync(RunningProgram.Timeout)).IsMature);
		}

		/// <summary>
		/// ObjectSerializerBase, as the share tombstone uses it (Module's JsonReflectionObjectSerializer):
		/// a nullable enum parameter saved by name is restored.
		/// </summary>
		[Fact]
		public void TombstoneSerializer_NullableEnum_RoundTrips()
		{
			IObjectSerializer serializer = new JsonReflectionObjectSerializer();
			LibraryMode? saved = LibraryMode.Archive;

			Assert.Equal(saved, serializer.FromString(serializer.ToString(saved), typeof(LibraryMode?)));
		}
	}
}
