using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Repositories;
using Windows.Storage;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// The user's library as a whole, with the story the user read last. The server does not
	/// keep that story, so it is kept on this device, per user.
	/// </summary>
	public static class LibraryRepositoryExtensions
	{
		private const string LastReadBookContainerName = "LastReadBook";

		/// <summary>
		/// The first page of the user's library, with LastReadBookId: the story last opened on
		/// this device, or else the library story with the latest reading date.
		/// </summary>
		public static async Task<LibraryResponseData> GetLibrary(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username)
		{
			var library = await repositoryProvider.GetStoriesInLibrary(ct, username);
			if (library == null)
			{
				return null;
			}

			object stored;
			var storedId = GetContainer().Values.TryGetValue(username ?? string.Empty, out stored) ? stored as string : null;

			library.LastReadBookId = storedId.HasValue()
				? storedId
				: library.StoriesInLibrary.Safe()
					.Where(story => story.ReadingPosition?.LastReadDate != null)
					.OrderByDescending(story => story.ReadingPosition.LastReadDate)
					.Select(story => story.Id)
					.FirstOrDefault();

			return library;
		}

		public static Task UpdateLastReadBookId(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string bookId)
		{
			GetContainer().Values[username ?? string.Empty] = bookId;
			return Task.CompletedTask;
		}

		private static ApplicationDataContainer GetContainer()
		{
			return ApplicationData.Current.LocalSettings.CreateContainer(LastReadBookContainerName, ApplicationDataCreateDisposition.Always);
		}
	}
}
