using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// The library's use of the background transfer service: a downloaded story is a zip file
	/// whose entries are the parts, named by part id.
	/// </summary>
	public static class LibraryTransferExtensions
	{
		/// <summary>
		/// Queues a transfer described with a <see cref="TransferItemRequestBuilder"/>.
		/// </summary>
		public static Task<IBackgroundTransferItem> CreateTransferItemAsync(this IBackgroundTransferService service, Func<TransferItemRequestBuilder, TransferItemRequestBuilder> build, CancellationToken ct)
		{
			return service.Create(ct, builder => build(new TransferItemRequestBuilder(builder)));
		}

		/// <summary>
		/// Opens an entry of a story's downloaded file: the entry named <paramref name="fileName"/>,
		/// or named without its extension. Null when the story is not downloaded (its transfer has
		/// not completed) or has no such entry.
		/// </summary>
		public static async Task<Stream> TryGetStreamFromFile(this IBackgroundTransferService service, string storyId, string fileName)
		{
			var queue = await service.GetAndObserveQueue().FirstAsync();
			var transfers = queue
				.Where(item => item.ExtraData != null
					&& item.ExtraData.TryGetValue("StoryId", out var id) && string.Equals(id, storyId, StringComparison.OrdinalIgnoreCase)
					&& item.ExtraData.TryGetValue("TransferType", out var type) && type == "StoryFile")
				.OrderByDescending(item => item.EnqueueDate)
				.ToArray();

			foreach (var transfer in transfers)
			{
				var state = await transfer.GetAndObserveState().FirstAsync();
				if (state == null || state.State != TransferState.Completed || string.IsNullOrEmpty(transfer.DestinationUri) || !File.Exists(transfer.DestinationUri))
				{
					continue;
				}

				var archive = new ZipArchive(File.OpenRead(transfer.DestinationUri), ZipArchiveMode.Read);
				var entry = archive.GetEntry(fileName) ?? archive.GetEntry(Path.GetFileNameWithoutExtension(fileName));
				if (entry == null)
				{
					archive.Dispose();
					return null;
				}

				// The entry is copied out so the archive can be closed.
				var content = new MemoryStream();
				using (archive)
				using (var entryStream = entry.Open())
				{
					await entryStream.CopyToAsync(content);
				}

				content.Position = 0;
				return content;
			}

			return null;
		}
	}
}
