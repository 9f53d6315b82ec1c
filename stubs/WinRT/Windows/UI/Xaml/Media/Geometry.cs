// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	public class Geometry : DependencyObject
	{
		internal Geometry()
		{
		}
	}
}
