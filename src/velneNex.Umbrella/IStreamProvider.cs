using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.BackgroundTransfer;

namespace velneNex.Umbrella
{
	/// <summary>
	/// A file or a stream behind a media item or a transfer, opened on demand.
	/// </summary>
	public interface IStreamProvider
	{
		/// <summary>
		/// The MIME type of the content.
		/// </summary>
		string ContentType { get; }

		/// <summary>
		/// Opens the content in the given mode, on the given scheduler (the default one when null).
		/// </summary>
		Task<Stream> GetStream(CancellationToken ct, StreamMode mode, IScheduler scheduler = null);

		/// <summary>
		/// Deletes the content from its backing store.
		/// </summary>
		IAsyncValue<Unit> Delete(IScheduler scheduler);
	}
}
