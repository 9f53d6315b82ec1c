// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public class SetterBase : DependencyObject
	{
		internal SetterBase()
		{
		}
	}
}
