using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Marks a type whose instances do not change once built (its setters are not public).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
	public sealed class ImmutableAttribute : Attribute
	{
	}
}
