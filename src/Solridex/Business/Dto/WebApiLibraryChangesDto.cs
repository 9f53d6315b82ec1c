using System;
using System.Linq;
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Business.Dto
{
	/// <summary>
	/// The library's change log since a sync token.
	/// </summary>
	public class WebApiLibraryChangesDto
	{
		[JsonProperty("changes")]
		public LibraryChangeData[] Changes { get; set; }

		[JsonProperty("last_sync_timestamp")]
		public long LastSyncTimestamp { get; set; }

		/// <summary>
		/// The changes, with the stories added or updated (by id) and the ids removed.
		/// </summary>
		public LibraryChangesData Convert()
		{
			var changes = Changes.Safe().ToArray();
			return new LibraryChangesData
			{
				Changes = changes,
				LastSyncTimestamp = LastSyncTimestamp,
				Updated = changes
					.Where(change => !IsOperation(change, "REMOVE"))
					.Select(change => new StoryData { Id = change.Id, Title = change.Title, Cover = change.CoverUrl, DateAdded = change.DateAdded })
					.ToArray(),
				Deleted = changes
					.Where(change => IsOperation(change, "REMOVE"))
					.Select(change => change.Id)
					.ToArray(),
				CurrentToken = LastSyncTimestamp.ToStringInvariant(),
			};
		}

		private static bool IsOperation(LibraryChangeData change, string operation)
		{
			return string.Equals(change.Operation, operation, StringComparison.OrdinalIgnoreCase);
		}
	}
}
