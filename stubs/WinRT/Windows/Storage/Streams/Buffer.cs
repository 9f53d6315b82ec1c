// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.Streams
{
	/// <summary>A block of bytes over a .NET array (a new array, or a window on a caller's array).</summary>
	public sealed class Buffer : IBuffer
	{
		private uint _length;

		internal Buffer(byte[] data, int offset, int length, int capacity)
		{
			if (data == null) throw new ArgumentNullException(nameof(data));
			if (offset < 0 || capacity < 0 || offset + capacity > data.Length) throw new ArgumentOutOfRangeException(nameof(capacity));
			if (length < 0 || length > capacity) throw new ArgumentOutOfRangeException(nameof(length));
			Data = data;
			Offset = offset;
			Capacity = (uint)capacity;
			_length = (uint)length;
		}

		/// <summary>The array holding the bytes; they start at <see cref="Offset"/>.</summary>
		internal byte[] Data { get; }

		internal int Offset { get; }

		public uint Capacity { get; }

		public uint Length
		{
			get => _length;
			set
			{
				if (value > Capacity) throw new ArgumentOutOfRangeException(nameof(value), "The length cannot exceed the capacity.");
				_length = value;
			}
		}

		/// <summary>The bytes in use, as a span over the array.</summary>
		internal Span<byte> Span => new Span<byte>(Data, Offset, (int)_length);

		/// <summary>The whole capacity, as a span over the array.</summary>
		internal Span<byte> Whole => new Span<byte>(Data, Offset, (int)Capacity);
	}
}
