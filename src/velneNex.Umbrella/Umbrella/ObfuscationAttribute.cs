using System;

namespace Umbrella
{
	/// <summary>
	/// Tells an obfuscating tool to leave the marked member as it is (Exclude = true), for members
	/// that are reached by name (bindings, reflection).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
	public sealed class ObfuscationAttribute : Attribute
	{
		public bool Exclude { get; set; }
	}
}
