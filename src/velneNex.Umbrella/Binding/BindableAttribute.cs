using System;

namespace velneNex.Umbrella.Binding
{
	/// <summary>
	/// Marks a type whose instances are meant to be used as binding sources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class BindableAttribute : Attribute
	{
	}
}
