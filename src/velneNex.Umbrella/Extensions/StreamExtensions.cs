using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Extensions
{
	public static class StreamExtensions
	{
		private const int BufferSize = 81920;

		/// <summary>
		/// Reads the rest of the stream as text (UTF-8 unless a byte order mark says otherwise).
		/// The stream is left open.
		/// </summary>
		public static string ReadToEnd(this Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, leaveOpen: true))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Reads the rest of the stream into an array. The stream is left open.
		/// </summary>
		public static byte[] ReadBytes(this Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			var memory = stream as MemoryStream;
			if (memory != null && memory.Position == 0)
			{
				return memory.ToArray();
			}

			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy, BufferSize);
				return copy.ToArray();
			}
		}

		/// <summary>
		/// Reads the rest of the stream into an array, asynchronously. The stream is left open.
		/// </summary>
		public static async Task<byte[]> ReadBytesAsync(this Stream stream, CancellationToken ct = default(CancellationToken))
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			using (var copy = new MemoryStream())
			{
				await stream.CopyToAsync(copy, BufferSize, ct);
				return copy.ToArray();
			}
		}

		/// <summary>
		/// Copies the rest of the stream into a new memory stream, positioned at its start. The
		/// source stream is left open.
		/// </summary>
		public static MemoryStream ToMemoryStream(this Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			var copy = new MemoryStream();
			stream.CopyTo(copy, BufferSize);
			copy.Position = 0;
			return copy;
		}
	}
}
