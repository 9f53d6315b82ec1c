/*
 * Picks the URI a tile should show for an image: a configured local fallback when the image is
 * remote and no network is available, a local copy downloaded through the background transfer
 * service when remote downloads are enabled, and otherwise the given URI unchanged. The download
 * path creates a transfer and enqueues it, then waits for a Completed or Error state. On Completed
 * it moves the file into the shell content folder and yields that file's isolated storage URI. On
 * Error it removes the transfer and fails with TileImageDownloadFailedException. An extension
 * method plugs a downloader into a tile service builder.
 */
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;
using System;
using System.Net.NetworkInformation;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.Threading.Launchers;

namespace velneNex.Umbrella.Phone.Utilities.Core.Tiles
{
	public class DefaultTileImageDownloaderOptions
	{
		public Uri NoNetworkLocalImageUri { get; set; }

		/// <summary>
		/// By default, remote images are not downloaded and their uri is used as is. 
		/// This is to save bandwidth. However when using remote images over https, WP8.1 places
		/// an untrusted icon on the tile. Setting this to true will download the remote images
		/// and save them to ShellContent.
		/// </summary>
		public bool AlwaysDownloadRemoteImages { get; set; }

		public static DefaultTileImageDownloaderOptions Default
		{
			get { return new DefaultTileImageDownloaderOptions(); }
		}
	}

	public class DefaultTileImageDownloader : ITileImageDownloader
	{
		/// <summary>
		/// Folder in isolated storage that receives downloaded tile images.
		/// </summary>
		const string TileImageFolder = "/Shared/ShellContent";

		IBackgroundTransferService _simpleBackgroundTransferService;
		DefaultTileImageDownloaderOptions _options;

		public DefaultTileImageDownloader(IBackgroundTransferService simpleBackgroundTransferService,
			DefaultTileImageDownloaderOptions options)
		{
			_simpleBackgroundTransferService = simpleBackgroundTransferService;
			_options = options;
		}

		public IAsyncValue<Uri> DownloadTileImage(string tileType, string tileId, string tilePropertyName, Uri imageUri)
		{
			// The offline check runs first, so with no network a remote image yields
			// NoNetworkLocalImageUri even when AlwaysDownloadRemoteImages is set; local images
			// skip both branches.
			if (_options.NoNetworkLocalImageUri != null
				&& !imageUri.IsLocal()
				&& !NetworkInterface.GetIsNetworkAvailable())
			{
				return AsyncValue.Return(_options.NoNetworkLocalImageUri, Concurrency.Schedulers.Default);
			}

			if (_options.AlwaysDownloadRemoteImages && !imageUri.IsLocal())
			{
				return DownloadToIsolatedStorage(tileType, tileId, tilePropertyName, imageUri);
			}

			// Local images, and remote images when downloading is off, are passed through
			// unchanged.
			return AsyncValue.Return(imageUri, Concurrency.Schedulers.Default);
		}

		IAsyncValue<Uri> DownloadToIsolatedStorage(string tileType, string tileId, string tileProperty, Uri imageUri)
		{
			// The name is built from type, property and the id when present, so each tile property
			// maps to a fixed file and a later download for the same property targets the same
			// path.
			var fileName = Runtime.GetSafeFilename(tileId.HasValue() ?
				tileType + "_" + tileId + "_" + tileProperty :
				tileType + "_" + tileProperty);

			// Only the last 100 characters are kept, so a 130-character name loses its first 30;
			// percent signs are then replaced with underscores.
			if (fileName.Length > 100)
			{
				fileName = fileName.Substring(fileName.Length - 100, 100).Replace("%", "_");
			}

			var destinationPath = TileImageFolder + "/" + fileName;
			// The destination URI is computed up front but only emitted after the transfer reaches
			// a final state.
			var destinationUri = Runtime.GetIsolatedStorageUri(destinationPath, true);

			// Get the tile background image from the external URL, moving the file to our directory after the download has completed
			var transfer = _simpleBackgroundTransferService.Create("TileImage", imageUri.ToString());
			// Flattens the transfer's state updates and keeps only the final states Completed and
			// Error.
			return transfer.Enqueue()
				.SelectMany(states => states)
				.Where(x => x.State == TransferState.Completed || x.State == TransferState.Error)
				.AsAsyncValue()
				.Do(transferState =>
				{
					// The file is moved only on success, so the returned URI points at a
					// downloaded image.
					if (transferState.State == TransferState.Completed)
					{
						transfer.MoveDownloadedFile(destinationPath);
					}
				})
				.AsAsyncValue()
				.SelectMany(transferState =>
				{
					// On error the transfer is removed first and then the exception is thrown, so
					// the caller's async value faults instead of receiving a URI for a file that
					// was never written.
					if (transferState.State == TransferState.Error)
					{
						return transfer.Remove()
							.Do(_ =>
							{
								throw new TileImageDownloadFailedException("Image download has failed");
							})
							.Select(_ => transferState)
							.AsAsyncValue();
					}

					return AsyncValue.Return(transferState, Scheduler.Immediate);
				})
				.AsAsyncValue()
				.Select(_ => destinationUri);
		}

	}

	public class TileImageDownloadFailedException : Exception
	{
		public TileImageDownloadFailedException(string message)
			: base(message)
		{
		}
	}

	public static class TileServiceBuilderExtensions
	{
		/// <summary>
		/// Returns the same builder so configuration calls can be chained.
		/// </summary>
		public static ITileServiceBuilder ConfigureImageDownloader(this ITileServiceBuilder serviceBuilder,
			ITileImageDownloader imageDownloader)
		{
			serviceBuilder.ImageDownloader = imageDownloader;

			return serviceBuilder;
		}
	}
}
