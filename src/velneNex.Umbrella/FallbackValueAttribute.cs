using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Marks the enum member to use when a value read from outside is unknown.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
	public sealed class FallbackValueAttribute : Attribute
	{
	}
}
