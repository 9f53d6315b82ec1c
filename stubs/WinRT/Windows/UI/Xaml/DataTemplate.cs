// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public class DataTemplate : FrameworkTemplate
	{
		public DataTemplate()
		{
		}

		/// <summary>Builds a new copy of the template's content (null when the template is empty).</summary>
		public DependencyObject LoadContent() => BuildContent();
	}
}
