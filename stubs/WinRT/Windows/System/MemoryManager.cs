// Part of the stand-in for the Windows Runtime.
using System;
using System.Diagnostics;

namespace Windows.System
{
	/// <summary>The app's memory use (the process's working set) and its limit (the memory the runtime may use).</summary>
	public static class MemoryManager
	{
		public static ulong AppMemoryUsage
		{
			get
			{
				using (var process = Process.GetCurrentProcess())
				{
					return (ulong)process.WorkingSet64;
				}
			}
		}

		public static ulong AppMemoryUsageLimit => (ulong)GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
	}
}
