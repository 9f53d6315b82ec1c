using System;

namespace Umbrella
{
	/// <summary>
	/// Marks a member meant to be read by people (diagnostics, debugger displays).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
	public sealed class FriendlyAttribute : Attribute
	{
	}
}
