// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	/// <summary>A template: builds a fresh element tree each time its content is asked for.</summary>
	public class FrameworkTemplate : DependencyObject
	{
		internal FrameworkTemplate()
		{
		}

		/// <summary>What builds the template's content (set by XamlReader or by the stand-in's callers).</summary>
		internal Func<DependencyObject> ContentFactory { get; set; }

		internal DependencyObject BuildContent() => ContentFactory?.Invoke();
	}
}
