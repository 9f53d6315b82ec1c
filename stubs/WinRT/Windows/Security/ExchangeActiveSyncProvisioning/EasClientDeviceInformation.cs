// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices;

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
	/// <summary>What the device says about itself: this machine's name and operating system; no phone model (empty SKU).</summary>
	public sealed class EasClientDeviceInformation
	{
		public Guid Id { get; } = Guid.Empty;
		public string SystemSku { get; } = string.Empty;
	}
}
