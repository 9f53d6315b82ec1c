// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Markup
{
	/// <summary>Names the property that takes an element's XAML content.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public string Name;
	}
}
