// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices;

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
	/// <summary>What the device says about itself: this machine's name and operating system; no phone model (empty SKU).</summary>
	public sealed class EasClientDeviceInformation
	{
		public Guid Id { get; } = Guid.Empty;
		public string FriendlyName { get; } = Environment.MachineName;
		public string OperatingSystem { get; } = RuntimeInformation.OSDescription;
		public string SystemManufacturer { get; } = string.Empty;
		public string SystemProductName { get; } = string.Empty;
		public string SystemSku { get; } = string.Empty;
	}
}
