// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class TemplateVisualStateAttribute : Attribute
	{
		public string Name;
		public string GroupName;
	}
}
