// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.FileProperties
{
	/// <summary>Size and dates of a file or folder, read when asked.</summary>
	public sealed class BasicProperties
	{
		internal BasicProperties(ulong size, DateTimeOffset dateModified, DateTimeOffset itemDate)
		{
			Size = size;
			DateModified = dateModified;
			ItemDate = itemDate;
		}

		public ulong Size { get; }
		public DateTimeOffset DateModified { get; }
		public DateTimeOffset ItemDate { get; }
	}
}
