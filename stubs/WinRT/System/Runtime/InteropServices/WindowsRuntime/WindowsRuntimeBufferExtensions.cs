// Part of the stand-in for the Windows Runtime.
using System.IO;
using Windows.Storage.Streams;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	using Buffer = global::Windows.Storage.Streams.Buffer;

	/// <summary>Bridges between Windows Runtime buffers and .NET byte arrays and streams.</summary>
	public static class WindowsRuntimeBufferExtensions
	{
		/// <summary>A buffer over the whole array (no copy).</summary>
		public static IBuffer AsBuffer(this byte[] source)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			return new Buffer(source, 0, source.Length, source.Length);
		}

		/// <summary>A copy of the bytes in use.</summary>
		public static byte[] ToArray(this IBuffer source)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			return Own(source).Span.ToArray();
		}

		/// <summary>A copy of <paramref name="count"/> bytes from <paramref name="sourceIndex"/>.</summary>
		public static byte[] ToArray(this IBuffer source, uint sourceIndex, int count)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (count < 0 || sourceIndex + (ulong)count > source.Capacity) throw new ArgumentOutOfRangeException(nameof(count));
			return Own(source).Whole.Slice((int)sourceIndex, count).ToArray();
		}

		/// <summary>A stream over the same bytes (no copy): reading sees the bytes in use, writing changes them.</summary>
		public static Stream AsStream(this IBuffer source)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			var buffer = Own(source);
			return new MemoryStream(buffer.Data, buffer.Offset, (int)buffer.Length, writable: true, publiclyVisible: false);
		}

		private static Buffer Own(IBuffer source)
			=> source as Buffer ?? throw new ArgumentException("The buffer does not come from this runtime.", nameof(source));
	}
}
