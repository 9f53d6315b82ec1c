// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class TemplatePartAttribute : Attribute
	{
		public string Name;
		public Type Type;
	}
}
