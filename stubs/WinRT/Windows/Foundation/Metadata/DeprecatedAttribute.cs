// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Foundation.Metadata
{
	/// <summary>Marks a member as deprecated, with a message.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class DeprecatedAttribute : Attribute
	{
		public DeprecatedAttribute(string message, DeprecationType type, uint version)
		{
			Message = message;
			Type = type;
			Version = version;
		}

		public DeprecatedAttribute(string message, DeprecationType type, uint version, Platform platform)
			: this(message, type, version)
		{
			Platform = platform;
		}

		public string Message { get; }
		public DeprecationType Type { get; }
		public uint Version { get; }
		public Platform Platform { get; }
	}
}
