// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Networking
{
	/// <summary>A host name or IP address.</summary>
	public sealed class HostName
	{
		public HostName(string hostName)
		{
			if (string.IsNullOrWhiteSpace(hostName)) throw new ArgumentException("The host name cannot be empty.", nameof(hostName));
			RawName = hostName.Trim();
		}

		public string RawName { get; }
		public string DisplayName => RawName;

		public override string ToString() => RawName;
	}
}
