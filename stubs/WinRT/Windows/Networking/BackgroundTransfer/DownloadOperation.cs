// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>
	/// A download of a URI into a file, over HttpClient: started once (<see cref="StartAsync"/>), followed by any
	/// number of attached operations (<see cref="AttachAsync"/>) that see its progress and end; pausing holds the
	/// transfer between two reads; cancelling an operation cancels the download.
	/// </summary>
	public sealed class DownloadOperation : IBackgroundTransferOperation
	{
		/// <summary>
		/// The download runs inside the process over one shared HttpClient, so in this stub it ends
		/// when the app ends. In Windows, the system's background transfer service carries a
		/// download on after the app stops.
		/// </summary>
		private static readonly HttpClient Http = new HttpClient(new SocketsHttpHandler { CookieContainer = Web.Http.HttpCookieManager.Jar });

		private readonly object _gate = new object();
		private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
		private readonly List<Action> _listeners = new List<Action>();
		private TaskCompletionSource<bool> _resumed;
		private BackgroundDownloadProgress _progress;
		private Task _run;

		private readonly IReadOnlyDictionary<string, string> _headers;

		internal DownloadOperation(Uri requestedUri, IStorageFile resultFile, IReadOnlyDictionary<string, string> headers)
		{
			_headers = headers;
			RequestedUri = requestedUri;
			ResultFile = resultFile;
			Guid = Guid.NewGuid();
			_progress.Status = BackgroundTransferStatus.Idle;
		}

		public Guid Guid { get; }

		public Uri RequestedUri { get; }

		public IStorageFile ResultFile { get; }

		public string Method => "GET";

		/// <summary>
		/// This stub stores Priority but never reads it, so it changes nothing. In Windows, it
		/// orders the transfer among the queued ones.
		/// </summary>
		public BackgroundTransferPriority Priority { get; set; }

		public BackgroundDownloadProgress Progress
		{
			get { lock (_gate) return _progress; }
		}

		internal bool IsFinished
		{
			get
			{
				lock (_gate)
				{
					return _progress.Status == BackgroundTransferStatus.Completed
						|| _progress.Status == BackgroundTransferStatus.Canceled
						|| _progress.Status == BackgroundTransferStatus.Error;
				}
			}
		}

		/// <summary>Starts the download; it can be started only once.</summary>
		public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> StartAsync()
		{
			lock (_gate)
			{
				if (_run != null) throw new InvalidOperationException("The download has already been started.");
				_run = Task.Run(RunAsync);
			}
			return Follow();
		}

		/// <summary>Follows the download (starting it if nobody has).</summary>
		public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> AttachAsync()
		{
			lock (_gate)
			{
				if (_run == null) _run = Task.Run(RunAsync);
			}
			return Follow();
		}

		public void Pause()
		{
			lock (_gate)
			{
				if (_progress.Status != BackgroundTransferStatus.Running && _progress.Status != BackgroundTransferStatus.Idle)
				{
					throw new InvalidOperationException("Only a running download can be paused.");
				}
				_resumed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
				_progress.Status = BackgroundTransferStatus.PausedByApplication;
			}
			Notify();
		}

		public void Resume()
		{
			TaskCompletionSource<bool> resumed;
			lock (_gate)
			{
				if (_progress.Status != BackgroundTransferStatus.PausedByApplication) return;
				resumed = _resumed;
				_resumed = null;
				_progress.Status = BackgroundTransferStatus.Running;
			}
			resumed?.TrySetResult(true);
			Notify();
		}

		private IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> Follow()
		{
			return AsyncInfo.Run<DownloadOperation, DownloadOperation>(async (ct, progress) =>
			{
				Action listener = () => progress.Report(this);
				lock (_gate) _listeners.Add(listener);
				try
				{
					using (ct.Register(() => _cancellation.Cancel()))
					{
						await _run.ConfigureAwait(false);
					}
					return this;
				}
				finally
				{
					lock (_gate) _listeners.Remove(listener);
				}
			});
		}

		private async Task RunAsync()
		{
			var ct = _cancellation.Token;
			try
			{
				Set(BackgroundTransferStatus.Running);
				var request = new HttpRequestMessage(HttpMethod.Get, RequestedUri);
				foreach (var header in _headers) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				using (var response = await Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ct).ConfigureAwait(false))
				{
					if (!response.IsSuccessStatusCode)
					{
						throw new HttpRequestException("The server answered " + (int)response.StatusCode + " " + response.ReasonPhrase + " for " + RequestedUri)
						{
							HResult = unchecked((int)0x80190000) + (int)response.StatusCode,
						};
					}
					lock (_gate) _progress.TotalBytesToReceive = (ulong)(response.Content.Headers.ContentLength ?? 0);
					Notify();
					using (var source = await response.Content.ReadAsStreamAsync(ct).ConfigureAwait(false))
					using (var target = new FileStream(ResultFile.Path, FileMode.Create, FileAccess.Write, FileShare.Read))
					{
						var buffer = new byte[81920];
						while (true)
						{
							await WhilePaused(ct).ConfigureAwait(false);
							var read = await source.ReadAsync(buffer, 0, buffer.Length, ct).ConfigureAwait(false);
							if (read == 0) break;
							await target.WriteAsync(buffer, 0, read, ct).ConfigureAwait(false);
							lock (_gate) _progress.BytesReceived += (ulong)read;
							Notify();
						}
					}
				}
				lock (_gate)
				{
					if (_progress.TotalBytesToReceive == 0) _progress.TotalBytesToReceive = _progress.BytesReceived;
				}
				Set(BackgroundTransferStatus.Completed);
			}
			catch (OperationCanceledException) when (ct.IsCancellationRequested)
			{
				Set(BackgroundTransferStatus.Canceled);
				throw;
			}
			catch
			{
				Set(BackgroundTransferStatus.Error);
				throw;
			}
		}

		private Task WhilePaused(CancellationToken ct)
		{
			TaskCompletionSource<bool> resumed;
			lock (_gate) resumed = _resumed;
			return resumed == null ? Task.CompletedTask : resumed.Task.WaitAsync(ct);
		}

		private void Set(BackgroundTransferStatus status)
		{
			lock (_gate)
			{
				if (status == BackgroundTransferStatus.Running && _progress.Status == BackgroundTransferStatus.PausedByApplication) return;
				_progress.Status = status;
			}
			Notify();
		}

		private void Notify()
		{
			Action[] listeners;
			lock (_gate) listeners = _listeners.ToArray();
			foreach (var listener in listeners) listener();
		}
	}
}
