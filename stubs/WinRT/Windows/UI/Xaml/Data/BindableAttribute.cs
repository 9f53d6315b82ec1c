// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	/// <summary>Marks a class whose properties XAML bindings may read.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
	public sealed class BindableAttribute : Attribute
	{
	}
}
