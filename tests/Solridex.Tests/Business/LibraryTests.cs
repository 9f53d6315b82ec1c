using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Solridex.Tests.Framework;
using Windows.Storage;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The library job through the library service (as the library page, the story picker and the
	/// "add to reading lists" page call it), for a new user whose server library already holds two
	/// stories (added from another device): the start-up sync brings them in, a story added and one
	/// removed on the device show in the library, sorted as the user chose. Then the faults that
	/// the library job rests on, each on a new user.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class LibraryTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public LibraryTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		/// <summary>
		/// Module.StartCoreServices starts the library's sync for the signed-in user; this waits
		/// until it has persisted the library.
		/// </summary>
		private async Task<IDisposable> StartSync(ILibraryService library)
		{
			var sync = library.InitialSync();
			await Persisted(library);
			return sync;
		}

		private async Task<bool> Persisted(ILibraryService library)
		{
			for (var i = 0; i < 300 && !await library.GetIsLibraryPersisted(_ct); i++)
			{
				await Task.Delay(100);
			}

			return await library.GetIsLibraryPersisted(_ct);
		}

		private Task<StoryData[]> Stories(params string[] ids) =>
			Task.WhenAll(ids.Select(id => _core.Resolve<IStoryService>().GetStory(_ct, id)));

		private async Task<(ILibraryService Library, IRepositoryProvider Server, string User)> SignUpWithServerLibrary(params string[] storyIds)
		{
			var user = await Session.SignUpNew(_core);
			var server = _core.Resolve<IRepositoryProvider>();
			await server.AddStoriesToLibrary(_ct, user, storyIds);
			return (_core.Resolve<ILibraryService>(), server, user);
		}

		[Fact]
		public async Task TheSyncedLibrary_TakesTheStoriesAddedAndRemovedOnTheDevice()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101", "104");
			using (await StartSync(library))
			{
				var synced = await library.GetStories(_ct);
				await library.Add(_ct, await _core.Resolve<IStoryService>().GetStory(_ct, "102"));
				var contains = await library.Contains(_ct, "102");
				await library.Remove(_ct, synced.Single(s => s.Id == "104"));
				await _core.Resolve<ISortService>().SetLibrarySortCategory(_ct, SortCategory.Title);
				var sorted = await library.GetStories(_ct);
				var found = await library.FindStories(_ct, "LANTERN");

				Assert.Equal(new[] { "101", "104" }, synced.Select(s => s.Id).OrderBy(id => id));
				Assert.True(contains);
				Assert.Equal(new[] { "Letters to the Drowned Town", "The Lantern Keeper" }, sorted.Select(s => s.Title));
				Assert.Equal("101", Assert.Single(found).Id);
			}
		}

		/// <summary>
		/// A refresh after the start-up sync reads the changes since the server's token of that
		/// sync: a story added on the server joins the library, one removed on the device stays
		/// out.
		/// </summary>
		[Fact]
		public async Task ARefresh_MergesAStoryAddedOnTheServer_WithOneRemovedOnTheDevice()
		{
			var (library, server, user) = await SignUpWithServerLibrary("101", "104");
			using (await StartSync(library))
			{
				var synced = await library.GetStories(_ct);
				await server.AddStoriesToLibrary(_ct, user, "103");
				await library.Remove(_ct, synced.Single(s => s.Id == "104"));
				await Task.Delay(2000);
				await library.Refresh(_ct);

				Assert.Equal(new[] { "101", "103" }, (await library.GetStories(_ct)).Select(s => s.Id).OrderBy(id => id));
			}
		}

		/// <summary>
		/// A launch with nobody signed in leaves the sync running, so the sign-up that
		/// follows syncs the new reader's library.
		/// </summary>
		[Fact]
		public async Task ASignUpAfterASignedOutStart_IsSynced()
		{
			Session.SignOut(_core);
			var library = _core.Resolve<ILibraryService>();
			using (library.InitialSync())
			{
				await Session.SignUpNew(_core);

				Assert.True(await Persisted(library));
			}
		}

		/// <summary>
		/// The library's observers (the library list, get started's wait) keep hearing of its
		/// changes after a change of reader: the sync for the next reader is announced.
		/// </summary>
		[Fact]
		public async Task TheLibrarysObservers_HearTheSyncOfTheNextReader()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101");
			using (await StartSync(library))
			{
				var changed = library.ObserveLibraryListChanged().FirstAsync().ToTask();
				await Session.SignUpNew(_core);

				await changed.WaitAsync(TimeSpan.FromSeconds(10));
			}
		}

		/// <summary>
		/// Get started: the new reader's empty server library is persisted,
		/// and the three stories added then are announced to the library's observers.
		/// </summary>
		[Fact]
		public async Task AnEmptyServerLibrary_IsPersisted_AndTheStoriesAddedAreAnnounced()
		{
			await Session.SignUpNew(_core);
			var library = _core.Resolve<ILibraryService>();
			using (await StartSync(library))
			{
				var three = library.GetAndObserveLatestLibraryStories(observeSorting: false).FirstAsync(stories => stories.Length >= 3).ToTask();
				await library.Add(_ct, await Stories("101", "102", "103"));

				Assert.Equal(new[] { "101", "102", "103" }, (await three.WaitAsync(TimeSpan.FromSeconds(10))).Select(s => s.Id).OrderBy(id => id));
			}
		}

		/// <summary>
		/// The sync token is kept for the device: a reader's first sync after another reader's
		/// reads the whole server library, not the changes since the other reader's token.
		/// </summary>
		[Fact]
		public async Task AReadersFirstSync_AfterAnothers_ReadsTheWholeServerLibrary()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101", "104");
			var later = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds().ToString(System.Globalization.CultureInfo.InvariantCulture);
			await _core.Resolve<ISettingsService<string>>().SetValue("LastSyncSettingsKey", later).FirstOrDefaultAsync();
			using (await StartSync(library))
			{
				Assert.Equal(new[] { "101", "104" }, (await library.GetStories(_ct)).Select(s => s.Id).OrderBy(id => id));
			}
		}

		/// <summary>
		/// The files the downloads leave in LibraryStories are not a library kept on the
		/// device, so a refresh keeps the synced library.
		/// </summary>
		[Fact]
		public async Task ARefresh_AfterADownload_KeepsTheLibrary()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101");
			using (await StartSync(library))
			{
				var downloads = await ApplicationData.Current.LocalFolder.CreateFolderAsync("LibraryStories", CreationCollisionOption.OpenIfExists);
				var download = await downloads.CreateFileAsync(Guid.NewGuid().ToString("N"), CreationCollisionOption.FailIfExists);
				try
				{
					await library.Refresh(_ct);

					Assert.Equal(new[] { "101" }, (await library.GetStories(_ct)).Select(s => s.Id));
				}
				finally
				{
					await download.DeleteAsync();
				}
			}
		}

		/// <summary>
		/// The library folder of earlier versions (a library file and a story file) holds a
		/// story of the synced library that has no reading position yet: a refresh reads the
		/// library from that folder.
		/// </summary>
		[Fact]
		public async Task ARefresh_WithTheStoryFileOfAStoryNotReadYet_ReadsTheLibraryOnTheDevice()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101");
			using (await StartSync(library))
			{
				var folder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(StoryConstants.LibraryFolderName, CreationCollisionOption.OpenIfExists);
				try
				{
					File.WriteAllText(Path.Combine(folder.Path, string.Format(StoryConstants.LibraryFileFormat, 0)), "[{\"id\":\"101\",\"title\":\"The Lantern Keeper\"}]");
					File.WriteAllText(Path.Combine(folder.Path, "101" + StoryConstants.StoryFileExtension), string.Empty);
					Assert.Null((await library.GetStory(_ct, "101")).ReadingPosition);

					await library.Refresh(_ct);

					Assert.Equal(new[] { "101" }, (await library.GetStories(_ct)).Select(s => s.Id));
				}
				finally
				{
					await folder.DeleteAsync();
				}
			}
		}

		/// <summary>
		/// A cover kept beside the library is found by its name in the local folder.
		/// </summary>
		[Fact]
		public async Task ACoverKeptBesideTheLibrary_IsTheLocalCover()
		{
			var story = (await Stories("101")).Single();
			var folder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(StoryConstants.LibraryFolderName, CreationCollisionOption.OpenIfExists);
			var cover = await folder.CreateFileAsync("101_cover", CreationCollisionOption.ReplaceExisting);
			try
			{
				Assert.Equal(cover.Path, await _core.Resolve<ILibraryService>().GetLocalCoverUrl(_ct, story));
			}
			finally
			{
				await folder.DeleteAsync();
			}
		}

		/// <summary>
		/// A refresh takes a story added on the server and drops one removed there.
		/// </summary>
		[Fact]
		public async Task ARefresh_TakesTheServersAdditionAndRemoval()
		{
			var (library, server, user) = await SignUpWithServerLibrary("101", "104");
			using (await StartSync(library))
			{
				await server.AddStoriesToLibrary(_ct, user, "103");
				await server.RemoveStoriesFromLibrary(_ct, user, "104");
				await library.Refresh(_ct);

				Assert.Equal(new[] { "101", "103" }, (await library.GetStories(_ct)).Select(s => s.Id).OrderBy(id => id));
			}
		}

		/// <summary>
		/// A story archived leaves the library for the archive, which lists it.
		/// </summary>
		[Fact]
		public async Task AStoryArchived_IsListedInTheArchive()
		{
			var (library, _, _) = await SignUpWithServerLibrary("101", "104");
			using (await StartSync(library))
			{
				await library.Archive(_ct, (await library.GetStories(_ct)).Single(s => s.Id == "104"));

				Assert.Equal(new[] { "104" }, (await library.GetStoriesInArchive(_ct, 0, 10)).Select(s => s.Id));
			}
		}

		/// <summary>
		/// The first transfer queued on a new transfer service (a story file, as the
		/// library queues it after the sync) is downloaded.
		/// </summary>
		[Fact]
		public async Task TheFirstTransferQueued_IsDownloaded()
		{
			var story = (await Stories("101")).Single();
			var target = Path.Combine(ApplicationData.Current.TemporaryFolder.Path, Guid.NewGuid().ToString("N"));
			await _core.Resolve<IBackgroundTransferService>().Create(_ct, b => b
				.SourceUri(story.Cover)
				.DestinationUri(target)
				.Method("GET")
				.AddExtraData("StoryId", story.Id)
				.AddExtraData("TransferType", "StoryFile"));

			var synced = _core.Resolve<ILibraryService>().GetAndObserveIsSynced(story).FirstAsync(isSynced => isSynced).ToTask();

			Assert.True(await synced.WaitAsync(TimeSpan.FromSeconds(10)));
		}
	}
}
