// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public class ObjectKeyFrame : DependencyObject
	{
		public TimeSpan KeyTime { get; set; }

		public object Value { get; set; }
	}
}
