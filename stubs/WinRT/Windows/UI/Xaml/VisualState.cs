// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml
{
	/// <summary>A named state of a control, with the storyboard that shows it.</summary>
	[ContentProperty(Name = "Storyboard")]
	public sealed class VisualState : DependencyObject
	{
		public VisualState()
		{
		}

		public string Name { get; set; }

		public Storyboard Storyboard { get; set; }
	}
}
