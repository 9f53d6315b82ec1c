// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;

namespace Windows.Web.Http
{
	/// <summary>
	/// What the stand-in's content classes share: the bytes (held, or read once from a stream), the headers, the
	/// reads, and the hand-over to System.Net.Http.
	/// </summary>
	internal sealed class HttpContentBody : IDisposable
	{
		private readonly Func<CancellationToken, Task<Stream>> _open;
		private byte[] _bytes;
		private bool _opened;

		public HttpContentBody(byte[] bytes)
		{
			_bytes = bytes ?? throw new ArgumentNullException(nameof(bytes));
		}

		public HttpContentBody(Func<CancellationToken, Task<Stream>> open)
		{
			_open = open ?? throw new ArgumentNullException(nameof(open));
		}

		public HttpContentHeaderCollection Headers { get; } = new HttpContentHeaderCollection();

		/// <summary>The whole body; a stream body is read (once) and kept.</summary>
		public async Task<byte[]> GetBytesAsync(CancellationToken ct)
		{
			if (_bytes != null) return _bytes;
			using (var stream = await OpenOnceAsync(ct).ConfigureAwait(false))
			using (var memory = new MemoryStream())
			{
				await stream.CopyToAsync(memory, 81920, ct).ConfigureAwait(false);
				_bytes = memory.ToArray();
				return _bytes;
			}
		}

		/// <summary>The body as a stream: over the kept bytes, or the body's own stream (readable once).</summary>
		public async Task<Stream> GetStreamAsync(CancellationToken ct)
		{
			if (_bytes != null) return new MemoryStream(_bytes, writable: false);
			return await OpenOnceAsync(ct).ConfigureAwait(false);
		}

		public IAsyncOperationWithProgress<IInputStream, ulong> ReadAsInputStreamAsync()
			=> AsyncInfo.Run<IInputStream, ulong>(async (ct, progress) => (await GetStreamAsync(ct).ConfigureAwait(false)).AsInputStream());

		public IAsyncOperationWithProgress<IBuffer, ulong> ReadAsBufferAsync()
			=> AsyncInfo.Run<IBuffer, ulong>(async (ct, progress) =>
			{
				var bytes = await GetBytesAsync(ct).ConfigureAwait(false);
				progress.Report((ulong)bytes.Length);
				return bytes.AsBuffer();
			});

		/// <summary>The body as text, decoded with the charset of Content-Type (UTF-8 when none is given).</summary>
		public IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync()
			=> AsyncInfo.Run<string, ulong>(async (ct, progress) =>
			{
				var bytes = await GetBytesAsync(ct).ConfigureAwait(false);
				progress.Report((ulong)bytes.Length);
				var encoding = Encoding.UTF8;
				var charset = Headers.ContentType?.CharSet;
				if (!string.IsNullOrEmpty(charset))
				{
					try
					{
						encoding = Encoding.GetEncoding(charset.Trim('"'));
					}
					catch (ArgumentException)
					{
					}
				}
				return encoding.GetString(bytes);
			});

		/// <summary>The body for System.Net.Http, with the same headers.</summary>
		public async Task<global::System.Net.Http.HttpContent> ToNetAsync(CancellationToken ct)
		{
			global::System.Net.Http.HttpContent content = _bytes != null
				? new global::System.Net.Http.ByteArrayContent(_bytes)
				: new global::System.Net.Http.StreamContent(await OpenOnceAsync(ct).ConfigureAwait(false));
			foreach (var header in Headers.Store.Raw)
			{
				content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			return content;
		}

		private async Task<Stream> OpenOnceAsync(CancellationToken ct)
		{
			lock (this)
			{
				if (_opened) throw new InvalidOperationException("The content stream has already been read.");
				_opened = true;
			}
			return await _open(ct).ConfigureAwait(false);
		}

		public void Dispose()
		{
		}
	}
}
