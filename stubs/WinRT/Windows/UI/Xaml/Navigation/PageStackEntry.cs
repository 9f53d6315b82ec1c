// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public sealed class PageStackEntry : DependencyObject
	{
		public PageStackEntry(Type sourcePageType, object parameter)
		{
			SourcePageType = sourcePageType;
			Parameter = parameter;
		}

		public Type SourcePageType { get; }

		public object Parameter { get; }
	}
}
