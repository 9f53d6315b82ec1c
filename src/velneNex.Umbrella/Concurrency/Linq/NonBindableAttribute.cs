using System;

namespace velneNex.Umbrella.Concurrency.Linq
{
	/// <summary>
	/// Marks a view-model property that views are not meant to bind to. It carries no behaviour.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class NonBindableAttribute : Attribute
	{
	}
}
