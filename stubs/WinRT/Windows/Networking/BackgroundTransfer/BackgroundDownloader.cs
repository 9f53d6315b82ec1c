// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>
	/// Makes downloads into files, run over HttpClient in this process; the downloads not yet finished are the
	/// current downloads (the stand-in has no service that keeps them across a restart).
	/// </summary>
	public sealed class BackgroundDownloader
	{
		private static readonly List<DownloadOperation> _downloads = new List<DownloadOperation>();

		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

		public BackgroundTransferPriority Priority { get; set; }

		public void SetRequestHeader(string headerName, string headerValue)
		{
			_headers[headerName] = headerValue;
		}

		public DownloadOperation CreateDownload(Uri uri, IStorageFile resultFile)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			if (resultFile == null) throw new ArgumentNullException(nameof(resultFile));
			if (!uri.IsAbsoluteUri || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
			{
				throw new ArgumentException("Only http and https URIs can be downloaded.", nameof(uri));
			}
			var download = new DownloadOperation(uri, resultFile, new Dictionary<string, string>(_headers)) { Priority = Priority };
			lock (_downloads) _downloads.Add(download);
			return download;
		}

		public static IAsyncOperation<IReadOnlyList<DownloadOperation>> GetCurrentDownloadsAsync()
		{
			lock (_downloads)
			{
				_downloads.RemoveAll(d => d.IsFinished);
				return AsyncInfo.FromResult<IReadOnlyList<DownloadOperation>>(_downloads.ToList());
			}
		}
	}
}
