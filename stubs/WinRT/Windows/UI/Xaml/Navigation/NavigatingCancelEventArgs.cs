// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public sealed class NavigatingCancelEventArgs
	{
		internal NavigatingCancelEventArgs(Type sourcePageType, object parameter, NavigationMode navigationMode)
		{
			SourcePageType = sourcePageType;
			Parameter = parameter;
			NavigationMode = navigationMode;
		}

		public bool Cancel { get; set; }

		public NavigationMode NavigationMode { get; }

		public Type SourcePageType { get; }

		public object Parameter { get; }
	}
}
